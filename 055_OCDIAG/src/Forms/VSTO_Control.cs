using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;
using static OCDIAG.Data.Defaults;
using OCDIAG.Utils;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Forms
{
    /// <summary>
    /// The VSTO_Control lets the user to configure the VS Tools for Office trace settings. There are two entries available:
    /// 1) VSTO_SUPPRESSDISPLAYALERTS
    /// 2) VSTO_LOGALERTS
    /// <para></para>
    /// The environment variables (user wide) will be set based on the settings made here .
    /// <p/>
    /// Original Settings:/>
    /// <p/>
    /// VSTO_SUPPRESSDISPLAYALERTS 1
    /// <p/>
    /// VSTO_LOGALERTS 0
    /// </summary>

    public class VSTO_Control : UserControl, ITraceConfigUI
    {
        /// <summary>
        /// Each instance reads and writes the user-wide environment variables through its own
        /// EnviromentUtils instance.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();
        private APLICATION _application;
        private GroupBox groupBox_VSTO;
        private CheckBox checkBox_VSTO_SUPPRESSDISPLAYALERTS;
        private CheckBox checkBox_VSTO_LOGALERTS;
        private EnviromentUtils enviromentHandler = null;
        /// <summary>
        /// locking the checkboxes before the values are set initially
        /// </summary>
        private Boolean lockChanges = true;
        private IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public VSTO_Control()
        {
            enviromentHandler = new EnviromentUtils();
            // The control is registered before InitializeComponent creates the checkboxes.
            // refreshContent must not run until the constructor has returned, or it dereferences
            // null checkboxes; that exception would be caught and logged.
            TraceConfigurationInformer.getInstance().add(this);
            InitializeComponent();            
        }

        /// <summary>
        /// Returns the application the Control is attached to.
        /// </summary>
        public APLICATION Application
        {
            get
            {
                return _application;
            }
            set
            {
                _application = value;
            }
        }

        /// <summary>
        /// Triggered remotely by the TraceConfigurationExplorer-class to refresh the 
        /// checkbox-configuration values.
        /// </summary>
        public void refreshContent()
        {
            try
            {
                lockChanges = true;
                setCheckBoxViaEnvironment(checkBox_VSTO_SUPPRESSDISPLAYALERTS, "VSTO_SUPPRESSDISPLAYALERTS");
                setCheckBoxViaEnvironment(checkBox_VSTO_LOGALERTS, "VSTO_LOGALERTS");
            }
            catch (Exception e)
            {
                log.Error("unexpected error during refreshContent for VSTO", e);
            }
            finally
            {
                // The lock is released even if reading the environment throws, so user clicks are
                // taken again afterwards.
                lockChanges = false;
            }
        }

        /// <summary>
        /// Internal method to set the checkbox within the control to the value that is set within the environment.
        /// </summary>
        /// <param name="checkBox">The checkbox to set if necessary</param>
        /// <param name="key">the key (environment variable) to read the value from</param>
        private void setCheckBoxViaEnvironment(CheckBox checkBox, string key)
        {
            // A null result means the variable is not set. In that case the checkbox keeps its
            // current Checked state.
            string envValue = enviromentHandler.getEnvironment(key);

            if (null != envValue)
            {
                // The checkbox can be changed only when the variable exists.
                checkBox.Enabled = true;
                // Only the exact string "1" checks the box. Any other value, such as "0", "true"
                // or "", unchecks it.
                if (envValue.Equals("1"))
                {
                    checkBox.Checked = true;
                }
                else
                {
                    checkBox.Checked = false;
                }
            }
            else
            {
                checkBox.Enabled = false;
            }
        }

        /// <summary>
        /// Method checks wether VSTO trace is on due to user environment settings.
        /// </summary>
        /// <returns>true...trace settings detected, false...no trace settings detected or exception</returns>

        public bool isTraceOn()
        {
            // Trace counts as on only for the pair SUPPRESSDISPLAYALERTS = "0" and LOGALERTS =
            // "1". Any other value gives false, and so does any exception while reading, including
            // one from calling Equals on a missing value.
            bool res = false;
            try
            {
                string suppressDisplAlerts = enviromentHandler.getEnvironment("VSTO_SUPPRESSDISPLAYALERTS");
                if (suppressDisplAlerts.Equals("0"))
                {
                    string logAlerts = enviromentHandler.getEnvironment("VSTO_LOGALERTS");
                    if (logAlerts.Equals("1"))
                    {
                        res = true;
                    }
                }
            }
            catch (Exception)
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Method switches all trace setting entries based on the on flag.
        /// </summary>
        /// <param name="on">true...trace level is set to the highest possible verbosity, <para></para>false...original values are set</param>
        public void traceOnOff(bool on)
        {
            if (on)
            {
                traceOn();
            }
            else
            {
                traceOff();
            }
        }

        private void traceOn()
        {
            // Both variables are written first. refreshContent then re-reads them so the
            // checkboxes match the environment.
            enviromentHandler.setEnvironment("VSTO_SUPPRESSDISPLAYALERTS", "0");
            enviromentHandler.setEnvironment("VSTO_LOGALERTS", "1");
            refreshContent();
        }

        private void traceOff()
        {
            // These are the original values listed in the class summary: suppress 1, log 0.
            enviromentHandler.setEnvironment("VSTO_SUPPRESSDISPLAYALERTS", "1");
            enviromentHandler.setEnvironment("VSTO_LOGALERTS", "0");
            refreshContent();
        }

        /// <summary>
        /// The method imports the default trace settings - variables within the environment will be set
        /// </summary>
        public void setDefaultTraceSettings()
        {
            // The defaults are exactly the values traceOff writes.
            traceOff();
        }

        /// <summary>
        /// Method is not used at the moment
        /// </summary>
        public void adjustTraceSettings()
        {
            //not used at the time
        }

        /// <summary>
        /// Method is not used at the moment
        /// </summary>
        public void traceRootChanged()
        {
            //not used at the time
        }

        /// <summary>
        /// A method that triggers the change events (value of configuration changed) of the select_box and advanced checkbox only if not locked!
        /// </summary>
        /// <param name="sender">checkbox for suppress alerts</param>
        /// <param name="e">ignored</param>
        private void checkBox_VSTO_SUPPRESSDISPLAYALERTS_CheckedChanged(object sender, EventArgs e)
        {
            toggleEnviromentVariable("VSTO_SUPPRESSDISPLAYALERTS", checkBox_VSTO_SUPPRESSDISPLAYALERTS);

        }

        /// <summary>
        /// A method that triggers the change events (value of configuration changed) of the select_box and advanced checkbox only if not locked!
        /// </summary>
        /// <param name="sender">checkbox for log alerts</param>
        /// <param name="e">ignored</param>
        private void checkBox_VSTO_LOGALERTS_CheckedChanged(object sender, EventArgs e)
        {
            toggleEnviromentVariable("VSTO_LOGALERTS", checkBox_VSTO_LOGALERTS);
        }

        private void toggleEnviromentVariable(string environmentVarialbe, CheckBox checkBox)
        {
            // While locked, checkbox changes never touch the environment.
            if (lockChanges)
            {
                //nothing happens - because locked
            }
            else
            {
                // The caller's cursor is saved so it can be put back after the write.
                Cursor ok = this.Cursor;
                this.Cursor = Cursors.WaitCursor;

                if (checkBox.Checked)
                {
                    enviromentHandler.setEnvironment(environmentVarialbe, "1");
                }
                else
                {
                    enviromentHandler.setEnvironment(environmentVarialbe, "0");
                }

                this.Cursor = ok;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox_VSTO = new GroupBox();
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS = new CheckBox();
            this.checkBox_VSTO_LOGALERTS = new CheckBox();
            this.groupBox_VSTO.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_VSTO
            // 
            this.groupBox_VSTO.Controls.Add(this.checkBox_VSTO_SUPPRESSDISPLAYALERTS);
            this.groupBox_VSTO.Controls.Add(this.checkBox_VSTO_LOGALERTS);
            this.groupBox_VSTO.Location = new Point(3, 3);
            this.groupBox_VSTO.Name = "groupBox_VSTO";
            this.groupBox_VSTO.Size = new Size(561, 172);
            this.groupBox_VSTO.TabIndex = 3;
            this.groupBox_VSTO.TabStop = false;
            this.groupBox_VSTO.Text = "Visual Studio Tools for Office";
            // 
            // checkBox_VSTO_SUPPRESSDISPLAYALERTS
            // 
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.AutoSize = true;
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.Location = new Point(22, 35);
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.Name = "checkBox_VSTO_SUPPRESSDISPLAYALERTS";
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.Size = new Size(136, 17);
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.TabIndex = 0;
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.Text = "Suppress Display Alerts";
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.UseVisualStyleBackColor = true;
            this.checkBox_VSTO_SUPPRESSDISPLAYALERTS.CheckedChanged += new EventHandler(this.checkBox_VSTO_SUPPRESSDISPLAYALERTS_CheckedChanged);
            // 
            // checkBox_VSTO_LOGALERTS
            // 
            this.checkBox_VSTO_LOGALERTS.AutoSize = true;
            this.checkBox_VSTO_LOGALERTS.Location = new Point(22, 69);
            this.checkBox_VSTO_LOGALERTS.Name = "checkBox_VSTO_LOGALERTS";
            this.checkBox_VSTO_LOGALERTS.Size = new Size(73, 17);
            this.checkBox_VSTO_LOGALERTS.TabIndex = 1;
            this.checkBox_VSTO_LOGALERTS.Text = "Log Alerts";
            this.checkBox_VSTO_LOGALERTS.UseVisualStyleBackColor = true;
            this.checkBox_VSTO_LOGALERTS.CheckedChanged += new EventHandler(this.checkBox_VSTO_LOGALERTS_CheckedChanged);
            // 
            // VSTO_Control
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_VSTO);
            this.Name = "VSTO_Control";
            this.Size = new Size(569, 187);
            this.groupBox_VSTO.ResumeLayout(false);
            this.groupBox_VSTO.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
