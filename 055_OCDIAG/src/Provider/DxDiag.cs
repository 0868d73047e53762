/*
 * Writes a DirectX diagnostic text report to the path held by the provider's WinFile and returns
 * that path for zipping. The command is started through the shared command helper. The code then
 * polls for the output file and returns an empty list if the file never appears.
 */
using System.Threading;
using System.Collections.Generic;
using OCDIAG.Data;
using OCDIAG.Utils;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Provider
{
    class DxDiag : AbstractDataProvider
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private DosCommandUtils dosCommandHandler = null;
        public DxDiag(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }

        public override IList<string> provideInfoToZip()
        {
            var retList = new List<string>();

            string nfo = this.winFile.getFile();
            log.Debug("nfo=" + nfo);
            string category = "";

            getDxDiag(nfo, category);

            System.IO.FileInfo dataFile = new System.IO.FileInfo(nfo);

            //wait some secs because the command prompt assynchronously 
            // executes dxdiag and direct diagnosis does not accurately
            // return 

            int retries = 0;
            // The report is only taken once the file exists, so the loop waits for dxdiag to
            // create it.
            while (dataFile.Exists == false)
            {
                log.Debug("File does not exist. Waiting!!!");
                Thread.Sleep(5000);
                dataFile.Refresh();
                retries++;
                // The counter reaches 13 before the break, so the loop waits at most 13 × 5 s = 65
                // s.
                if (retries > 12)
                {
                    log.Debug("File DXDiag was not created. Continue!");
                    break;
                }   // brechen der Schleife sonst 60 sekunden (12 x 5 sec) 
            }           // wird gewartet

            // A report that never appeared leaves the list empty, and nothing is zipped for this
            // provider.
            if (dataFile.Exists == true) retList.Add(nfo);

            return retList;
        }

        private void getDxDiag(string nfo, string category)
        {
            // The /t switch makes dxdiag write a text report to the given file; the quotes keep a
            // path with spaces as one argument.
            string command = "dxdiag /t ";

            command += "\"" + nfo + "\"";

            log.Debug("command=" + command);
            dosCommandHandler.startDosCommand(command);
        }

    }
}
