/*
 * Picks files whose path contains "TcRAC.log" from the top level of the %TEMP% folder. If the
 * folder can't be listed, the failure is logged and an empty list is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Provider
{
    class TeamcenterFilesProvider : AbstractDataProvider
    {
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        public TeamcenterFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { }




       
        #region IDataProvider Members

        override public IList<string> provideInfoToZip()
        {
            IList<string> resultLs = new List<string>();
            string path = null;
            try
            {
                
                // ExpandEnvironmentVariables leaves an undefined %TEMP% as literal text.
                path = Environment.ExpandEnvironmentVariables("%TEMP%");

                IList<string> tempDir = Directory.GetFiles(path);
                foreach (string fileName in tempDir)
                {
                    // This is a case-sensitive substring test on the full path, so names such as
                    // "TcRAC.log.1" also match.
                    if (fileName.Contains("TcRAC.log"))
                    {
                        resultLs.Add(fileName);
                    }
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            return resultLs;
        }
        #endregion
    }
}
