/*
 * A dialog whose client area, inside a two-pixel padding, is filled by a single Controllist of
 * calls. The dialog hides itself whenever it loses activation, so it acts like a popup that closes
 * when the user clicks elsewhere.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Device.Actions
{
	/// <summary>
	/// Summary description for CallsForm.
	/// </summary>
	internal class CallsForm : Dialog {
		private Controllist controlListCalls;
	
		/// <summary>
		/// Designer container, disposed only when Dispose is called with disposing true; it stays
		/// null unless designer code assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CallsForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.controlListCalls = new Controllist();
			this.SuspendLayout();
			// 
			// controlListCalls
			// 
			this.controlListCalls.AutoScroll = true;
			this.controlListCalls.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.controlListCalls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlListCalls.Location = new System.Drawing.Point(2, 2);
			this.controlListCalls.Name = "controlListCalls";
			this.controlListCalls.SelectedIndex = -1;
			this.controlListCalls.Size = new System.Drawing.Size(196, 96);
			this.controlListCalls.TabIndex = 0;
			this.controlListCalls.Load += new System.EventHandler(this.controlListCalls_Load);
			// 
			// CallsForm
			// 
			this.Controls.Add(this.controlListCalls);
			this.DockPadding.All = 2;
			this.HelpContextId = 44312;
			this.Name = "CallsForm";
			this.Size = new System.Drawing.Size(200, 100);
			this.Deactivate += new System.EventHandler(this.CallsForm_Deactivate);
			this.ResumeLayout(false);

		}
		#endregion

		private void controlListCalls_Load(object sender, System.EventArgs e) {
		}

		private void CallsForm_Deactivate(object sender, System.EventArgs e) {
			// Hide, unlike Close, does not dispose the form, so the same instance and its list can
			// be shown again later.
			Hide();
		}
	}
}
