/*
 * Deletes diagnostic files from disk: memory dumps, per-application log folders and a temp folder,
 * each after a dialog with the user. Every public method resolves one or more directories and
 * lists their files with Directory.GetFiles. Most directories come from MainForm getters; the
 * proxy one comes from SetFilePaths. Each list goes to the private deleteFiles, which removes
 * files one at a time and catches and reports each failure itself. Every directory is wrapped in
 * its own try block, so one bad path does not stop the others. Results go to the status line
 * handler fetched from MainForm in the constructor.
 */
using System;
using System.Windows.Forms;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Utils
{
    /// <summary>
    /// The status line handler and SetFilePaths are fetched once per instance, so
    /// MainForm.getStatusLineHandler must already return the handler that should receive messages
    /// when a LogRemover is created.
    /// </summary>
    public class LogRemover
    {
        /// <summary>
        /// Shared by all instances: debug lines record each directory tried and each file deleted,
        /// and error lines record each file that fails.
        /// </summary>
        private static ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Read once when the instance is created; its UI flags decide which chooser entries exist,
        /// and its Common section feeds SetFilePaths.
        /// </summary>
        private IConfiguration config = (ConfigurationFactory.getConfiguration());

        private IStatusLineHandler statusLine = null;
        private SetFilePaths filePaths = null;

        public LogRemover()
        {
            statusLine = MainForm.getStatusLineHandler();
            // Used only to resolve the proxy trace directory; all other directories come from
            // MainForm getters.
            this.filePaths = new SetFilePaths(config.Common);
            
        }

        /// <summary>
        /// Clears the top-level files of the memory dump folder after a Yes/No confirmation.
        /// Answering No leaves the status line as it is.
        /// </summary>
        public void deleteDumpData(MainForm mainForm)
        {
            // Set only when an exception escapes the try block. deleteFiles catches per-file
            // failures itself, so this reflects errors from getDumpPath or from listing the
            // folder, for example a missing dump folder making GetFiles throw.
            bool _exceptionsOccur = false;

            try
            {
                // Security Abfrage
                if (MessageBox.Show("Are you sure?", "Delete Memory Dump files", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    var dumpDirectory = mainForm.getDumpPath();
                    log.Debug("try delete files on " + dumpDirectory);
                    // Without a search pattern or SearchOption, only files directly inside the
                    // dump folder are listed; subfolders and their contents stay on disk.
                    string[] files = System.IO.Directory.GetFiles(dumpDirectory);
                    // A null prefix means deleteFiles removes every listed file.
                    deleteFiles(files, null);
                }
                else
                    return;

            }
            catch (Exception ex)
            {
                _exceptionsOccur = true;
            }
            // Answering No returns before this point, so neither label is written in that case.
            if (_exceptionsOccur) {
                statusLine.setStatusLabel("exceptions occurs during delete");
            }
            else {
                statusLine.setStatusLabel("succesful delete logfiles");
            }
        }



        /// <summary>
        /// Confirms with OK/Cancel, then clears files from every known application log folder and
        /// from %TEMP%\Elmerio without asking per application. Cancel, or closing the box, returns
        /// before anything is deleted or written to the status line.
        /// </summary>
        public void deleteLogData_better(MainForm mainForm)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete all log files?\nFiles currently in use (locked) by any application will not be deleted",
                   "Delete logs", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result != DialogResult.OK)
                return;

            // Default status text, replaced only if control reaches the outer catch.
            var deleteLog = "Delete command completed successfully";

            try
            {

                ApplicationChoose odcChoose = null;
                ApplicationChoose olkChoose = null;
                ApplicationChoose xmppChoose = null;
                ApplicationChoose lyncChoose = null;
                ApplicationChoose mocChoose = null;
                ApplicationChoose executorChoose = null;
                ApplicationChoose proxyChoose = null;
                ApplicationChoose upcChoose = null;

                if (config.UI.OLK)
                {
                    olkChoose = new ApplicationChoose(true, config.UI.OLK);
                }
                if (config.UI.ODC)
                {
                    odcChoose = new ApplicationChoose(true, config.UI.ODC);
                }
                if (config.UI.NOTES)//Notes
                {
                    xmppChoose = new ApplicationChoose(true, config.UI.NOTES);
                }
                if (config.UI.LYNC)//Lync
                {
                    lyncChoose = new ApplicationChoose(true, config.UI.LYNC);
                }
                if (config.UI.MOC)//Moc
                {
                    mocChoose = new ApplicationChoose(true, config.UI.MOC);
                }
                if (config.UI.EXECUTOR)//Executor
                {
                    executorChoose = new ApplicationChoose(true, config.UI.EXECUTOR);
                }
                if (config.UI.PROXY)//Proxy
                {
                    proxyChoose = new ApplicationChoose(true, config.UI.PROXY);
                }
                if (mainForm.IsExtensionInstalled())//UCPhoneExtension
                {
                    upcChoose = new ApplicationChoose(true, true);
                }

                string path;
                string[] files;

                // Each directory has its own empty catch, so a path that cannot be resolved or
                // listed skips only that directory and the next block still runs. No block depends
                // on another, so their order does not change what gets deleted.
                try
                {
                   
                
                    path = mainForm.getODCPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {
                   
                    path = mainForm.getOLKPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {
                    
                    path = mainForm.getExecutorPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {
                    
                    path = mainForm.getMocPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {

                    path = mainForm.getLyncPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {

                    // The proxy trace folder is resolved through SetFilePaths with
                    // Defaults.APLICATION.PROXY rather than a MainForm getter, the same as in
                    // deleteLogData.
                    path = filePaths.getTracePath(Defaults.APLICATION.PROXY);
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {
                    
                    path = mainForm.getNotesPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }

                try
                {

                    // If the extensions folder does not exist, GetFiles throws and only this block
                    // is skipped.
                    path = mainForm.getExtensionsPath();
                    log.Debug("try delete files on " + path);
                    files = System.IO.Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch
                {
                }
                try
                {
                    // delete all in %temp/elmerio
                    path = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Elmerio");

                    log.Debug("try delete files on " + path);
                   
                        // Process the list of files found in the directory.
                        files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                        // Unlike the other blocks, this listing recurses with AllDirectories, so
                        // files in nested subfolders are deleted too; the folders themselves
                        // remain.
                        deleteFiles(files, null);
                    
                }
                catch
                {
                }




            }
            catch
            {
                deleteLog = "Delete command completed: some files were left in place (locked by other processes)";
            }
            finally
            {

                // finally runs on every path past the confirmation, so the label always ends as
                // deleteLog and overwrites the last per-file message left by deleteFiles.
                statusLine.setStatusLabel(deleteLog);
            }
        }
        /// <summary>
        /// Lets the user pick applications in an ApplicationChooser dialog, then deletes the
        /// top-level files of each selected application's folder. An entry is built only when its
        /// config.UI flag is true, or for the extension when IsExtensionInstalled returns true;
        /// otherwise that argument stays null.
        /// </summary>
        public void deleteLogData(MainForm mainForm)
        {
            bool _exceptionsOccur = false;

            try
            {

                ApplicationChoose odcChoose = null;
                ApplicationChoose olkChoose = null;
                ApplicationChoose xmppChoose = null;
                ApplicationChoose lyncChoose = null;
                ApplicationChoose mocChoose = null;
                ApplicationChoose executorChoose = null;
                ApplicationChoose proxyChoose = null;
                ApplicationChoose upcChoose= null;

                if (config.UI.OLK)
                {
                    olkChoose = new ApplicationChoose(true, config.UI.OLK);
                }
                if (config.UI.ODC)
                {
                    odcChoose = new ApplicationChoose(true, config.UI.ODC);
                }
                if (config.UI.NOTES)//Notes
                {
                    xmppChoose = new ApplicationChoose(true, config.UI.NOTES);
                }
                if (config.UI.LYNC)//Lync
                {
                    lyncChoose = new ApplicationChoose(true, config.UI.LYNC);
                }
                if (config.UI.MOC)//Moc
                {
                     mocChoose = new ApplicationChoose(true, config.UI.MOC);
                }
                if (config.UI.EXECUTOR)//Executor
                {
                    executorChoose = new ApplicationChoose(true, config.UI.EXECUTOR);
                }
                if (config.UI.PROXY)//Proxy
                {
                    proxyChoose = new ApplicationChoose(true, config.UI.PROXY);
                }
                if (mainForm.IsExtensionInstalled())//UCPhoneExtension
                {
                    upcChoose = new ApplicationChoose(true, true);
                }


                // The arguments are positional, so keep this order when adding an application; the
                // fourth slot receives null here.
                ApplicationChooser ac = new ApplicationChooser(odcChoose,olkChoose,xmppChoose,null,mocChoose,lyncChoose,executorChoose,proxyChoose,upcChoose,
                    "\nWhich application shall delete his logfiles ?\n\n Please select the appropriate application !");

                ac.Activate();
                // ShowDialog is modal and blocks until the chooser closes; the selection is then
                // read back from ac through DialogResult and the is*Selected methods.
                ac.ShowDialog();


                // Only a Yes result leads to deletion; any other result skips every region below.
                if (ac.DialogResult.Equals(DialogResult.Yes))
                {
                    string path;
                    string[] files;
                    #region Delete odc

                    // Each region has its own catch, so a missing folder for one selected
                    // application does not prevent deletion for the others.
                    try
                    {
                        if (ac.isODCSelected())
                        {
                            path = mainForm.getODCPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete odc
                    #region Delete outlook
                    try
                    {
                        if (ac.isOLKSelected())
                        {
                            path = mainForm.getOLKPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete outlook
                    #region Delete executor
                    try
                    {
                        if (ac.isEXECUTORSelected())
                        {
                            path = mainForm.getExecutorPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete executor
                    #region Delete moc
                    try
                    {
                        // The Moc folder is cleared when either MOC or LYNC is selected. Choosing
                        // only Lync therefore clears both the Moc folder here and the Lync folder
                        // in the next region.
                        if (ac.isMOCSelected() || ac.isLYNCSelected())
                        {
                            path = mainForm.getMocPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete moc
                    #region Delete lync
                    try
                    {
                        if (ac.isLYNCSelected())
                        {
                            path = mainForm.getLyncPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete lync
                    #region Delete proxy
                    try
                    {
                        if (ac.isPROXYSelected())
                        {
                            // As in deleteLogData_better, the proxy folder comes from SetFilePaths
                            // rather than MainForm.
                            path = filePaths.getTracePath(Defaults.APLICATION.PROXY);
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete proxy
                    #region Delete Notes
                    try
                    {
                        if (ac.isNotesSelected())
                        {
                            path = mainForm.getNotesPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles( path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete Notes
                    #region Delete extensions
                    try
                    {
                        // Extensions are deleted only when the chooser reports them selected; that
                        // entry exists only if IsExtensionInstalled returned true above.
                        if (ac.isExtensionsSelected())
                        {
                            path = mainForm.getExtensionsPath();
                            log.Debug("try delete files on " + path);
                            files = System.IO.Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion Delete extensions
                }

            }
            catch (Exception ex)
            {

            }


            if (_exceptionsOccur)
            {
                statusLine.setStatusLabel("exceptions occurs during delete");
            }
            else
            {
                statusLine.setStatusLabel("succesful delete logfiles");
            }
        }
        /// <summary>
        /// Deletes each path in files one by one; a null or empty array does nothing. With a
        /// non-null nameStartsWith, only files whose bare name starts with it are removed. For
        /// example, the prefix "trace" deletes trace1.log but keeps app.log. Every caller in this
        /// class passes null, so every listed file is a candidate.
        /// </summary>
        private void deleteFiles(string[] files, string nameStartsWith)
        {
            if (files != null)
            {
                foreach (var file in files)
                {
                    try
                    {

                        // FileInfo.Name is the file name without its directory, so the prefix is
                        // compared against the name alone, not the full path.
                        var fileInfo = new FileInfo(file);
                        
                        if(nameStartsWith != null)
                        {
                            if (!fileInfo.Name.StartsWith(nameStartsWith))
                                
                            {
                                // Setting fileInfo to null marks the file as skipped for the check
                                // below.
                                fileInfo = null;
                            }
                        }
                        if (fileInfo != null)
                        {
                            // FileInfo.Delete throws for a file that is in use by another process
                            // or marked read-only. The catch below then handles it, and the loop
                            // moves on to the next file.
                            fileInfo.Delete();
                            log.Debug(file + "deleted...");
                            // The label changes for each file, so during a long run it shows the
                            // most recent file; callers overwrite it after deleteFiles returns.
                            statusLine.setStatusLabel(file + "deleted...");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is shown and logged with its exception but not rethrown, so
                        // callers continue as if the call had returned normally.
                        statusLine.setStatusLabel(file + " not deleted...");
                        log.Error("unexpected Exception during deleteLogData", ex);
                    }
                }
            }
        }
    }
}
