using System;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Ionic.Zip;

using OCDIAG.Data;
using OCDIAG.Forms;
using OCDIAG.Provider;
using Siemens.Diagnostics.Logging;


namespace OCDIAG.Utils
{
    /// <summary>
    /// Zips trace files from every provider whose target matches, then deletes the files those
    /// providers mark for deletion. The work runs on a worker thread, and UI updates go through
    /// form.BeginInvoke.
    /// </summary>
    public class LogCollector
    {
        #region fields

        static ILogger log = LoggerFactory.GetCurrentClassLogger();
        

        private string zipFileName;

        /// <summary>
        /// Loaded per instance, before the constructor body runs. The constructor reads
        /// config.Common, so a null configuration throws there.
        /// </summary>
        private IConfiguration config = ConfigurationFactory.getConfiguration();

        private IStatusLineHandler statusLine = null;
        private SetFilePaths filePaths = null;

        /// <summary>
        /// Static, so the guard spans all LogCollector instances. It is set on the UI thread and
        /// cleared by the worker in its finally block.
        /// </summary>
        public static bool isCollecting = false;

        private System.Windows.Forms.Form form = null;

        private string targetCollection = null;

        #endregion

        #region constructors

        public LogCollector(System.Windows.Forms.Form f, string targetCollection)
        {
            statusLine = MainForm.getStatusLineHandler();
            filePaths = new SetFilePaths(config.Common);
            form = f;
            this.targetCollection = targetCollection;
        }

        public LogCollector(System.Windows.Forms.Form f)
            : this(f, "")
        {
        }

        #endregion

        #region methods

        public void collectLogData()
        {
            try
            {
                // A second request while a worker runs only updates the status line.
                if (isCollecting)
                {
                    statusLine.setStatusLabel("is collecting...");
                    return;
                }

                isCollecting = true;
                statusLine.setStatusLabel("collect data");

                // dialog to choose the result file
                if (MainForm.getPathCollectTraces() == "")
                    zipFileName = zipSaveDialog(targetCollection);
                else
                    zipFileName = MainForm.getPathCollectTraces();

                // Set before the worker starts. The worker resets it through _setCursorDefault
                // when it ends.
                form.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // start finally the collecting thread
                Thread oWorkerThread = new Thread(new ParameterizedThreadStart(doCollectLogData));
                // Started even when the dialog was cancelled. With a null zipFileName, the worker
                // only reports the cancel and then resets the cursor and the guard.
                oWorkerThread.Start(targetCollection);

                //Indended Behavior to simulate a modal behavior while silent mode is running and clsoe the application afterwards 
                if (MainForm.SuppressGUI)
                {
                    // In silent mode the UI thread blocks until the archive is written, then asks
                    // the form to close.
                    oWorkerThread.Join();
                    MainForm.getInstance().TimerToClose();
                }
            }
            catch (Exception exc)
            {
                log.Error("unexpected exception during collectLogData()", exc);
            }
        }


        public void _writeToStatusLine(string text)
        {
            ShowTextInStatusLineCallback d = new ShowTextInStatusLineCallback(showTextInStatusLine);
            try
            {
                // BeginInvoke queues the update on the form's thread without blocking the worker.
                // Failures, such as a form already closed, are ignored so collection
                // continues.
                form.BeginInvoke(d, new object[] { text });
            }
            catch (Exception)
            {
            }
        }


        public void _setCursorDefault()
        {
            SetCursorDefaultCallback d = new SetCursorDefaultCallback(setCursorDefault);
            try
            {
                form.BeginInvoke(d);
            }
            catch (Exception)
            {
            }
        }

