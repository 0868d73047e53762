/*
 * Lets the user choose a root folder for log files through a folder browser that opens at the
 * current trace root, and keeps the choice. changeRootFolderForLogFiles shows the dialog and
 * returns true only when OK was pressed and the chosen directory exists. Callers then read the
 * path through getSelectedPath. Any exception is logged and yields false.
 */
using System;
using System.Windows.Forms;
using Siemens.Diagnostics.Logging;
using System.IO;
using OCDIAG.Utils;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    class ChangeRootFolderDialog
    {

        IConfiguration config = ConfigurationFactory.getConfiguration();
        /// <summary>
        /// Stays empty until the user confirms a folder with OK.
        /// </summary>
        private string _selectedPath = ("");

        /// <summary>
        /// Initialize a new Instance of ChangeRootFolderDialog
        /// </summary>
        public ChangeRootFolderDialog()
        {
            
        }

        internal bool changeRootFolderForLogFiles()
        {
            bool result = false;
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.ShowNewFolderButton = true;
                SetFilePaths traceHelper = new SetFilePaths(config.Common);

                string log_path = traceHelper.getCurrentTraceRoot();
                DirectoryInfo oDirInfo = new DirectoryInfo(log_path);
                // Opens the browser at the trace root currently in use.
                dialog.SelectedPath = traceHelper.getCurrentTraceRoot();
                string preSelectedPath = traceHelper.getCurrentTraceRoot();
                dialog.Description = ("Please select the root folder for log files ! ");

                // Blocks until the user closes the browser.
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult.Equals(DialogResult.OK))
                {
                    // Stored before the existence check, so getSelectedPath returns this path even
                    // when the method returns false.
                    _selectedPath = dialog.SelectedPath;

                    DirectoryInfo selectedDir = new DirectoryInfo(_selectedPath);
                    if (selectedDir.Exists)
                    {
                        result = true;
                    }
                    else
                    {
                        log.Error("select path is no directory");
                    }
                }
                else if (dialogResult.Equals(DialogResult.Cancel))
                {
                    log.Info("canceled by user");
                    
                }
                else
                {
                    log.Warn("unexpected DialogResult " + dialogResult);
                }
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during defaultTraceOnToolStripMenuItem_Click", ex);
            }
            return result;
        }

        public string getSelectedPath()
        {
            return _selectedPath;
        }

        /// <summary>
        /// A static logger shared by all instances, also used by the constructor-free logging calls
        /// above.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
    }
}
