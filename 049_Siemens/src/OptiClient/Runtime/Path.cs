using System;
using System.Text;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using Siemens.Diagnostics;
using System.Configuration;

namespace Siemens.OptiClient.Runtime
{
    /// <summary>
    /// Path contains static functions to get pathes.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Converts a short path name to its long form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetLongPathName([MarshalAs(UnmanagedType.LPTStr)]string lpszShortPath,
            [MarshalAs(UnmanagedType.LPTStr)]StringBuilder lpszLongPath,
            [MarshalAs(UnmanagedType.U4)]int cchBuffer);

        /// <summary>
        /// Sends the message text to the debugger for display.
        /// </summary>
        /// <param name="sMessage">The message to be displayed</param>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string sMessage);


        /// <summary>
        /// DriveType returns flags indicating the type of a disk drive.
        /// </summary>
        /// <param name="sRootPathName">The root directory for the drive</param>
        /// <returns>
        /// The return value specifies the type of the specified drive. This can be one 
        /// of the following values:
        /// 
        /// 0 (DRIVE_UNKNOWN): The drive type could not be determined. 
        /// 1 (DRIVE_NO_ROOT_DIR): The root directory does not exist. 
        /// 2 (DRIVE_REMOVABLE): The disk can be removed from the drive. 
        /// 3 (DRIVE_FIXED): The disk cannot be removed from the drive.
        /// 4 (DRIVE_REMOTE): The drive is a remote (network) drive. 
        /// 5 (DRIVE_CDROM): The drive is a CD-ROM drive. 
        /// 6 (DRIVE_RAMDISK): The drive is a RAM disk. 
        /// 
        /// </returns>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetDriveType(string sDrive);

        #region Methods

        /// <summary>
        /// Returns the long path name for short paths.
        /// </summary>
        /// <param name="shortPath">Path name to convert.</param>
        /// <returns>Converted path name.</returns>
        public static string GetLongPathName(string shortPath)
        {
            // Null and empty input are returned unchanged rather than passed to the native call.
            if (string.IsNullOrEmpty(shortPath))
                return shortPath;

            StringBuilder sb = new StringBuilder(255);
            // The native call returns the length without the terminator if it fits. If the buffer
            // is too small, it returns the required size including the terminator. It returns 0 on
            // failure.
            int result = GetLongPathName(shortPath, sb, sb.Capacity);
            // A result equal to Capacity means the buffer was too small by exactly the terminator,
            // so it goes to the resize branch.
            if (result > 0 && result < sb.Capacity)
            {
                return sb.ToString(0, result);
            }
            else if (result > 0)
            {
                // Here result already counts the terminator, so a buffer of that size is enough
                // for the second call.
                sb = new StringBuilder(result);
                result = GetLongPathName(shortPath, sb, sb.Capacity);
                return sb.ToString(0, result);
            }
            else
            {
                // A zero result, for example when the path does not exist, is reported as
                // FileNotFoundException with no message.
                throw new FileNotFoundException();
            }
        }

        /// <summary>
        /// This function reads the AppSettings field 'RegistryPath' and stores the 
        /// result in the variable mc_sRegistryPah. If the key 'RegistryPath' does not exist
        /// in the exe.config file mc_sRegistryPah is a defined string constant.
        /// </summary>
        /// <returns>Return 'true', if the function was sucessfull.</returns>
        static private bool ReadRegistryPath()
        {
            // 'RegistryPath' is read from App.Config file
            string sFolderPathSuffix = null;

            try
            {
                // RefreshSection forces a re-read from the config file, so edits made by other
                // processes since startup are seen.
                ConfigurationManager.RefreshSection("appSettings");
                sFolderPathSuffix = ConfigurationManager.AppSettings["RegistryPath"];
            }
            catch (Exception exp)
            {
                OutputDebugString(string.Format("catch {0}\n", exp.ToString()));
                // On a config read error m_sRegistryPath keeps its field default, and the failure
                // is only reported to the debugger.
                return false;
            }

            if (sFolderPathSuffix == null)
            {
                OutputDebugString("RegistryPath == null\n");
                // if no key, then use the default registry path
                m_sRegistryPath = @"Software\Siemens\openScape";
            }
            else
            {
                // The configured value is always placed under "Software\". For example
                // "Acme/Phone" becomes "Software\Acme\Phone" after the slash replacement below.
                m_sRegistryPath = "Software\\" + sFolderPathSuffix;

            }
            // Forward slashes are allowed in the config value. The registry API needs backslashes.
            m_sRegistryPath = m_sRegistryPath.Replace('/', '\\');
            OutputDebugString("RegistryPath == " + m_sRegistryPath + "\n");
            return true;
        }

        /// <summary>
        /// This function reads the AppSettings field 'MachineName' and stores the 
        /// result in the variable m_sMachineName. 
        /// </summary>
        /// <returns>Return 'true', if the function was sucessfull.</returns>
        static private bool ReadMachineName()
        {
            // 'MachineName' is read from App.Config file
            string sMachineName = null;

            try
            {
                ConfigurationManager.RefreshSection("appSettings");
                sMachineName = ConfigurationManager.AppSettings["MachineName"];
            }
            catch (Exception)
            {
                return false;
            }

            if (sMachineName == null)
            {
                // if no key, then use computer name
                m_sMachineName = Environment.MachineName.ToUpperInvariant();
            }
            else
            {
                m_sMachineName = sMachineName;
            }
            return true;
        }

        /// <summary>
        /// This function reads the AppSettings field 'FolderPathSuffix' and stores the 
        /// result in the variable mc_sFolderPathSuffix. 
        /// </summary>
        /// <returns>Return 'true', if the function was sucessfull.</returns>
        static private bool ReadFolderPathSuffix()
        {
            // 'FolderPathSuffix' is read from App.Config file
            string sFolderPathSuffix = null;

            try
            {
                ConfigurationManager.RefreshSection("appSettings");
                sFolderPathSuffix = ConfigurationManager.AppSettings["FolderPathSuffix"];
            }
            catch (Exception)
            {
                return false;
            }

            if (sFolderPathSuffix == null)
            {
                // if no key, then use App data folder
                sFolderPathSuffix = @"Siemens\openScape";
            }
            // A configured FolderPathSuffix is not checked or expanded. It is combined under a
            // special folder later.
            m_sFolderPathSuffix = sFolderPathSuffix.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return true;
        }

        /// <summary>
        /// Reads the paths from the configuration.
        /// </summary>
        /// <returns>True if paths could be read.</returns>
        static public bool ReadPathes()
        {
            string sConfigPath = null;
            string sDataPath = null;
            string sLocalPath = null;
            string sScriptPath = null;

            // The fields are cleared first, so after a failed call every path property is null and
            // not left over from an earlier call.
            m_sConfigPath = null;
            m_sDataPath = null;
            m_sLocalPath = null;
            m_sScriptPath = null;

            // LocalPath is resolved first because the other three paths fall back to it.
            sLocalPath = GetConfigPath("LocalPath");
            if (sLocalPath == null)
            {
                sLocalPath = DefaultLocalConfigPath();
                if (sLocalPath == null)
                    return false;
            }
            else
            {
                if (!IsPathValid(sLocalPath, true, "configured on the AppSettings field 'LocalPath'"))
                    return false;
            }
            // 3 is DRIVE_FIXED. Network, removable and unknown drives are rejected even when
            // writable, and a message box is shown.
            if (GetDriveType(System.IO.Path.GetPathRoot(sLocalPath)) != 3)
            {
                System.Windows.Forms.MessageBox.Show("LocalPath folder '" + sLocalPath + "' must be on a local harddisk.");
                return false;
            }

            sConfigPath = GetConfigPath("ConfigPath");
            if (sConfigPath == null)
            {
                // An unset ConfigPath, DataPath or ScriptPath shares the LocalPath folder, which
                // has already been checked for writability.
                sConfigPath = sLocalPath;
            }
            else
            {
                if (!IsPathValid(sConfigPath, true, "configured on the AppSettings field 'ConfigPath'"))
                    return false;
            }

            sDataPath = GetConfigPath("DataPath");
            if (sDataPath == null)
            {
                sDataPath = sLocalPath;
            }
            else
            {
                if (!IsPathValid(sDataPath, true, "configured on the AppSettings field 'DataPath'"))
                    return false;
            }

            sScriptPath = GetConfigPath("ScriptPath");
            if (sScriptPath == null)
            {
                sScriptPath = sLocalPath;
            }
            else
            {
                if (!IsPathValid(sScriptPath, true, "configured on the AppSettings field 'ScriptPath'"))
                    return false;
            }
            // The fields are assigned only after every check has passed, so the paths are either
            // all set or all null.
            m_sConfigPath = sConfigPath;
            m_sDataPath = sDataPath;
            m_sLocalPath = sLocalPath;
            m_sScriptPath = sScriptPath;
            return true;
        }

        /// <summary>
        /// Checks if the path exists and is writable. If it does not exist, it 
        /// will be created.
        /// </summary>
        /// <param name="sPath">Path to check.</param>
        /// <param name="bWithDialog">True if error messages should be displayed.</param>
        /// <param name="sAdditionalText">Text with additional infomation, to clarify the origin of the failure.</param>
        /// <returns>True, if path exists and is writeable or iow to the path is true.</returns>
        static private bool IsPathValid(string sPath, bool bWithDialog, string sAdditionalText)
        {
            // A missing folder is created, including missing parent folders.
            if (System.IO.Directory.Exists(sPath) == false)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(sPath);
                }
                catch (Exception exp)
                {
                    string sError = "The path '" + sPath + "' " + sAdditionalText + " could not be created. - " + exp.Message;

                    if (bWithDialog)
                    {
                        System.Windows.Forms.MessageBox.Show(sError);
                    }
                    return false;
                }
                // The second existence check catches cases where creation did not throw but the
                // folder still is not there.
                if (System.IO.Directory.Exists(sPath) == false)
                {
                    string sError = "The path '" + sPath + "' " + sAdditionalText + " was not created.";

                    if (bWithDialog)
                    {
                        System.Windows.Forms.MessageBox.Show(sError);
                    }
                    return false;
                }
            }
            try
            {
                // Try to open a stream
                string sPathToConfig = System.IO.Path.Combine(sPath, "WriteAccess.tst");
                // Writability is tested by creating a file, not by reading ACLs. Opening in append
                // mode keeps an existing file of this name intact until the delete.
                StreamWriter tmpStreamWriter = new StreamWriter(sPathToConfig, true);
                tmpStreamWriter.Close();
                // If the delete fails, the path is reported as not writable even though the write
                // itself succeeded.
                File.Delete(sPathToConfig);
            }
            catch
            {
                string sError = "The path '" + sPath + "' " + sAdditionalText + " is not writeable.";
                if (bWithDialog)
                {
                    System.Windows.Forms.MessageBox.Show(sError);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a keys from the appsettings section in the exe.config file.
        /// </summary>
        /// <param name="sXmlKey">
        /// This variable has to contain a key of the local application configuration file.
        /// </param>
        /// <returns>
        /// Returns a the value of AppSettings field sXmlKey, if it exists, otherwise returns null.
        /// </returns>
        static private string GetConfigPath(string sXmlKey)
        {
            string sPath = null;
            try
            {
                // A config read error is treated the same as a missing key.
                ConfigurationManager.RefreshSection("appSettings");
                sPath = ConfigurationManager.AppSettings[sXmlKey];
            }
            catch
            {
            }
            if (sPath == null)
                return null;

            try
            {
                // Environment variables such as %APPDATA% in configured paths are expanded here.
                // On an expansion error the unexpanded value is still returned.
                sPath = Environment.ExpandEnvironmentVariables(sPath);
            }
            catch (Exception exp)
            {
                Failure.DoException(exp, sPath);
            }
            return sPath;
        }

        /// <summary>
        /// Returns the default local config folder.
        /// The folder suffix is appended to CSIDL_COMMON_APPDATA; if that folder is not usable,
        /// the personal folder is used instead.
        /// </summary>
        /// <returns>The default local config folder or null.</returns>
        private static string DefaultLocalConfigPath()
        {
            // 'FolderPathSuffix' is read from App.Config file
            ReadFolderPathSuffix();

            // path to Application data, was "Application Data"
            string sLocalAppDavata;

            // path to Application data, was "Application Data"
            sLocalAppDavata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            sLocalAppDavata = System.IO.Path.Combine(sLocalAppDavata, m_sFolderPathSuffix);
            // The first attempt uses no dialog, so a failure on the common folder silently falls
            // back to the personal folder. Only the fallback reports errors.
            if (IsPathValid(sLocalAppDavata, false, "for the default local config path of SpecialFolder.CommonApplicationData"))
            {
                return sLocalAppDavata;
            }
            // default folder for cyPHONE < V 07.00.00.0xx used, old cyPHONE application
            sLocalAppDavata = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sLocalAppDavata = System.IO.Path.Combine(sLocalAppDavata, m_sFolderPathSuffix);
            if (IsPathValid(sLocalAppDavata, true, "for the default local config path of SpecialFolder.Personal"))
            {
                return sLocalAppDavata;
            }
            //No return path nothing is defined!
            return null;
        }

        /// <summary>
        /// Gets a value from the application .config file,.
        /// Note: several processes read and write the config file.
        /// It is not guaranteed that the data stay constant between two tasks.
        /// </summary>
        /// <param name="sXmlKey">
        /// This variable has to contain a key of the local application configuration file.
        /// </param>
        /// <param name="sExeName">
        /// This has to be the name of an application including the path; e.g. "d:\Temp\Test.Exe"
        /// If sExeName is null, the name of the current entry assembly (Process.exe) is used.
        /// </param>
        /// <returns>
        /// Returns a the value of AppSettings field sXmlKey, if it exists, otherwise returns null.
        /// </returns>
        [Obsolete("Please use ConfigurationManager", true)]
        static private string AppSettingsGetValue(string sXmlKey, string sExeName)
        {
            string sConfigFileName;

            if (sExeName == null)
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    assembly = Assembly.GetExecutingAssembly();
                }
                // The config file is the full path of the assembly plus ".config", for example
                // "C:\bin\App.exe.config".
                sConfigFileName = new System.IO.FileInfo(assembly.Location).FullName + ".config";
            }
            else
            {
                sConfigFileName = sExeName + ".config";
            }
            if (!File.Exists(sConfigFileName))
            {
                return null;
            }
            XmlDocument xmlappcfg = new XmlDocument();
            // External entities and DTDs in the config file are not resolved.
            xmlappcfg.XmlResolver = null;

            try
            {
                xmlappcfg.Load(sConfigFileName);
            }
            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest(exc, "Exe.Config.File = '" + sConfigFileName + "'");
                return null;
            }
            XmlNode nodeConfiguration = xmlappcfg.SelectSingleNode("configuration");
            if (nodeConfiguration == null)
            {
                return null;
            }
            XmlNode nodeSettings = nodeConfiguration.SelectSingleNode("appSettings");
            if (nodeSettings == null)
            {
                return null;
            }
            // Keys are compared case-insensitively. The first matching "add" with a non-empty
            // value wins, and entries with empty values are skipped.
            foreach (XmlNode nodeAdd in nodeSettings.ChildNodes)
            {
                // Seek for the 'add' node.
                if (nodeAdd.Name.ToLowerInvariant() == "add")
                {
                    XmlAttributeCollection attributes = nodeAdd.Attributes;
                    // Check if there exists a key attribute.
                    if (attributes.GetNamedItem("key") != null)
                    {
                        if (attributes.GetNamedItem("key").Value.ToLowerInvariant() == sXmlKey.ToLowerInvariant())
                        {
                            // Get nonempty values.
                            string sValue = attributes.GetNamedItem("value").Value;
                            if (!String.IsNullOrEmpty(sValue))
                            {
                                return sValue;
                            }
                        }
                    }
                }
            }

            // No entry found with the specified key!
            return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the application specific folder for application developer controlled application specific configuration folders.
        /// </summary>
        public static string AppPath
        {
            get
            {
                return m_sAppPath;
            }
        }
        /// <summary>
        /// Gets the application specific folder for user specific configuration.
        /// </summary>
        public static string ConfigPath
        {
            get
            {
                return m_sConfigPath;
            }
        }
        /// <summary>
        /// Gets the application specific folder for user specific data.
        /// </summary>
        public static string DataPath
        {
            get
            {
                return m_sDataPath;
            }
        }
        /// <summary>
        /// Gets the application specific folder for user data or config data, which should not be in a roaming folder.
        /// </summary>
        public static string LocalPath
        {
            get
            {
                return m_sLocalPath;
            }
        }

        /// <summary>
        /// Gets the application specific folder for user specific script files.
        /// </summary>
        public static string ScriptPath
        {
            get
            {
                return m_sScriptPath;
            }
        }

        /// <summary>
        /// Gets the inside-application specific registry path.
        /// </summary>
        internal static string RegistryPath
        {
            get
            {
                return m_sRegistryPath;
            }
        }

        /// <summary>
        /// Gets the registry path of the installed add-ins bundle.
        /// </summary>
        internal static string RegistryPathAddIns
        {
            get
            {
                return @"Software\Elmerio\OpenScapeFusionBundle";
            }
        }

        /// <summary>
        /// Gets the computer nameused for ommunication.
        /// </summary>
        public static string MachineName
        {
            get
            {
                return m_sMachineName;
            }
        }
        #endregion
        #region Attributes

        /// <summary>
        /// Path to application foder, e.g. for cyPHONE 130 in c:\Program Files\openScape\Desktop\bin.
        /// </summary>
        private static string m_sAppPath = null;
        /// <summary>
        /// Path to configuration folder, e.g. for application cyPHONE 130 defined by the AppSetting 'ConfigPath'.
        /// </summary>
        private static string m_sConfigPath = null;
        /// <summary>
        /// Path to the data folder, e.g. for application cyPHONE 130 defined by the AppSetting 'DataPath'.
        /// </summary>
        private static string m_sDataPath = null;

        /// <summary>
        /// Path to the local folder, e.g. for application cyPHONE 130 defined by the AppSetting 'LocalPath'.
        /// </summary>
        private static string m_sLocalPath = null;

        /// <summary>
        /// Path to the script folder, e.g. for application cyPHONE 130 defined by the AppSetting 'ScriptPath'.
        /// </summary>
        private static string m_sScriptPath = null;


        /// <summary>
        /// Path to the registry path.
        /// </summary>
        private static string m_sRegistryPath = @"Software\Siemens\openScape";

        /// <summary>
        /// Path suffix of the data folder, if the FolderPathSuffix is not set in exe.config.
        /// </summary>
        private static string m_sFolderPathSuffix = @"Siemens\openScape";

        /// <summary>
        /// Stores the machine name which is used to establish the communication between cyPHONE and the
        /// OpenStage phone.
        /// </summary>
        private static string m_sMachineName = System.Environment.MachineName.ToUpperInvariant();
        #endregion

        /// <summary>
        /// Initializes the process and thread class variables.
        /// </summary>
        static Path()
        {
            // AppPath is set before the config-dependent reads and does not depend on them.
            m_sAppPath = Siemens.Runtime.Application.GetPath();

            // RegistryPath and MachineName must be set before ReadPathes. Their results are not
            // checked, so their field defaults remain if the config cannot be read.
            ReadRegistryPath();
            ReadMachineName();
            // It is important that ReadPathes is later called!
            ReadPathes();
        }
    }
}
