/*
 * Collects log files from a folder under %APPDATA% and from the workspace\logs folder under the
 * data path from LotusNotesConfiguration. It also records, for each file, the folder it goes into
 * inside the zip. The map is static and is rebuilt by every provideInfoToZip call.
 * getInnerZipDirPath therefore works only after that call and answers for the most recent run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Provider
{
    class SametimeFilesProvider : AbstractDataProvider
    {
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        public SametimeFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { }




        private static SortedList<String, String> fileToPath;


        #region IDataProvider Members

        override public IList<string> provideInfoToZip()
        {
            fileToPath = new SortedList<string, string>();
            IList<string> resultLs = new List<string>();
            string path = null;
            try
            {
                // Each source has its own try, so a missing first folder still lets the second
                // folder's logs be collected.
                path = Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%"), "Lotus", "Sametime", "logs");

                IList<string> logDir = Directory.GetFiles(path);
                foreach (string fileName in logDir)
                {
                    resultLs.Add(fileName);
                    fileToPath.Add(fileName, "\\sametimeLogs");
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            try
            {
                path = LotusNotesConfiguration.getInstance().getNotesDataPath();
                // The subfolder is appended without a separator, so the data path is expected to
                // end with one.
                path += "workspace\\logs";

                IList<string> notesworkspaceDir = Directory.GetFiles(path);
                foreach (string fileName in notesworkspaceDir)
                {
                    resultLs.Add(fileName);
                    fileToPath.Add(fileName, "\\notesLogs");
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            return resultLs;
        }
        override public string getInnerZipDirPath(string fileName)
        {
            string resultPath = "";
            // For an unknown file, TryGetValue sets resultPath to null, so null is returned rather
            // than the empty string.
            fileToPath.TryGetValue(fileName, out resultPath);
            return resultPath;
        }
        #endregion
    }
}
