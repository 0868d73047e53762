/*
 * A settings page that shows the access codes held in an AccessCodes object and writes edits back
 * to it: the callback codes, the pickup mode and code, and the hunt group codes. The constructor
 * builds the controls and copies the current values into them. It fills the server combo box with
 * one localized ModeConversion entry per Pickup.Modes value and selects the one matching the
 * stored mode. HideControls shows, hides and moves the three frames to suit CurrentSwitch and the
 * running edition. Edits stay in the controls until ApplyChanges copies them into the same
 * AccessCodes instance and then calls the base implementation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.Windows.Forms;
using Siemens.Runtime;

using Label = Siemens.OptiClient.Forms.Label;
using Textbox = Siemens.OptiClient.Forms.Textbox;
using Frame = Siemens.OptiClient.Forms.Frame;
using Combobox = Siemens.OptiClient.Forms.Combobox;

namespace Siemens.OptiClient.SIPFunctional.Options
{
	public class AccessCodesOptionControl : OptionControl
	{
		/// <summary>
		/// The same AccessCodes instance is read by the constructor and written by ApplyChanges, so
		/// the caller's object sees edits only after ApplyChanges runs.
		/// </summary>
		private AccessCodes m_param;
		private bool m_bRuntime;
		private Label labelCallbackClear;
		private Textbox textboxCallbackClear;
		private Textbox textboxCallbackSetForNoAnswer;
		private Label labelCallbackSetForBusy;
		private Textbox textboxCallbackSetForBusy;
		private Label labelCallbackSetForNoAnswer;
		private Frame frameCallback;
		private Label labelHuntgroupBusyId;
		private Textbox textboxHuntgroupBusyId;
		private Label labelHuntgroupStopId;
		private Textbox textboxHuntgroupStopId;
		private Frame frameHuntgroup;
		private Label labelPickupPickupId;
		private Label labelPickupServer;
		private Frame framePickup;
		private Combobox comboboxPickupServer;
		private Textbox textboxPickupPickupId;
        private Label labelHuntgroupLogoffId;
        private Textbox textboxHuntgroupLogoffId;
        private Label labelHuntgroupLoginId;
        private Textbox textboxHuntgroupLoginId;
		private System.ComponentModel.IContainer components = null;

		public AccessCodesOptionControl(AccessCodes param, bool bRuntime)
		{
			// This must run before the assignments below, because every control field is null
			// until InitializeComponent creates it.
			InitializeComponent();

			m_param = param;
			m_bRuntime = bRuntime;
			
			textboxCallbackClear.Text = m_param.Callback.Clearid;
			textboxCallbackSetForBusy.Text = m_param.Callback.SetForBusyid;
			textboxCallbackSetForNoAnswer.Text = m_param.Callback.SetForNoAnswerid;
			// Adds one entry per enum value in the order Enum.GetValues returns them. If no value
			// matches the stored mode, no item is selected, and ApplyChanges then leaves the mode
			// unchanged.
			foreach (Pickup.Modes mode in Enum.GetValues(typeof(Pickup.Modes)))
			{
				ModeConversion modeconv = new ModeConversion(
					Lng.GetString("Pickup.Modes", mode.ToString(), mode.ToString()), mode);
				comboboxPickupServer.Items.Add (modeconv);
				if (m_param.Pickup.Mode == mode)
				{
					// The matching entry was just added, so it is the last item. For example, if
					// the third value matches, Count is 3 and index 2 is selected.
					comboboxPickupServer.SelectedIndex = comboboxPickupServer.Items.Count-1;
				}
			}
			textboxPickupPickupId.Text = m_param.Pickup.Pickupid;
			textboxHuntgroupStopId.Text = m_param.Huntgroup.StopId;
			textboxHuntgroupBusyId.Text = m_param.Huntgroup.BusyId;
            textboxHuntgroupLoginId.Text = m_param.Huntgroup.LoginId;
            textboxHuntgroupLogoffId.Text = m_param.Huntgroup.LogoffId;
            
        }

		/// <summary>
		/// Lays out the page for the current switch type. In the Voicemail edition the callback
		/// frame fills the top, from y 8 to y 128, so pickup starts below it at y 136. Otherwise
		/// pickup moves up to y 8 and the hunt group frame to y 104, just below pickup's height of
		/// 88.
		/// </summary>
		protected override void HideControls()
		{
			switch (CurrentSwitch)
			{
				case OptionSwitch.HIPATH:
					if (Siemens.OptiClient.Runtime.Application.CurrentEdition == EditionType.Voicemail)
					{
						frameCallback.Visible = true;
						framePickup.Location = new Point( 8, 136 );
					}
					else
					{
						frameCallback.Visible = false;
						framePickup.Location = new Point( 8, 8 );
                        frameHuntgroup.Location = new Point(8, 104);
					}
					// A height of 95 fits two rows, with the busy row at y 54 under the row at y
					// 20.
					frameHuntgroup.Size = new Size( 426, 95 );
					labelHuntgroupBusyId.Location = new Point(8,54);
					textboxHuntgroupBusyId.Location = new Point(356,63);
					frameHuntgroup.Visible = true;
					framePickup.Visible = true;
					labelAttention.Visible = false;
					labelWarning.Visible = false;

                    labelHuntgroupStopId.Visible = true;
                    textboxHuntgroupStopId.Visible = true;
                    labelHuntgroupBusyId.Visible = true;
                    textboxHuntgroupBusyId.Visible = true;
                    labelHuntgroupLoginId.Visible = false;
                    textboxHuntgroupLoginId.Visible = false;
                    labelHuntgroupLogoffId.Visible = false;
                    textboxHuntgroupLogoffId.Visible = false;

					break;
                case OptionSwitch.CCS:
                    if (Siemens.OptiClient.Runtime.Application.CurrentEdition == EditionType.Voicemail)
                    {
                        frameCallback.Visible = true;
                        framePickup.Location = new Point(8, 136);
                    }
                    else
                    {
                        frameCallback.Visible = false;
                        framePickup.Location = new Point(8, 8);
                        frameHuntgroup.Location = new Point(8, 104);
                    }
                    frameHuntgroup.Size = new Size(426, 95);
                    labelHuntgroupBusyId.Location = new Point(8, 54);
                    textboxHuntgroupBusyId.Location = new Point(356, 63);
                    frameHuntgroup.Visible = true;
                    framePickup.Visible = true;
                    labelAttention.Visible = false;
                    labelWarning.Visible = false;
                   
                    // The login and logoff rows sit at the same positions as the stop and busy
                    // rows, so only one pair is shown at a time.
                    labelHuntgroupStopId.Visible = false;
                    textboxHuntgroupStopId.Visible = false;
                    labelHuntgroupBusyId.Visible = false;
                    textboxHuntgroupBusyId.Visible = false;
                    labelHuntgroupLoginId.Visible = true;
                    textboxHuntgroupLoginId.Visible = true;
                    labelHuntgroupLogoffId.Visible = true;
                    textboxHuntgroupLogoffId.Visible = true;

                    break;
				case OptionSwitch.SL:
				case OptionSwitch.MXI:
					if (Siemens.OptiClient.Runtime.Application.CurrentEdition == EditionType.Voicemail)
					{
						frameCallback.Visible = true;
						framePickup.Location = new Point( 8, 136 );
					}
					else
					{
						frameCallback.Visible = false;
						framePickup.Location = new Point( 8, 8 );
						frameHuntgroup.Location = new Point( 8, 104 );
					}
					// A height of 58 fits a single row, so the busy row moves up to y 20, where
					// the hidden stop row normally sits.
					frameHuntgroup.Size = new Size( 426, 58 );
					labelHuntgroupBusyId.Location = new Point(8,20);
					textboxHuntgroupBusyId.Location = new Point(356,26);
					frameHuntgroup.Visible = true;
					framePickup.Visible = true;
					labelAttention.Visible = false;
					labelWarning.Visible = false;

                    labelHuntgroupStopId.Visible = false;
                    textboxHuntgroupStopId.Visible = false;
                    labelHuntgroupBusyId.Visible = true;
                    textboxHuntgroupBusyId.Visible = true;
                    labelHuntgroupLoginId.Visible = false;
                    textboxHuntgroupLoginId.Visible = false;
                    labelHuntgroupLogoffId.Visible = false;
                    textboxHuntgroupLogoffId.Visible = false;

					break;
				// Switch types not listed above get no access-code frames, only the attention and
				// warning labels.
				default:
					frameCallback.Visible = false;
					frameHuntgroup.Visible = false;
					framePickup.Visible = false;
					labelAttention.Visible = true;
					labelWarning.Visible = true;
					break;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The InitializeComponent shown here never assigns components, so this null check
				// is what keeps the call from failing.
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.framePickup = new Siemens.OptiClient.Forms.Frame();
            this.comboboxPickupServer = new Siemens.OptiClient.Forms.Combobox();
            this.labelPickupPickupId = new Siemens.OptiClient.Forms.Label();
            this.textboxPickupPickupId = new Siemens.OptiClient.Forms.Textbox();
            this.labelPickupServer = new Siemens.OptiClient.Forms.Label();
            this.frameHuntgroup = new Siemens.OptiClient.Forms.Frame();
            this.labelHuntgroupBusyId = new Siemens.OptiClient.Forms.Label();
            this.textboxHuntgroupBusyId = new Siemens.OptiClient.Forms.Textbox();
            this.labelHuntgroupStopId = new Siemens.OptiClient.Forms.Label();
            this.textboxHuntgroupStopId = new Siemens.OptiClient.Forms.Textbox();
            this.labelHuntgroupLoginId = new Siemens.OptiClient.Forms.Label();
            this.textboxHuntgroupLoginId = new Siemens.OptiClient.Forms.Textbox();
            this.labelHuntgroupLogoffId = new Siemens.OptiClient.Forms.Label();
            this.textboxHuntgroupLogoffId = new Siemens.OptiClient.Forms.Textbox();
            this.frameCallback = new Siemens.OptiClient.Forms.Frame();
            this.labelCallbackClear = new Siemens.OptiClient.Forms.Label();
            this.textboxCallbackClear = new Siemens.OptiClient.Forms.Textbox();
            this.textboxCallbackSetForNoAnswer = new Siemens.OptiClient.Forms.Textbox();
            this.labelCallbackSetForBusy = new Siemens.OptiClient.Forms.Label();
            this.textboxCallbackSetForBusy = new Siemens.OptiClient.Forms.Textbox();
            this.labelCallbackSetForNoAnswer = new Siemens.OptiClient.Forms.Label();
            this.framePickup.SuspendLayout();
            this.frameHuntgroup.SuspendLayout();
            this.frameCallback.SuspendLayout();
            this.SuspendLayout();
            // 
            // framePickup
            // 
            this.framePickup.Controls.Add(this.comboboxPickupServer);
            this.framePickup.Controls.Add(this.labelPickupPickupId);
            this.framePickup.Controls.Add(this.textboxPickupPickupId);
            this.framePickup.Controls.Add(this.labelPickupServer);
            this.framePickup.Location = new System.Drawing.Point(8, 136);
            this.framePickup.Name = "framePickup";
            this.framePickup.Size = new System.Drawing.Size(426, 88);
            this.framePickup.TabIndex = 1;
            this.framePickup.TabStop = false;
            this.framePickup.Text = "Anrufübernahme";
            // 
            // comboboxPickupServer
            // 
            this.comboboxPickupServer.Location = new System.Drawing.Point(242, 24);
            this.comboboxPickupServer.Name = "comboboxPickupServer";
            this.comboboxPickupServer.Size = new System.Drawing.Size(178, 24);
            this.comboboxPickupServer.TabIndex = 1;
            // 
            // labelPickupPickupId
            // 
            this.labelPickupPickupId.Location = new System.Drawing.Point(8, 51);
            this.labelPickupPickupId.Name = "labelPickupPickupId";
            this.labelPickupPickupId.Size = new System.Drawing.Size(342, 28);
            this.labelPickupPickupId.TabIndex = 2;
            this.labelPickupPickupId.Text = "Kennziffer:";
            // 
            // textboxPickupPickupId
            // 
            this.textboxPickupPickupId.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxPickupPickupId.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxPickupPickupId.Location = new System.Drawing.Point(356, 56);
            this.textboxPickupPickupId.Name = "textboxPickupPickupId";
            this.textboxPickupPickupId.Size = new System.Drawing.Size(64, 22);
            this.textboxPickupPickupId.TabIndex = 3;
            // 
            // labelPickupServer
            // 
            this.labelPickupServer.Location = new System.Drawing.Point(8, 19);
            this.labelPickupServer.Name = "labelPickupServer";
            this.labelPickupServer.Size = new System.Drawing.Size(228, 28);
            this.labelPickupServer.TabIndex = 0;
            this.labelPickupServer.Text = "Server-Typ:";
            // 
            // frameHuntgroup
            // 
            this.frameHuntgroup.Controls.Add(this.textboxHuntgroupStopId);
            this.frameHuntgroup.Controls.Add(this.labelHuntgroupBusyId);
            this.frameHuntgroup.Controls.Add(this.textboxHuntgroupBusyId);
            this.frameHuntgroup.Controls.Add(this.labelHuntgroupStopId);
            this.frameHuntgroup.Controls.Add(this.textboxHuntgroupLoginId);
            this.frameHuntgroup.Controls.Add(this.labelHuntgroupLoginId);
            this.frameHuntgroup.Controls.Add(this.textboxHuntgroupLogoffId);
            this.frameHuntgroup.Controls.Add(this.labelHuntgroupLogoffId);
            this.frameHuntgroup.Location = new System.Drawing.Point(8, 232);
            this.frameHuntgroup.Name = "frameHuntgroup";
            this.frameHuntgroup.Size = new System.Drawing.Size(426, 95);
            this.frameHuntgroup.TabIndex = 2;
            this.frameHuntgroup.TabStop = false;
            this.frameHuntgroup.Text = "Sammelanschluss";
            // 
            // labelHuntgroupBusyId
            // 
            this.labelHuntgroupBusyId.Location = new System.Drawing.Point(8, 54);
            this.labelHuntgroupBusyId.Name = "labelHuntgroupBusyId";
            this.labelHuntgroupBusyId.Size = new System.Drawing.Size(342, 34);
            this.labelHuntgroupBusyId.TabIndex = 2;
            this.labelHuntgroupBusyId.Text = "Kennziffer für Besetzt-Signalisierung:";
            // 
            // textboxHuntgroupBusyId
            // 
            this.textboxHuntgroupBusyId.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxHuntgroupBusyId.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxHuntgroupBusyId.Location = new System.Drawing.Point(356, 63);
            this.textboxHuntgroupBusyId.Name = "textboxHuntgroupBusyId";
            this.textboxHuntgroupBusyId.Size = new System.Drawing.Size(64, 22);
            this.textboxHuntgroupBusyId.TabIndex = 3;
            // 
            // labelHuntgroupStopId
            // 
            this.labelHuntgroupStopId.Location = new System.Drawing.Point(8, 20);
            this.labelHuntgroupStopId.Name = "labelHuntgroupStopId";
            this.labelHuntgroupStopId.Size = new System.Drawing.Size(342, 34);
            this.labelHuntgroupStopId.TabIndex = 0;
            this.labelHuntgroupStopId.Text = "Kennziffer zum Stoppen der Weiterschaltung:";
            // 
            // textboxHuntgroupStopId
            // 
            this.textboxHuntgroupStopId.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxHuntgroupStopId.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxHuntgroupStopId.Location = new System.Drawing.Point(356, 26);
            this.textboxHuntgroupStopId.Name = "textboxHuntgroupStopId";
            this.textboxHuntgroupStopId.Size = new System.Drawing.Size(64, 22);
            this.textboxHuntgroupStopId.TabIndex = 1;
            // 
            // labelHuntgroupLoginId
            // 
            this.labelHuntgroupLoginId.Location = new System.Drawing.Point(8, 20);
            this.labelHuntgroupLoginId.Name = "labelHuntgroupLoginId";
            this.labelHuntgroupLoginId.Size = new System.Drawing.Size(342, 34);
            this.labelHuntgroupLoginId.TabIndex = 4;
            this.labelHuntgroupLoginId.Text = "Code for login:";
            // 
            // textboxHuntgroupLoginId
            // 
            this.textboxHuntgroupLoginId.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxHuntgroupLoginId.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxHuntgroupLoginId.Location = new System.Drawing.Point(356, 26);
            this.textboxHuntgroupLoginId.Name = "textboxHuntgroupLoginId";
            this.textboxHuntgroupLoginId.Size = new System.Drawing.Size(64, 22);
            this.textboxHuntgroupLoginId.TabIndex = 5;
            // 
            // labelHuntgroupLogoffId
            // 
            this.labelHuntgroupLogoffId.Location = new System.Drawing.Point(8, 54);
            this.labelHuntgroupLogoffId.Name = "labelHuntgroupLogoffId";
            this.labelHuntgroupLogoffId.Size = new System.Drawing.Size(342, 34);
            this.labelHuntgroupLogoffId.TabIndex = 6;
            this.labelHuntgroupLogoffId.Text = "Code for logoff:";
            // 
            // textboxHuntgroupLogoffId
            // 
            this.textboxHuntgroupLogoffId.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxHuntgroupLogoffId.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxHuntgroupLogoffId.Location = new System.Drawing.Point(356, 63);
            this.textboxHuntgroupLogoffId.Name = "textboxHuntgroupLogoffId";
            this.textboxHuntgroupLogoffId.Size = new System.Drawing.Size(64, 22);
            this.textboxHuntgroupLogoffId.TabIndex = 7;
            // 
            // frameCallback
            // 
            this.frameCallback.Controls.Add(this.labelCallbackClear);
            this.frameCallback.Controls.Add(this.textboxCallbackClear);
            this.frameCallback.Controls.Add(this.textboxCallbackSetForNoAnswer);
            this.frameCallback.Controls.Add(this.labelCallbackSetForBusy);
            this.frameCallback.Controls.Add(this.textboxCallbackSetForBusy);
            this.frameCallback.Controls.Add(this.labelCallbackSetForNoAnswer);
            this.frameCallback.Location = new System.Drawing.Point(8, 8);
            this.frameCallback.Name = "frameCallback";
            this.frameCallback.Size = new System.Drawing.Size(426, 120);
            this.frameCallback.TabIndex = 0;
            this.frameCallback.TabStop = false;
            this.frameCallback.Text = "Rückruf";
            // 
            // labelCallbackClear
            // 
            this.labelCallbackClear.Location = new System.Drawing.Point(8, 83);
            this.labelCallbackClear.Name = "labelCallbackClear";
            this.labelCallbackClear.Size = new System.Drawing.Size(342, 28);
            this.labelCallbackClear.TabIndex = 4;
            this.labelCallbackClear.Text = "Kennziffer zur Löschung aller Aufträge:";
            // 
            // textboxCallbackClear
            // 
            this.textboxCallbackClear.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxCallbackClear.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxCallbackClear.Location = new System.Drawing.Point(356, 88);
            this.textboxCallbackClear.Name = "textboxCallbackClear";
            this.textboxCallbackClear.Size = new System.Drawing.Size(64, 22);
            this.textboxCallbackClear.TabIndex = 5;
            // 
            // textboxCallbackSetForNoAnswer
            // 
            this.textboxCallbackSetForNoAnswer.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxCallbackSetForNoAnswer.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxCallbackSetForNoAnswer.Location = new System.Drawing.Point(356, 24);
            this.textboxCallbackSetForNoAnswer.Name = "textboxCallbackSetForNoAnswer";
            this.textboxCallbackSetForNoAnswer.Size = new System.Drawing.Size(64, 22);
            this.textboxCallbackSetForNoAnswer.TabIndex = 1;
            // 
            // labelCallbackSetForBusy
            // 
            this.labelCallbackSetForBusy.Location = new System.Drawing.Point(8, 51);
            this.labelCallbackSetForBusy.Name = "labelCallbackSetForBusy";
            this.labelCallbackSetForBusy.Size = new System.Drawing.Size(342, 28);
            this.labelCallbackSetForBusy.TabIndex = 2;
            this.labelCallbackSetForBusy.Text = "Kennziffer zur Aktivierung im Besetzt-Fall:";
            // 
            // textboxCallbackSetForBusy
            // 
            this.textboxCallbackSetForBusy.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.NumbersOnly;
            this.textboxCallbackSetForBusy.CharacterRestrictionAlsoAllowed = "*#";
            this.textboxCallbackSetForBusy.Location = new System.Drawing.Point(356, 56);
            this.textboxCallbackSetForBusy.Name = "textboxCallbackSetForBusy";
            this.textboxCallbackSetForBusy.Size = new System.Drawing.Size(64, 22);
            this.textboxCallbackSetForBusy.TabIndex = 3;
            // 
            // labelCallbackSetForNoAnswer
            // 
            this.labelCallbackSetForNoAnswer.Location = new System.Drawing.Point(8, 19);
            this.labelCallbackSetForNoAnswer.Name = "labelCallbackSetForNoAnswer";
            this.labelCallbackSetForNoAnswer.Size = new System.Drawing.Size(342, 28);
            this.labelCallbackSetForNoAnswer.TabIndex = 0;
            this.labelCallbackSetForNoAnswer.Text = "Kennziffer zur Aktivierung im Frei-Fall:";
            // 
            // AccessCodesOptionControl
            // 
            this.Controls.Add(this.frameCallback);
            this.Controls.Add(this.frameHuntgroup);
            this.Controls.Add(this.framePickup);
            this.HelpContextId = 38250;
            this.Name = "AccessCodesOptionControl";
            this.Size = new System.Drawing.Size(450, 348);
            this.Text = "Kennziffern";
            this.Controls.SetChildIndex(this.framePickup, 0);
            this.Controls.SetChildIndex(this.frameHuntgroup, 0);
            this.Controls.SetChildIndex(this.frameCallback, 0);
            this.framePickup.ResumeLayout(false);
            this.framePickup.PerformLayout();
            this.frameHuntgroup.ResumeLayout(false);
            this.frameHuntgroup.PerformLayout();
            this.frameCallback.ResumeLayout(false);
            this.frameCallback.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Overwrites every code with the current text, including empty text, so a cleared box
		/// clears the stored code. The base call comes last, after the object is fully updated.
		/// </summary>
		public override void ApplyChanges()
		{
			m_param.Callback.Clearid = textboxCallbackClear.Text;
			m_param.Callback.SetForBusyid = textboxCallbackSetForBusy.Text;
			m_param.Callback.SetForNoAnswerid = textboxCallbackSetForNoAnswer.Text;
			// An index of -1 means nothing is selected, and the stored mode is kept. Every item is
			// a ModeConversion, because the constructor adds nothing else.
			if (comboboxPickupServer.SelectedIndex > -1)
			{
				m_param.Pickup.Mode = ((ModeConversion)((System.Windows.Forms.ComboBox)comboboxPickupServer).SelectedItem).ModeValue;
			}
			m_param.Pickup.Pickupid = textboxPickupPickupId.Text;
			m_param.Huntgroup.StopId = textboxHuntgroupStopId.Text;
			m_param.Huntgroup.BusyId = textboxHuntgroupBusyId.Text;
            m_param.Huntgroup.LoginId = textboxHuntgroupLoginId.Text;
            m_param.Huntgroup.LogoffId = textboxHuntgroupLogoffId.Text;
 
			base.ApplyChanges ();
		}
	}

	/// <summary>
	/// Pairs a localized display name with a Pickup.Modes value. The combo box shows the text
	/// returned by ToString, and the enum is read back from the selected item.
	/// </summary>
	internal class ModeConversion
	{
		private string _modeName;
		private Pickup.Modes _modeValue;
		public ModeConversion (string ModeName, Pickup.Modes ModeValue)
		{
			_modeName = ModeName;
			_modeValue = ModeValue;
		}
		public string ModeName { get { return _modeName; } }
		public Pickup.Modes ModeValue { get { return _modeValue; } }
		public override string ToString ()
		{
			return _modeName;
		}
	}
}
