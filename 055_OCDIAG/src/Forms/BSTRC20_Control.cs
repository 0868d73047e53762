/*
 * A WinForms user control that shows and edits the trace settings of one application held in a
 * RegistryConfiguration: writing to file, the MSI, SCI, EvroVik, Citrix ICA channel and DLC flags,
 * and the log count, size and age limits. The owner must set Configuration, Application and
 * TraceButton before any handler or refresh runs. Each handler calls CorrectRegistryKeys, writes
 * the change to the configuration and, for the checkboxes, shows a restart prompt. refreshContent
 * copies the configuration back into the controls with lockChanges false, so those changes do not
 * reach the handlers. setDefaultTraceSettings, adjustTraceSettings, traceOnOff and checkTracePath
 * write groups of settings and then refresh. Checking MSI, SCI or EvroVik while file writing is
 * on, or file writing while MSI is on, checks the external trace_on_off box, and switching any of
 * those four off clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Diagnostics.Logging;

using OCDIAG.Data;
using OCDIAG.Utils;
using static OCDIAG.Data.Defaults;

namespace OCDIAG.Forms
{
    public partial class BSTRC20_Control : UserControl, ITraceConfigUI
    {
        /// <summary>
        /// Selects which application's trace folder SetFilePaths.getTracePath derives and, in
        /// setDefaultTraceSettings, whether the main trace starts off (ODC) or on.
        /// </summary>
        private APLICATION  _application;
        /// <summary>
        /// Holds the settings every handler writes and refreshContent reads; nothing in this class
        /// creates it, so it must be assigned through Configuration before either runs.
        /// </summary>
        private RegistryConfiguration _configuration;

        #region declaration

        private static ILogger      log = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// Gate for the change handlers: they act only while this is true. refreshContent and the
        /// MSI handler set it false around programmatic Checked and Value changes, so those edits
        /// are not written back and bring no restart prompt.
        /// </summary>
        private bool                lockChanges = true;
        /// <summary>
        /// This is loaded once here, and only the WriteToFile handler and the default methods
        /// reload it. The MSI, SCI and EvroVik handlers use whatever was loaded last.
        /// </summary>
        private IConfiguration      config = ConfigurationFactory.getConfiguration();
        /// <summary>
        /// Starts empty so Title returns a string before it is ever set.
        /// </summary>
        private string              _title = "";

        #endregion declaration

        #region constructor

        /// <summary>
        /// The finally block leaves lockChanges true whether or not setup failed, so handlers react
        /// to user edits from then on; a failure is only logged.
        /// </summary>
        public BSTRC20_Control()
        {
        try
        {
            InitializeComponent();
            TraceConfigurationInformer.getInstance().add(this);
            lockChanges = false;
        }
        catch (Exception e) { log.Info("BSTRC20_Control()",e); }
        finally { lockChanges = true; }
        }

        #endregion constructor

        #region properties
        public String Title
        {
            get { return _title; }
            set {
            _title = value;
            // Setting the title also replaces the group box caption, which the designer sets to
            // Trace settings.
            groupBox_BSTRC20.Text = _title;
            }
        }

        /// <summary>
        /// trace_on_off is never created in the designer code; the owner must supply a box here
        /// before any handler that sets its Checked state runs.
        /// </summary>
        public CheckBox TraceButton
        {
            get { return trace_on_off;  }
            set { trace_on_off = value; }
        }
        public OCDIAG.Data.Defaults.APLICATION Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public OCDIAG.Data.RegistryConfiguration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }        
        #endregion properties

        #region eventhandler


        /// <summary>
        /// Main handler for the trace
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_WriteToFile_CheckedChanged(object sender, EventArgs e)
        {
        // The checkbox handlers share this shape: act only while lockChanges is true, make sure
        // the user registry key exists through CorrectRegistryKeys, write the change, then prompt
        // for a restart.
        if (lockChanges)
        {
            CorrectRegistryKeys();                
            if (checkBox_WriteToFile.Checked)
            {
                // Reloads the configuration so the trace path comes from the current common
                // settings; the folder is created before the path is stored, and an IO failure
                // here propagates out of the handler.
                config = ConfigurationFactory.getConfiguration();
                SetFilePaths setFilePath = new SetFilePaths(config.Common);
                String trcPath = setFilePath.getTracePath(_application);
                System.IO.Directory.CreateDirectory(trcPath);                    
                _configuration.setTracePath(trcPath);
                _configuration.setTraceOn();    
                checkBox_WriteToFile.ForeColor = Color.Green; 
                checkBox_WriteToFile.Text = "Trace is ON";
                // trace_on_off is checked only when the MSI trace is on as well; unchecking file
                // writing below clears it whatever the sub-traces are.
                if (checkBox_MSITrace.Checked)
                {
                    trace_on_off.Checked = true;
                }
            }
            else
            {
                _configuration.setTraceOff();
                checkBox_WriteToFile.ForeColor = Color.Red;
                checkBox_WriteToFile.Text = "Trace is OFF";
                trace_on_off.Checked = false;
            }

            SetFilePaths setTrcFiles = new SetFilePaths(config.Common);
            
            // The restart prompt appears for both directions of the switch.
            showMessageBoxRestartODC();
        }
        }
        /// <summary>
        /// Path settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_PathFile_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Number changes are written at once and, unlike the checkbox handlers, bring no restart
        /// prompt.
        /// </summary>
        private void numericUpDown_CountOfLogFiles_ValueChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            // The controls step in whole numbers, so ToInt32 drops no fraction; the size control's
            // maximum of 100,000,000 also fits in an int.
            int value = Decimal.ToInt32(numericUpDown_CountOfLogFiles.Value);
            _configuration.setAmountOfFile(value);
            }
        }
        private void numericUpDown_MaxFileSize_ValueChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            int value = Decimal.ToInt32(numericUpDown_MaxFileSize.Value);
            _configuration.setMaxFileSize(value);
            }
        }
        private void numericUpDown_DeleteXDaysOldFiles_ValueChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            int value = Decimal.ToInt32(numericUpDown_DeleteXDaysOldFiles.Value);
            _configuration.setDeleteFilesAfterXDays(value);
            }
        }
        #endregion eventhandler



        #region method

        /// <summary>
        /// Each block compares first and only touches a control that differs from the
        /// configuration. Because lockChanges is false throughout, none of these changes run the
        /// handlers. The empty catch ends the update at the first failure, leaving later controls
        /// unchanged, and finally reopens the gate.
        /// </summary>
        public void refreshContent()
        {
        try
        {
            this.lockChanges = false;
            if (checkBox_WriteToFile.Checked != _configuration.isTraceOn())
            {
                if (_configuration.isTraceOn())
                {
                    checkBox_WriteToFile.ForeColor = Color.Green;
                    checkBox_WriteToFile.Text = "Trace is ON";
                    checkBox_WriteToFile.Checked = true;
                }
                else
                {
                    checkBox_WriteToFile.ForeColor = Color.Red;
                    checkBox_WriteToFile.Text = "Trace is OFF";
                    checkBox_WriteToFile.Checked = false;
                }
            }
            if (checkBox_MSITrace.Checked != _configuration.isMSITraceOn())
            {
                // MSI, Citrix and DLC boxes get ON/OFF text here as well as a check state.
                if (_configuration.isMSITraceOn())
                {
                    checkBox_MSITrace.Text = "MSI Trace is ON";
                    checkBox_MSITrace.Checked = true;
                }
                else
                {
                    checkBox_MSITrace.Text = "MSI Trace is OFF";
                    checkBox_MSITrace.Checked = false;
                }
            }
            // The EvroVik and SCI boxes keep their designer text; only their check state is
            // synced.
            if (checkBox_EvroVikTrace.Checked != _configuration.isTraceOnEvroVik())
            {
                if (_configuration.isTraceOnEvroVik())
                {
                    checkBox_EvroVikTrace.Checked = true;
                }
                else
                {
                    checkBox_EvroVikTrace.Checked = false;
                }
            }
            if (checkBox_SCITrace.Checked != _configuration.isTraceOnSci())
            {
                if (_configuration.isTraceOnSci())
                {
                    checkBox_SCITrace.Checked = true;
                }
                else
                {
                    checkBox_SCITrace.Checked = false;
                }
            }
            if (checkBox_CitrixICAChannel.Checked != _configuration.isTraceCitrixICAChannelOn())
            {
                if (_configuration.isTraceCitrixICAChannelOn())
                {
                    checkBox_CitrixICAChannel.Text = "Citrix ICA Channel Trace is ON";
                    checkBox_CitrixICAChannel.Checked = true;
                }
                else
                {
                    checkBox_CitrixICAChannel.Text = "Citrix ICA Channel Trace is OFF";
                    checkBox_CitrixICAChannel.Checked = false;
                }
            }
            if (checkBox_DlcTraceVerbose.Checked != _configuration.isVerboseTraceOn())
            {
                if (_configuration.isVerboseTraceOn())
                {
                    checkBox_DlcTraceVerbose.Text = "DLC Trace Verbose is ON";
                    checkBox_DlcTraceVerbose.Checked = true;
                }
                else
                {
                    checkBox_DlcTraceVerbose.Text = "DLC Trace Verbose is OFF";
                    checkBox_DlcTraceVerbose.Checked = false;
                }
            }
            if (checkBox_DlcTraceXmlContent.Checked != _configuration.isXmlContentTraceOn())
            {
                if (_configuration.isXmlContentTraceOn())
                {
                    checkBox_DlcTraceXmlContent.Text = "DLC Trace XML Content is ON";
                    checkBox_DlcTraceXmlContent.Checked = true;
                }
                else
                {
                    checkBox_DlcTraceXmlContent.Text = "DLC Trace XML Content is OFF";
                    checkBox_DlcTraceXmlContent.Checked = false;
                }
            }
            if (checkBox_DlcTransformTraceVerbose.Checked != _configuration.isTransformVerboseTraceOn())
            {
                if (_configuration.isTransformVerboseTraceOn())
                {
                    checkBox_DlcTransformTraceVerbose.Text = "DLC Transform Trace Verbose is ON";
                    checkBox_DlcTransformTraceVerbose.Checked = true;
                }
                else
                {
                    checkBox_DlcTransformTraceVerbose.Text = "DLC Transform Trace Verbose is OFF";
                    checkBox_DlcTransformTraceVerbose.Checked = false;
                }
            }
            // String.Equals with a null argument returns false, so a null path still enters this
            // block: the box is disabled and keeps its old text.
            String filePath = _configuration.getTracePath();
            if (!textBox_PathFile.Text.Equals(filePath))
            {
                textBox_PathFile.Enabled = false;
                if (filePath != null)
                {
                    textBox_PathFile.Text = filePath;
                }
            }

            // For the three numeric settings, a value of -1 or lower leaves the control disabled
            // and unchanged. A value outside the control's range (count and days start at 1 and,
            // with no maximum set, stop at the NumericUpDown default of 100) makes the Value
            // assignment throw, which the catch swallows, skipping the settings after it.
            int value = 0;
            if (numericUpDown_CountOfLogFiles.Value != _configuration.getAmountOfFile())
            {
                numericUpDown_CountOfLogFiles.Enabled = false;
                value = _configuration.getAmountOfFile();
                if (value > -1)
                {
                    numericUpDown_CountOfLogFiles.Enabled = true;
                    numericUpDown_CountOfLogFiles.Value = value;
                }
            }
            // A stored 0 passes the -1 check but is below the 1,000,000 minimum, so the assignment
            // throws instead of disabling the box.
            if (numericUpDown_MaxFileSize.Value != _configuration.getMaxFileSize())
            {
                numericUpDown_MaxFileSize.Enabled = false;
                value = _configuration.getMaxFileSize();
                if (value > -1)
                {
                    numericUpDown_MaxFileSize.Enabled = true;
                    numericUpDown_MaxFileSize.Value = value;
                }
            }
            if (numericUpDown_DeleteXDaysOldFiles.Value != _configuration.getDeleteFilesAfterXDays())
            {
                numericUpDown_DeleteXDaysOldFiles.Enabled = false;
                value = _configuration.getDeleteFilesAfterXDays();
                if (value > -1)
                {
                    numericUpDown_DeleteXDaysOldFiles.Enabled = true;
                    numericUpDown_DeleteXDaysOldFiles.Value = value;
                }
            }
            }
            catch (Exception) { }
            finally            { this.lockChanges = true; }
        }
        /// <summary>
        /// sets the default trace settings.
        /// </summary>
        public void setDefaultTraceSettings()
        {
            // This writes a full default set. Trace is off for ODC and on for every other
            // application, with 5 files, a size of 50,000,000 (50 steps of the size control),
            // deletion after 2 days, Debug level, and MSI, EvroVik and SCI trace off.
            // refreshContent at the end shows these values without firing the handlers.
            config = ConfigurationFactory.getConfiguration();
            SetFilePaths setFilePath = new SetFilePaths(config.Common);
            String trcPath = setFilePath.getTracePath(_application);
            // Unlike adjustTraceSettings, a folder creation failure here is not caught and stops
            // the method before any setting is written.
            System.IO.Directory.CreateDirectory(trcPath);
            if (_application == OCDIAG.Data.Defaults.APLICATION.ODC)
            {
                _configuration.setTraceOff();
            }
            else
            {
                _configuration.setTraceOn();
            }
            _configuration.setTracePath(trcPath);
            // The MSI, SCI and EvroVik file settings get the folder path as returned, without the
            // trailing separator the checkbox handlers add.
            _configuration.setMSITraceFile(trcPath);
            _configuration.setSciTraceFile(trcPath);
            _configuration.setEvroVikTraceFile(trcPath);
            _configuration.setAmountOfFile(5);
            _configuration.setMaxFileSize(50000000);
            _configuration.setDeleteFilesAfterXDays(2);

            _configuration.setShowThreadInfoOff();
            _configuration.setUseContextOn();
            _configuration.setTraceLevel("Debug"); 
            _configuration.setMSITraceOff();
            _configuration.setTraceOffEvroVik();
            _configuration.setTraceOffSci();

            refreshContent();
        }

        /// <summary>
        /// Adjusts the default trace settings to a new trace root
        /// </summary>
        public void adjustTraceSettings()
        {
            // Writes the same defaults as setDefaultTraceSettings, except that the main trace
            // on/off state is left as it is.
            config = ConfigurationFactory.getConfiguration();
            SetFilePaths setFilePath = new SetFilePaths(config.Common);
            String trcPath = setFilePath.getTracePath(_application);
            // A failed folder creation is only reported; the path is still stored below.
            try /// to create directory
            {
                System.IO.Directory.CreateDirectory(trcPath);
            }
            catch
            {
            MessageBox.Show("\nError on create folder:\n\n"+trcPath+"\n", "OpenScape Client Diagnosis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            _configuration.setTracePath(trcPath);

            _configuration.setSciTraceFile(trcPath);
            _configuration.setEvroVikTraceFile(trcPath);
            _configuration.setMSITraceFile(trcPath);
            _configuration.setAmountOfFile(5);
            _configuration.setMaxFileSize(50000000);
            _configuration.setDeleteFilesAfterXDays(2);

            _configuration.setShowThreadInfoOff();
            _configuration.setUseContextOn();
            _configuration.setTraceLevel("Debug");
            _configuration.setMSITraceOff();
            _configuration.setTraceOffEvroVik();
            _configuration.setTraceOffSci();

            refreshContent();
        }

        /// <summary>
        /// Returns whether trace is on or off.
        /// </summary>
        /// <returns>a boolean whether the trace is on or off.</returns>
        public bool isTraceOn()
        {
            return _configuration.isTraceOn();
        }
        /// <summary>
        /// Stores the configuration to the registry.
        /// </summary>
        public void setConfigurationCurrentUserSettings()
        {
            // Writes the whole current configuration to the current user's registry;
            // CorrectRegistryKeys calls this after copying the machine key.
            _configuration.SetCurrentUserRegistry();
        }
        /// <summary>
        /// Called to init the file path
        /// </summary>
        /// <param name="on"></param>
        /// <param name="path"></param>
        public void checkTracePath(bool on, String path)
        {
            // Acts only when tracing is on and no trace path is stored yet; otherwise nothing
            // changes.
            if (on)
            {
                String filePath = _configuration.getTracePath();
                if (filePath == null)
                {
                    _configuration.setTracePath(path);
                    // path must not be null here. The main path is stored as given and the three
                    // sub-trace files with a trailing separator, so logs becomes logs\.
                    if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) path += System.IO.Path.DirectorySeparatorChar; _configuration.setMSITraceFile(path);
                    _configuration.setEvroVikTraceFile(path);
                    _configuration.setSciTraceFile(path);
                    // adjustTraceSettings then replaces all four with the path SetFilePaths
                    // derives for the application and resets the other defaults.
                    adjustTraceSettings();
                }
            }
        }
        /// <summary>
        /// Sets the trace on or off.
        /// </summary>
        /// <param name="on">boolean whether the trace is on or off.</param>
        public void traceOnOff(bool on)
        {
            // The main, MSI, EvroVik and SCI traces are switched together. refreshContent updates
            // the boxes with the handlers suppressed, so no registry correction or restart prompt
            // happens here.
            if (on)
            {
                _configuration.setTraceOn();
                _configuration.setMSITraceOn();
                _configuration.setTraceOnEvroVik();
                _configuration.setTraceOnSci();
            }
            else
            {
                _configuration.setTraceOff();
                _configuration.setMSITraceOff();
                _configuration.setTraceOffSci();
                _configuration.setTraceOffEvroVik();
            }
            refreshContent();
        }
        /// <summary>
        /// Called in case the trace root has been changed
        /// </summary>
        public void traceRootChanged()
        {
            // adjustTraceSettings reloads the configuration and re-derives every trace path from
            // the new root before its own refresh.
            adjustTraceSettings();
            refreshContent();
        }
        #endregion method

        #region protected

        private void checkBox_MSITrace_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_MSITrace.Checked)
            {
                RegistryUtils regUtils = new RegistryUtils("CurrentUser");
                // The VDI variant keeps trace settings under a different key; CorrectRegistryKeys
                // makes the same choice.
                string useWhichRegistryPath = @"SOFTWARE\Siemens\OpenScape\Trace";
                if (MainForm.TypeVDI == true)
                    useWhichRegistryPath = @"SOFTWARE\Siemens\Softphone\Trace";
                String reg_path = regUtils.Read(useWhichRegistryPath, "PathFile");
                // The stored path is looked up in the current user's key first, then in the
                // machine key; only when both are empty are full defaults written.
                if (reg_path == null || reg_path.Length == 0)
                {
                    RegistryUtils local_machine_regUtils = new RegistryUtils("LocalMachine");
                    reg_path = local_machine_regUtils.Read(useWhichRegistryPath, "PathFile");
                    if (reg_path == null || reg_path.Length == 0)
                    {
                        // setDefaultTraceSettings turns the MSI trace off and its refresh unchecks
                        // this box; the box is rechecked with the gate closed so this handler does
                        // not run again, and the MSI trace is switched back on below.
                        setDefaultTraceSettings();
                        lockChanges = false;
                        checkBox_MSITrace.Checked = true;
                        lockChanges = true;
                    }
                }
                _configuration.setMSITraceOn();

                SetFilePaths setMSITraceFilePath = new SetFilePaths(config.Common);
                String msi_traceFile = setMSITraceFilePath.getTracePath(_application);
                String msi_filepath = msi_traceFile;
                // The trace file setting gets a trailing separator, so a folder "logs" is stored
                // as "logs\".
                if (!msi_filepath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) msi_filepath += System.IO.Path.DirectorySeparatorChar;
                _configuration.setMSITraceFile(msi_filepath);
                checkBox_MSITrace.Text = "MSI Trace is ON";
                if (checkBox_WriteToFile.Checked)
                {
                    trace_on_off.Checked = true;
                }
            }
            else
            {
                _configuration.setMSITraceOff();
                // The stored MSI file is blanked and trace_on_off cleared even if file writing
                // stays on.
                _configuration.setMSITraceFile("");
                checkBox_MSITrace.Text = "MSI Trace is OFF";
                trace_on_off.Checked = false;
            }
            showMessageBoxRestartODC();
            }
        }

        /// <summary>
        /// The box is modal, so each change blocks the UI until the user confirms.
        /// </summary>
        private static void showMessageBoxRestartODC()
        {
            MessageBox.Show("\nThe trace settings are adjusted!\n\nPlease restart the application(s) to take an effect!\n", "OpenScape Client Diagnosis", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void checkBox_DlcTraceVerbose_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_DlcTraceVerbose.Checked)
            {
                _configuration.setTraceVerboseOn();
                checkBox_DlcTraceVerbose.Text = "DLC Trace Verbose is ON";
            }
            else
            {
                _configuration.setTraceVerboseOff();
                checkBox_DlcTraceVerbose.Text = "DLC Trace Verbose is OFF";
            }
            showMessageBoxRestartODC();
            }
        }

        private void checkBox_DlcTraceXmlContent_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_DlcTraceXmlContent.Checked)
            {
                _configuration.setTraceXmlContentOn();
                checkBox_DlcTraceXmlContent.Text = "DLC Trace XML Content is ON";
            }
            else
            {
                _configuration.setTraceXmlContentOff();
                checkBox_DlcTraceXmlContent.Text = "DLC Trace XML Content is OFF";
            }
            showMessageBoxRestartODC();
            }
        }

        private void checkBox_DlcTransformTraceVerbose_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_DlcTransformTraceVerbose.Checked)
            {
                _configuration.setTraceTransformVerboseOn();
                checkBox_DlcTransformTraceVerbose.Text = "DLC Transform Trace Verbose is ON";
            }
            else
            {
                _configuration.setTraceTransformVerboseOff();
                checkBox_DlcTransformTraceVerbose.Text = "DLC Transform Trace Verbose is OFF";
            }
            showMessageBoxRestartODC();
            }
        }

        private void CitrixICAChannel_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_CitrixICAChannel.Checked)
            {
                _configuration.setTraceCitrixICAChannelOn();
                checkBox_CitrixICAChannel.Text = "Citrix ICA Channel trace is ON";
            }
            else
            {
                _configuration.setTraceCitrixICAChannelOff();
                checkBox_CitrixICAChannel.Text = "Citrix ICA Channel trace is OFF";
            }
            showMessageBoxRestartODC();
            }
        }

        /// <summary>
        /// Runs before every handler writes. The key tested is the Softphone one on VDI and the
        /// OpenScape one otherwise; when MainForm.IsCurrentUser reports false, the machine key is
        /// copied to the current user and the full current configuration is written over it.
        /// </summary>
        public void CorrectRegistryKeys()
        {
            string useWhichRegistryPath = @"SOFTWARE\Siemens\OpenScape\Trace";
            if (MainForm.TypeVDI == true)
                useWhichRegistryPath = @"SOFTWARE\Siemens\Softphone\Trace";

            bool bCurrentUser = MainForm.IsCurrentUser(useWhichRegistryPath, @"SOFTWARE\Siemens\OpenScape\Trace");

            if (false == bCurrentUser)
            { 
                RegistryUtils.CopyLocalMachineToCurrentUser(useWhichRegistryPath);
                setConfigurationCurrentUserSettings();
            }
        }

        private void checkBox_SCITrace_CheckedChanged(object sender, EventArgs e)
        {

            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_SCITrace.Checked)
            {
                // Switches the SCI trace on and points its file at the application's trace folder;
                // trace_on_off follows only when file writing is also on.
                _configuration.setTraceOnSci();
                SetFilePaths setSciTraceFilePath = new SetFilePaths(config.Common);
                String sci_traceFile = setSciTraceFilePath.getTracePath(_application);
                String sci_filepath = sci_traceFile;
                // This adds the same trailing separator as for the MSI trace file.
                if (!sci_filepath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) sci_filepath += System.IO.Path.DirectorySeparatorChar;
                _configuration.setSciTraceFile(sci_filepath);
                if (checkBox_WriteToFile.Checked)
                {
                    trace_on_off.Checked = true;
                }
            }
            else
            {
                _configuration.setTraceOffSci();
                _configuration.setSciTraceFile("");
                trace_on_off.Checked = false;
            }
            showMessageBoxRestartODC();
            }
        }

        private void checkBox_EvroVikTrace_CheckedChanged(object sender, EventArgs e)
        {
            if (lockChanges)
            {
            CorrectRegistryKeys();
            if (checkBox_EvroVikTrace.Checked)
            {
                _configuration.setTraceOnEvroVik();
                SetFilePaths setOlaTraceFilePath = new SetFilePaths(config.Common);
                String ola_traceFile = setOlaTraceFilePath.getTracePath(_application);
                String ola_filepath = ola_traceFile;
                // Same trailing separator rule as the MSI and SCI file settings.
                if (!ola_filepath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) ola_filepath += System.IO.Path.DirectorySeparatorChar;
                _configuration.setEvroVikTraceFile(ola_filepath);
                if (checkBox_WriteToFile.Checked)
                {
                    trace_on_off.Checked = true;
                }
            }
            else
            {
                // Switching off also clears the stored EvroVik trace file and the trace_on_off
                // box.
                _configuration.setTraceOffEvroVik();
                _configuration.setEvroVikTraceFile("");
                trace_on_off.Checked = false;
            }
            showMessageBoxRestartODC();
            }
        }
        #endregion protected
    }
}
