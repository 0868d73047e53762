/*
 * Holds the ringer Param's Enabled flag in a checkbox and its DefaultFileName in a textbox, which
 * the constructor fills once. The "..." button opens a file dialog that starts at the textbox's
 * file and writes the chosen file back only when the user confirms with OK. Nothing reaches the
 * Param until ApplyChanges copies both fields back and then calls the base.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.PhoneProviderUtils.Options {
    /// <summary>
    /// Ringer options: whether the ringer sounds and the sound file it plays.
    /// </summary>
    public class RingerOptionControl : OptionControl {

        private Checkbox checkboxEnabled;
        private Label labelFile;
        private Textbox textboxFile;
        private Button buttonFile;

        private Param.Ringer m_paramRinger = null;

        public RingerOptionControl(Param.Ringer paramRinger, int iHelpContextId) {
            // Must run first, because the next lines set the checkbox and textbox that it creates.
            InitializeComponent();

            HelpContextId = iHelpContextId;
            m_paramRinger = paramRinger;
            checkboxEnabled.Checked = m_paramRinger.Enabled;
            textboxFile.Text = m_paramRinger.DefaultFileName;
        }

        private void InitializeComponent() {
            this.checkboxEnabled = new Checkbox();
            this.labelFile = new Label();
            this.textboxFile = new Textbox();
            this.buttonFile = new Button();
            this.SuspendLayout();
            // 
            // checkboxEnabled
            // 
            this.checkboxEnabled.Location = new System.Drawing.Point(16, 16);
            this.checkboxEnabled.Name = "checkboxEnabled";
            this.checkboxEnabled.Size = new System.Drawing.Size(336, 20);
            this.checkboxEnabled.TabIndex = 0;
            this.checkboxEnabled.Text = "Rufton abspielen";
            // 
            // labelFile
            // 
            this.labelFile.Location = new System.Drawing.Point(16, 48);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(120, 20);
            this.labelFile.TabIndex = 1;
            this.labelFile.Text = "Datei:";
            // 
            // textboxFile
            // 
            this.textboxFile.Location = new System.Drawing.Point(144, 48);
            this.textboxFile.Name = "textboxFile";
            this.textboxFile.Size = new System.Drawing.Size(176, 20);
            this.textboxFile.TabIndex = 2;
            // 
            // buttonFile
            // 
            this.buttonFile.Location = new System.Drawing.Point(328, 46);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Size = new System.Drawing.Size(24, 24);
            this.buttonFile.TabIndex = 3;
            this.buttonFile.Text = "...";
            this.buttonFile.Click += new EventHandler(this.buttonFile_Click);
            // 
            // RingerOptionControl
            // 
            this.Controls.Add(this.checkboxEnabled);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.textboxFile);
            this.Controls.Add(this.buttonFile);
            this.Name = "RingerOptionControl";
            this.Text = "Rufton";
            this.ResumeLayout(false);
        }

        private void buttonFile_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                // The filter comes from the language strings under this control's Name, with the
                // wave-file filter as the fallback.
                dialog.Filter = Lng.GetString(Name, "dialogFile.Filter", "Sounddateien (*.wav)|*.wav");
                dialog.FileName = textboxFile.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textboxFile.Text = dialog.FileName;
            }
        }

        public override void ApplyChanges() {
            m_paramRinger.Enabled = checkboxEnabled.Checked;
            m_paramRinger.DefaultFileName = textboxFile.Text;
            base.ApplyChanges();
        }
    }
}