        public void setCursorDefault()
        {
            form.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void showTextInStatusLine(string text)
        {
            statusLine.setStatusLabel(text);
        }

        /// <summary>
        /// Determine if a Provider entry with the concerning target is available
        /// </summary>
        /// <param name="targetCollection"></param>
        /// <returns></returns>
        public bool containTargetCollection(string targetCollection)
        {
            try
            {
                ProviderListFactory pf = new ProviderListFactory();
                List<IDataProvider> providers = pf.getProviderList();

                foreach (IDataProvider p in providers)
                {
                    // A null target counts as empty, and the comparison ignores case. So the
                    // default "" collection matches exactly the providers that have no target.
                    string target = String.IsNullOrEmpty(p.getTargetCollection()) ? String.Empty : p.getTargetCollection();
                    if (String.Compare(target, targetCollection, true) == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region utils

        private void doCollectLogData(object o)
        {

            try
            {
                // make sure the siemens folder in the all users profile exists
                string dir = Path.Combine(System.Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%"), "siemens");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception)
            {
                // nothing todo
            }

            string targetCollection = o as string;
            string lastAction = "start";

            // garbage collection
            IList<string> garbageCollection = new List<string>();

            try
            {
                if (zipFileName != null)
                {
                    ZipFile zip = new ZipFile();

                    // Build version as ZIP comment.
                    string VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    zip.Comment = "version: " + VERSION;

                    // get the provider list
                    ProviderListFactory pf = new ProviderListFactory();
                    List<IDataProvider> providers = pf.getProviderList();

                    // get information from the provider list
                    foreach (IDataProvider p in providers)
                    {
                        // only collect data depending on the parameter targetCollection and the target of a provider
                        string target = String.IsNullOrEmpty(p.getTargetCollection()) ? String.Empty : p.getTargetCollection();
                        // Same matching rule as containTargetCollection.
                        if (String.Compare(target, targetCollection, true)!= 0)
                        {
                            log.Info(p.getLabel() + "won't be collected.");
                            continue;
                        }

                        // signal provider starts
                        lastAction = "Please wait. Collecting data: " + p.getLabel();
                        showStatusAndLogInfo(lastAction);

                        // get filelist which have to be packed into the zip file
                        IList<string> files = p.provideInfoToZip();
                        if (files != null)
                        {
                            foreach (string file in files)
                            {
                                // check file content and name before zipping
                                if (checkFileName(file))
                                {
                                    // update status
                                    lastAction = "Please wait. Zip data: " + file;
                                    showStatusAndLogInfo(lastAction);

                                    // add the entry into the zip archive
                                    try
                                    {
                                        // The entry folder is the provider's inner directory plus
                                        // the per-file path. If AddFile fails, for example on a
                                        // duplicate entry name, the file is left out and kept.
                                        zip.AddFile(file, p.getInnerZipDir() + p.getInnerZipDirPath(file));
                                    }
                                    catch (Exception exc)
                                    {
                                        log.Error("could not add " + file + " to the zip file", exc);
                                        continue;
                                    }

                                    // check if a garbage collection
                                    if (p.deleteAfterZip())
                                    {
                                        garbageCollection.Add(file);
                                    }
                                }
                            }
                        }
                    }


                    // save the zipfile
                    lastAction = "save the zip file...";
                    showStatusAndLogInfo(lastAction);
                    try
                    {
                        // File contents are read while saving, so unreadable files surface here. A
                        // save failure is reported, and no file is deleted then.
                        zip.Save(zipFileName);
                    }
                    catch (Exception exc)
                    {
                        string message = "\nUnexpected exception during saving diagnosis data!\n\n ";
                        message += exc.Message + "\n\n";
                        message += "\n\nlast action:\n";
                        message += lastAction;
                        log.Error(message, exc);
                        garbageCollection.Clear();
                        System.Windows.Forms.MessageBox.Show(message, config.Common.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }



                    // cleanup if specified
                    lastAction = "delete temporary data...";
                    showStatusAndLogInfo(lastAction);

                    if (garbageCollection != null)
                    {
                        foreach (string file in garbageCollection)
                        {
                            lastAction = "delete temporary file: " + file;
                            showStatusAndLogInfo(lastAction);
                            try
                            {
                                FileInfo fi = new FileInfo(file);
                                // Files already gone are skipped, and a failed delete does not
                                // stop the remaining ones.
                                if (fi.Exists)
                                {
                                    fi.Delete();
                                }
                            }
                            catch (Exception)
                            {
                                // nothing todo
                            }
                        }
                    }

                    lastAction = "collecting data finished";
                    showStatusAndLogInfo(lastAction);
                    // The success message is skipped in silent mode, which closes the application
                    // without user input.
                    if(!MainForm.SuppressGUI)
                    System.Windows.Forms.MessageBox.Show("\nSuccesful zipping of diagnosis data!\n\n Please find data at : " + zipFileName, config.Common.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                else
                {
                    lastAction = "user cancel collection of diagnosis data";
                    showStatusAndLogInfo(lastAction);
                }
            }
            catch (Exception exc)
            {
                string message = "\nUnexpected exception during collect and zip diagnosis data!\n\n ";
                message += exc.Message + "\n\n";
                message += exc.StackTrace + "\n\n";
                message += "\n\nlast action:\n";
                message += lastAction;
                log.Error(message, exc);
                System.Windows.Forms.MessageBox.Show(message, config.Common.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (form != null)
                {
                    _setCursorDefault();
                    // Clearing the guard here lets a new collection start after any outcome,
                    // including a cancel or an exception.
                    isCollecting = false;
                }
            }
        }

        private void showStatusAndLogInfo(string infoTxt)
        {
            log.Info(infoTxt);
            _writeToStatusLine(infoTxt);
        }

        private string zipSaveDialog()
        {
            return zipSaveDialog("");
        }

        /// <summary>
        /// The start folder is the SAVEPATH registry value, else Documents. If that folder does not
        /// exist, the current trace root is used. Returns null when the dialog is cancelled.
        /// </summary>
        private string zipSaveDialog(string targetCollection)
        {
            // determine the default directory of save files
            RegistryUtils handle = new RegistryUtils("CurrentUser");
            // Registry value names are case-insensitive, so this reads the value written below as
            // "SavePath".
            string defaultSavePath = handle.Read(@"Software\Siemens\UCSolutions\", "SAVEPATH");

            string result = null;

            // create the dialog
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            SetFilePaths setFilePaths = new SetFilePaths(config.Common);
            saveFileDialog.DefaultExt = "zip";
            saveFileDialog.Filter = "Zip (*.zip)|*.zip|All files (*.*)|*.*";
            saveFileDialog.AddExtension = true;
            saveFileDialog.RestoreDirectory = true;

            // determine the default path for the dialog
            string defaultDir;
            if (defaultSavePath != null)
            {
                defaultDir = defaultSavePath;
            }
            else
            {
                defaultDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if (!System.IO.Directory.Exists(defaultDir))
            {
                defaultDir = setFilePaths.getCurrentTraceRoot();
            }

            saveFileDialog.InitialDirectory = defaultDir;
            if (String.IsNullOrEmpty(targetCollection))
            {
                saveFileDialog.FileName = config.Common.ZipFileName;
            }
            else
            {
                // The target is upper-cased with the invariant culture and placed into the
                // suggested file name.
                saveFileDialog.FileName = String.Format("OpenScape{0}Data.zip", targetCollection.ToUpperInvariant());
            }
            saveFileDialog.Title = "name of the zip file with all collected trace data?";

            // process selection
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                result = saveFileDialog.FileName;
            }
            else
            {
                result = null;
            }

            saveFileDialog.Dispose();
            saveFileDialog = null;

            // save selected path in the registry
            if (result != null)
            {
                // Only the folder is remembered, e.g. C:\Data\x.zip stores C:\Data.
                string dir = Path.GetDirectoryName(result);
                handle.Write(@"Software\Siemens\UCSolutions\", "SavePath", dir, true);
            }

            return result;
        }


        /**
         * check for names that should not be zipped
         */
        private bool checkFileName(string fileName)
        {
            // check if file exists
            if (!File.Exists(fileName))
            {
                return false;
            }

            // Matched as plain endings without a dot. Any name ending in these letters is
            // excluded, e.g. both "trace.exe" and "tracezip". Files that no longer exist are also
            // skipped above.
            string[] endChecks = {"lck",  // called from executor
                                  "zip",
                                  "doc",  // zip should only contain trace files
                                  "pdf",
                                  "ppt",
                                  "pps",
                                  "sys",  // no driver dumps
                                  "dll",  // no executables
                                  "exe"   // no executables
                                 };

            foreach (string end in endChecks)
            {
                // The name is lower-cased first, so "TRACE.ZIP" is excluded as well.
                if (fileName.ToLower().EndsWith(end))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Returns true when the file cannot be opened for exclusive reading. This includes a
        /// missing file or denied access, not only a file held open elsewhere.
        /// </summary>
        private bool isInUse(string fileName)
        {
            bool isExisting = false;
            FileStream oFile = null;
            try
            {
                oFile = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (Exception)
            {
                oFile = null;
                isExisting = true;
            }
            if (oFile != null)
                oFile.Close();

            return isExisting;
        }

        #endregion

        #region delegate methods

        /// <summary>
        /// Signatures used with form.BeginInvoke so that status and cursor updates run on the form's
        /// thread.
        /// </summary>
        private delegate void ShowTextInStatusLineCallback(string text);

        private delegate void SetCursorDefaultCallback();


        #endregion
    }
}
