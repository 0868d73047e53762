/*
 * Finds where a configuration file is loaded from by probing candidate locations in a fixed order
 * and returning the first path that exists. If none exists, it returns the bare file name, which
 * is then opened relative to the current directory. Candidates come from the user's roaming
 * application data folder, the SDK install directory and an install path read from the
 * local-machine registry under a per-product key. Each helper returns a directory without a
 * trailing separator, so callers append the separator and the file name themselves.
 */
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Windows;
using System;
using System.IO;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    public class ConfigPath
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public static readonly String UCSOLUTION_FOLDER_SIEMENS = "Siemens";
        public static readonly String UCSOLUTION_FOLDER_FUSION = "Fusion";
        public static readonly char DS = Path.DirectorySeparatorChar;

        /// <summary>
        /// The product id is appended to this key, and the trailing escaped backslash makes the
        /// joined string a valid subkey path.
        /// </summary>
        private static readonly String REGKEY_INSTPATH = "SOFTWARE\\Siemens\\UCSolutions\\AppIntegration\\";
        private static readonly String REGVAL_INSTPATH = "ApplicationPath";


        // try to find the config files in this sequence
        public static String getFullConfigFilePath(String productFolder, String configFileName)
        {
            // a) Look in user's Application Data directory (specific Outlook or Lotus application dir)
            //  %APPDATA%\Siemens\Fusion\{Outlook|Lotus|UnifyaPortal or PersonalAgent)\{configFileName}
            String pathToConfigInUserAppData = getSpecificUserAppDataDir(productFolder) + DS + configFileName;
            // Step a probes the product-specific folder. A null or empty productFolder falls back
            // to the last segment of the SDK install directory.
            log.info("Try to open config file in the Fusion App's specific User Application Data Directory: " + pathToConfigInUserAppData);
            if (File.Exists(pathToConfigInUserAppData))
            {
                return pathToConfigInUserAppData;
            }

            // b) Look in user's Application Data directory (default Outlook application dir)
            //  %APPDATA%\Siemens\Fusion\Outlook\{configFileName}
            pathToConfigInUserAppData = getSpecificUserAppDataDir("Outlook") + DS + configFileName;
            // Step b uses a fixed default product folder whatever productFolder is, so a file
            // missing from the product-specific folder can still be found in the shared default
            // one.
            log.info("Try to open config file in the Fusion App's default Application Data directory: " + pathToConfigInUserAppData);
            if (File.Exists(pathToConfigInUserAppData))
            {
                return pathToConfigInUserAppData;
            }

            // c) Look in user's Application Data directory (default dir, independent from specific applications Outlook or Lotus)
            //  %APPDATA%\Siemens\Fusion\{configFileName}
            pathToConfigInUserAppData = getDefaultUserAppDataDir() + DS + configFileName;
            log.info("Try to open config file in the Fusion App's default Application Data directory: " + pathToConfigInUserAppData);
            if (File.Exists(pathToConfigInUserAppData))
            {
                return pathToConfigInUserAppData;
            }

            // d) Look in given installation directory of SDK dlls
            //  {Install-Directory-of-sdk}\OpenScapeSdk.Configuration.xml
            String pathToConfigInSdkInstallDir = Windows.Utils.getSDKInstallDir() + DS + configFileName;
            // If getSDKInstallDir yields null or empty, C# concatenation treats it as empty, so
            // the candidate becomes the separator plus the file name, a root-relative path.
            log.info("Try to open configuration file in the App's Installation directory: " + pathToConfigInSdkInstallDir);
            if (File.Exists(pathToConfigInSdkInstallDir))
            {
                return pathToConfigInSdkInstallDir;
            }

            // e) Look in given installation directory from registry
            //  {Install-Directory-of-productFolder}\OpenScapeSdk.Configuration.xml
            String pathToConfigInProductInstallDir = getProductInstallDirFromRegistry(productFolder) + DS + configFileName;
            // getProductInstallDirFromRegistry returns null for a null or empty product id.
            // Concatenation treats that null as empty, so this probe then checks a root-relative
            // path.
            log.info("Try to open configuration file at given Registry directory: " + pathToConfigInProductInstallDir);
            if (File.Exists(pathToConfigInProductInstallDir))
            {
                return pathToConfigInProductInstallDir;
            }

            // f) Look in current folder
            log.info("Try to open config file in current folder: " + configFileName);
            // Returned without an existence check, so a missing file only shows up when the caller
            // tries to open it.
            return configFileName;
        }

        public static String getSpecificUserAppDataDir(String productFolder)
        {
            String myProductFolder;
            String appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            if (String.IsNullOrEmpty(productFolder))
            {
                // Example: an SDK install dir of C:\Apps\Sdk\MyApp gives MyApp as the product
                // folder.
                myProductFolder = getFusionAppInstallSubDir();
            }
            else
            {
                myProductFolder = productFolder;
            }

            String dir = appData + DS + UCSOLUTION_FOLDER_SIEMENS + DS + UCSOLUTION_FOLDER_FUSION + DS + myProductFolder;
            log.debug("Execute getSpecificUserAppDataDir() returns: " + dir);
            return dir;
        }

        public static String getFusionAppInstallSubDir()
        {
            String subdir = "";
            String dir = Windows.Utils.getSDKInstallDir();

            if (!String.IsNullOrEmpty(dir))
            {
                // Only the last path segment is kept. A path ending in a separator gives an empty
                // last segment, so subdir becomes empty.
                String[] dirsplit = dir.Split(DS);
                if (dirsplit.Length >= 1)
                {
                    subdir = dirsplit[dirsplit.Length - 1];
                }
                else
                {
                    subdir = "";
                }
            }
            log.debug("Execute getFusionAppInstallSubDir() returns: " + subdir);
            return subdir;
        }

        public static String getDefaultUserAppDataDir()
        {
            String appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            String dir = appData + DS + UCSOLUTION_FOLDER_SIEMENS + DS + UCSOLUTION_FOLDER_FUSION;
            log.debug("Execute getDefaultUserAppDataDir() returns: " + dir);
            return dir;
        }

        private static String getProductInstallDirFromRegistry(String productId)
        {
            String dir = null;

            if (!String.IsNullOrEmpty(productId))
            {
                dir = Windows.Utils.readRegistry(RegistryRoots.LOCAL_MACHINE, REGKEY_INSTPATH + productId, REGVAL_INSTPATH);
                log.debug("Read Installation Path for ProductID=" + productId + " from registry:" + dir);

                // cut any potential trailing backslash (\) e.g from "c:\" to "c:"
                if (!String.IsNullOrEmpty(dir))
                {
                    // Example: a registry value of C:\ becomes C:, so appending DS and the file
                    // name gives C:\file without a doubled separator.
                    if (dir.EndsWith(DS.ToString()))
                    {
                        dir = dir.Substring(0, dir.Length - 1);
                    }
                }
            }

            return dir;
        }
    }
}
