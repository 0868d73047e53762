/*
 * Lets the user choose the camera used for video and writes the choice back to a video parameter
 * object. The constructor fills a combo box with a "no video" entry at index 0, then each found
 * device, and selects the stored camera. ApplyChanges copies the selection back into the parameter
 * object, then calls the base implementation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.PhoneProviderUtils.Options {
    /// <summary>
    /// Provides controls for display and editing of client-side video options.
    /// </summary>
    public class VideoOptionControl : OptionControl {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label labelDevice;
        private Combobox comboboxDevice;

        /// <summary>
        /// Parameter object supplied by the caller; ApplyChanges writes the chosen camera into it.
        /// </summary>
        private Param.Video m_paramVideo = null;
        private bool bRuntime;

        public VideoOptionControl(Param.Video paramVideo, bool bRuntime, int iHelpContextId) {
            InitializeComponent();

            HelpContextId = iHelpContextId;
            m_paramVideo = paramVideo;
            this.bRuntime = bRuntime;

            //@Lng
            comboboxDevice.Items.Add(Lng.GetString(Name, "comboDevice.Items.None.Text", "keine Videofunktionalität"));
            // Index 0 is the "no video" entry; it stays selected when the stored camera is empty.
            comboboxDevice.SelectedIndex = 0;
            foreach (string s in Video.GetDevices())
                comboboxDevice.Items.Add(s);

            if (m_paramVideo.Camera != "") {
                if (comboboxDevice.Items.Contains(m_paramVideo.Camera))
                    comboboxDevice.Text = m_paramVideo.Camera;
                else {
                    // The stored camera was not among the found devices, so it is added in
                    // parentheses and selected, keeping the stored value visible.
                    comboboxDevice.Items.Add("(" + m_paramVideo.Camera + ")");
                    comboboxDevice.SelectedIndex = comboboxDevice.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.labelDevice = new Label();
			this.comboboxDevice = new Combobox();
			this.SuspendLayout();
			// 
			// labelDevice
			// 
			this.labelDevice.Location = new System.Drawing.Point(16, 16);
			this.labelDevice.Name = "labelDevice";
			this.labelDevice.Size = new System.Drawing.Size(120, 23);
			this.labelDevice.TabIndex = 4;
			//@Lng
			this.labelDevice.Text = "Kamera:";
			// 
			// comboboxDevice
			// 
			this.comboboxDevice.Location = new System.Drawing.Point(144, 16);
			this.comboboxDevice.Name = "comboboxDevice";
			this.comboboxDevice.Size = new System.Drawing.Size(208, 21);
			this.comboboxDevice.TabIndex = 3;
			// 
			// VideoOptionControl
			// 
			this.Controls.Add(this.comboboxDevice);
			this.Controls.Add(this.labelDevice);
			this.Name = "VideoOptionControl";
			//@Lng
			this.Text = "Video";
			this.ResumeLayout(false);
		}
		#endregion

		public override void ApplyChanges() {
			// Index 0 clears Camera. A text starting with "(" and ending with ")" is the
			// placeholder for a missing stored camera, so Camera keeps its old value instead of
			// being saved with the parentheses.
			if (comboboxDevice.SelectedIndex > 0) {
				string devName = comboboxDevice.Text;
				if (!devName.StartsWith("(") || !devName.EndsWith(")")) {
					m_paramVideo.Camera = comboboxDevice.Text;
				}
			} else
				m_paramVideo.Camera = "";
			base.ApplyChanges();
        }
    }
}
