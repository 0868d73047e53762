/*
 * Option page for the automatic dialing time of a Param.Common object: the constructor shows the
 * stored value in a text box, and ApplyChanges parses the text back into the same object before
 * calling the base implementation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Stimulus.Param;

namespace Siemens.OptiClient.Stimulus
{
	public class CommonOptionControl : OptionControl
	{
		#region Construction
		public CommonOptionControl(Param.Common param)
		{
			InitializeComponent();

			m_param = param;
			textBoxAutoDialingTime.Text = m_param.AutoDialingTime.ToString();
		}
		#endregion
		#region Methods
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		void InitializeComponent()
		{
			this.frameAutoDialing = new Siemens.OptiClient.Forms.Frame();
			this.textBoxAutoDialingTime = new Siemens.OptiClient.Forms.Textbox();
			this.labelAutoDialingTime = new Siemens.OptiClient.Forms.Label();
			this.frameAutoDialing.SuspendLayout();
			this.SuspendLayout();
			// 
			// frameAutoDialing
			// 
			this.frameAutoDialing.Controls.Add(this.labelAutoDialingTime);
			this.frameAutoDialing.Controls.Add(this.textBoxAutoDialingTime);
			this.frameAutoDialing.Location = new System.Drawing.Point(8, 8);
			this.frameAutoDialing.Name = "frameDisconnected";
			this.frameAutoDialing.Size = new System.Drawing.Size(352, 48);
			this.frameAutoDialing.TabIndex = 1;
			this.frameAutoDialing.TabStop = false;
			this.frameAutoDialing.Text = "Automatische Wahl";
			// 
			// textBoxAutoDialingTime
			// 
			this.textBoxAutoDialingTime.Location = new System.Drawing.Point(108, 16);
			this.textBoxAutoDialingTime.Name = "textBoxAutoDialingTime";
			this.textBoxAutoDialingTime.Size = new System.Drawing.Size(72, 20);
			this.textBoxAutoDialingTime.TabIndex = 0;
			this.textBoxAutoDialingTime.Text = "";
			// 
			// labelAutoDialingTime
			// 
			this.labelAutoDialingTime.Location = new System.Drawing.Point(8, 16);
			this.labelAutoDialingTime.Name = "labelAutoDialingTime";
			this.labelAutoDialingTime.Size = new System.Drawing.Size(100, 23);
			this.labelAutoDialingTime.TabIndex = 1;
			this.labelAutoDialingTime.Text = "Zeitspanne (ms):";
			// 
			// CommonOptionControl
			// 
			this.Controls.Add(this.frameAutoDialing);
			this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.None;
			this.HelpContextId = 35110;
			this.Name = "CommonOptionControl";
			this.Text = "Allgemein";
			this.frameAutoDialing.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public override void ApplyChanges()
		{
			// The parsed value goes through the AutoDialingTime setter, which ignores negative
			// numbers, so a negative entry keeps the previous time.
			m_param.AutoDialingTime = Siemens.Runtime.Convert.ToInt(textBoxAutoDialingTime.Text, 0);
			base.ApplyChanges();
		}
		#endregion
		#region Member variables
		private Param.Common			m_param;
		private Frame frameAutoDialing;
		private Textbox textBoxAutoDialingTime;
		private Siemens.OptiClient.Forms.Label labelAutoDialingTime;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
