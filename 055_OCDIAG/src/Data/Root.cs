using System;
using OCDIAG.Utils;

namespace OCDIAG.Data
{
    /// <summary>
    /// This class provides the different root parts for the ConfigFilePathes
    /// </summary>
    /// 
    [Serializable]
    public class Root
    {
        /// <summary>
        /// IGNORE is the only member whose path is returned empty and without a trailing separator.
        /// </summary>
        public enum Folder
        {
            IGNORE,
            TRACEROOT,
            APPDATA,
            LOCALAPPDATA,
            TMP,
            TEMP,
            HOMEDRIVE,
            LOTUS_NOTES,
            COMMONAPPDATA,
            PROGRAMFILES,
            COMMONPROGRAMFILES,
            ALLUSERSPROFILE
        }



        /// <summary>
        /// This method returns the folder path of a given root type
        /// </summary>
        /// <param name="folder">Type of Root Folder</param>
        /// <returns>Path to given type</returns>
        public static String getPath(Folder folder)
        {
            String folderPath = null;
            //Get Configuration
            IConfiguration config;
            SetFilePaths setFilePath;
            switch (folder)
            {
                case Folder.TRACEROOT:
                    // The trace root comes from the tool's own configuration, not from the
                    // environment.
                    config = ConfigurationFactory.getConfiguration();
                    setFilePath = new SetFilePaths(config.Common);
                    folderPath = setFilePath.getCurrentTraceRoot();
                   break;
                case Folder.LOTUS_NOTES:
                    // The path is read from the Lotus Notes registry entry for the program
                    // directory.
                    folderPath = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
                   break;
                case Folder.APPDATA:
                    folderPath = Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData);
                   break;
                case Folder.LOCALAPPDATA:
                    folderPath = Environment.GetFolderPath(
                        Environment.SpecialFolder.LocalApplicationData);
                   break;
                case Folder.TMP:
                    // TMP and TEMP are read separately; either may be unset, in which case
                    // folderPath is null.
                    folderPath = Environment.GetEnvironmentVariable(
                        "TMP");
                    break;
                case Folder.TEMP:
                    folderPath = Environment.GetEnvironmentVariable(
                        "TEMP");
                    break;
                case Folder.ALLUSERSPROFILE:
                    folderPath = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%");
                    break;
                case Folder.HOMEDRIVE:
                    folderPath = Environment.GetEnvironmentVariable(
                        "HOMEDRIVE");
                    break;
                case Folder.COMMONAPPDATA:
                    folderPath = Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonApplicationData);
                    break;
                case Folder.PROGRAMFILES:
                    folderPath = Environment.GetFolderPath(
                        Environment.SpecialFolder.ProgramFiles);
                    break;
                case Folder.COMMONPROGRAMFILES:
                    folderPath = Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonProgramFiles);
                    break;
                case Folder.IGNORE:
                    folderPath = "";
                break;
                default:
                    folderPath = "";
                break;

            }
            // Appends a trailing separator so callers can concatenate a relative path; "C:\Temp"
            // becomes "C:\Temp\". A null folderPath, such as an unset TMP variable, throws here.
            // Unknown members reach the default branch and return a lone separator.
            if (!folder.Equals(Folder.IGNORE))
            {
                if(!folderPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    folderPath += System.IO.Path.DirectorySeparatorChar;
            }
            return folderPath;
        }
    }

}
