/*
 * Option page for the caller-id and call-duration display flags of a Display object. The
 * constructor copies the connected-state and ringing-state flags into checkboxes, and ApplyChanges
 * writes the checkbox states back into the same nested objects before calling the base
 * implementation.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Stimulus.Param;

namespace Siemens.OptiClient.Stimulus
{
	public class DisplayOptionControl : OptionControl
	{
		#region Construction
		public DisplayOptionControl(Display param)
		{
			InitializeComponent();

			// The Display reference is kept, so ApplyChanges changes the settings object held by
			// StimulusParameters rather than a separate one.
			m_param = param;
			checkboxConnectedDuration.Checked		= m_param.Connected.Duration;
			checkboxConnectedId.Checked					= m_param.Connected.Id;
			checkboxRingingId.Checked						= m_param.Ringing.Id;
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
			this.frameDisconnected = new Siemens.OptiClient.Forms.Frame();
			this.checkboxDisconnectedForwarding = new Siemens.OptiClient.Forms.Checkbox();
			this.checkboxDisconnectedRingtone = new Siemens.OptiClient.Forms.Checkbox();
			this.frameRinging = new Siemens.OptiClient.Forms.Frame();
			this.checkboxRingingId = new Siemens.OptiClient.Forms.Checkbox();
			this.frameConnected = new Siemens.OptiClient.Forms.Frame();
			this.checkboxConnectedDuration = new Siemens.OptiClient.Forms.Checkbox();
			this.checkboxConnectedId = new Siemens.OptiClient.Forms.Checkbox();
			this.frameDisconnected.SuspendLayout();
			this.frameRinging.SuspendLayout();
			this.frameConnected.SuspendLayout();
			this.SuspendLayout();
			// 
			// frameDisconnected
			// 
			this.frameDisconnected.Controls.Add(this.checkboxDisconnectedForwarding);
			this.frameDisconnected.Controls.Add(this.checkboxDisconnectedRingtone);
			this.frameDisconnected.Location = new System.Drawing.Point(8, 168);
			this.frameDisconnected.Name = "frameDisconnected";
			this.frameDisconnected.Size = new System.Drawing.Size(352, 64);
			this.frameDisconnected.TabIndex = 1;
			this.frameDisconnected.TabStop = false;
			this.frameDisconnected.Text = "Ruhezustand";
			this.frameDisconnected.Visible = false;
			// 
			// checkboxDisconnectedForwarding
			// 
			this.checkboxDisconnectedForwarding.Location = new System.Drawing.Point(16, 16);
			this.checkboxDisconnectedForwarding.Name = "checkboxDisconnectedForwarding";
			this.checkboxDisconnectedForwarding.Size = new System.Drawing.Size(320, 20);
			this.checkboxDisconnectedForwarding.TabIndex = 2;
			this.checkboxDisconnectedForwarding.Text = "Aktivierte Anrufumleitung";
			// 
			// checkboxDisconnectedRingtone
			// 
			this.checkboxDisconnectedRingtone.Location = new System.Drawing.Point(16, 40);
			this.checkboxDisconnectedRingtone.Name = "checkboxDisconnectedRingtone";
			this.checkboxDisconnectedRingtone.Size = new System.Drawing.Size(320, 20);
			this.checkboxDisconnectedRingtone.TabIndex = 1;
			this.checkboxDisconnectedRingtone.Text = "Ausgeschalteter Klingelton";
			// 
			// frameRinging
			// 
			this.frameRinging.Controls.Add(this.checkboxRingingId);
			this.frameRinging.Location = new System.Drawing.Point(8, 88);
			this.frameRinging.Name = "frameRinging";
			this.frameRinging.Size = new System.Drawing.Size(352, 64);
			this.frameRinging.TabIndex = 2;
			this.frameRinging.TabStop = false;
			this.frameRinging.Text = "Klingelzustand";
			// 
			// checkboxRingingId
			// 
			this.checkboxRingingId.Location = new System.Drawing.Point(16, 16);
			this.checkboxRingingId.Name = "checkboxRingingId";
			this.checkboxRingingId.Size = new System.Drawing.Size(320, 20);
			this.checkboxRingingId.TabIndex = 1;
			this.checkboxRingingId.Text = "Anrufer-Id.";
			// 
			// frameConnected
			// 
			this.frameConnected.Controls.Add(this.checkboxConnectedDuration);
			this.frameConnected.Controls.Add(this.checkboxConnectedId);
			this.frameConnected.Location = new System.Drawing.Point(8, 8);
			this.frameConnected.Name = "frameConnected";
			this.frameConnected.Size = new System.Drawing.Size(352, 64);
			this.frameConnected.TabIndex = 3;
			this.frameConnected.TabStop = false;
			this.frameConnected.Text = "Gesprächszustand";
			// 
			// checkboxConnectedDuration
			// 
			this.checkboxConnectedDuration.Location = new System.Drawing.Point(16, 40);
			this.checkboxConnectedDuration.Name = "checkboxConnectedDuration";
			this.checkboxConnectedDuration.Size = new System.Drawing.Size(320, 20);
			this.checkboxConnectedDuration.TabIndex = 2;
			this.checkboxConnectedDuration.Text = "Gesprächsdauer";
			// 
			// checkboxConnectedId
			// 
			this.checkboxConnectedId.Location = new System.Drawing.Point(16, 16);
			this.checkboxConnectedId.Name = "checkboxConnectedId";
			this.checkboxConnectedId.Size = new System.Drawing.Size(320, 20);
			this.checkboxConnectedId.TabIndex = 1;
			this.checkboxConnectedId.Text = "Anrufer-Id.";
			// 
			// DisplayOptionControl
			// 
			this.Controls.Add(this.frameConnected);
			this.Controls.Add(this.frameRinging);
			this.Controls.Add(this.frameDisconnected);
			this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.Disconnected;
			this.HelpContextId = 35120;
			this.Name = "DisplayOptionControl";
			this.Text = "Anzeige";
			this.frameDisconnected.ResumeLayout(false);
			this.frameRinging.ResumeLayout(false);
			this.frameConnected.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public override void ApplyChanges()
		{
			// Writes exactly the three flags the constructor loaded, so reopening the page shows
			// what was applied.
			m_param.Connected.Duration	= checkboxConnectedDuration.Checked;
			m_param.Connected.Id				= checkboxConnectedId.Checked;
			m_param.Ringing.Id					= checkboxRingingId.Checked;
			base.ApplyChanges();
		}
		#endregion
		#region Member variables
		private Display			m_param;
		private System.ComponentModel.Container components = null;
		#endregion
		private Frame frameDisconnected;
		private Checkbox checkboxDisconnectedForwarding;
		private Checkbox checkboxDisconnectedRingtone;
		private Frame frameRinging;
		private Checkbox checkboxRingingId;
		private Frame frameConnected;
		private Checkbox checkboxConnectedDuration;
		private Checkbox checkboxConnectedId;
	}
}
