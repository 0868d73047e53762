/*
 * A 24-pixel bar button docked on the left that runs an unpark Command. On click it prompts for
 * each of the command's parameters and then invokes the command. It mirrors the command's enabled,
 * checked and tooltip state, though not its text, and applies changes on the UI thread.
 */
using System.Windows.Forms;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Runtime;
using Siemens.Diagnostics;
using Siemens.Runtime;


namespace Siemens.OptiClient.Device.Features
{
	/// <summary>
	/// Summary description for UnparkBarButton.
	/// </summary>
	[LngTextAttribute(false)]
	internal class UnparkBarButton : BarButton {

        private Command m_commandUnpark;

        public UnparkBarButton(Command commandUnpark) : base(commandUnpark){
            Width   = 24;
            TabStop = false; 
            Dock    = DockStyle.Left;
            Visible = true;
            Click += new System.EventHandler(UnparkBarButton_Click);

            m_commandUnpark = commandUnpark; 
            try {
                // Any failure loading the image is swallowed, leaving the button without an image.
                BackImage = OptiClientSchema.LoadImage(m_commandUnpark.Id);
            }catch{}
            m_commandUnpark.CheckedChanged += new System.EventHandler(State_Changed);
            m_commandUnpark.EnabledChanged += new System.EventHandler(State_Changed);
            m_commandUnpark.TooltipTextChanged += new System.EventHandler(State_Changed);
            // Syncs the button with the command's current state once, before any change events
            // arrive.
            State_Changed(m_commandUnpark, new System.EventArgs());
        }

        public Command Unpark {
            get { 
                return m_commandUnpark;
            }
        }

        private void UnparkBarButton_Click(object sender, System.EventArgs e) {
            // Params
            string szValue;
            // Cancelling any prompt ends the click without invoking the command; parameters
            // answered earlier keep their values.
            foreach (CommandParam commandParam in m_commandUnpark.Params)
            {
                szValue = "";
                if (Inputbox.Show(this, m_commandUnpark.Text, commandParam.Text, ref szValue, commandParam.MinLength, commandParam.MaxLength, commandParam.CharacterCasing, commandParam.CharacterRestriction, commandParam.CharacterRestrictionsAlsoAllowed, commandParam.CharacterRestrictionsAlsoRestricted, '\0') == DialogResult.OK)
                {
                    commandParam.Value = szValue;
                }
                else
                {
                    return;
                }
            }

            m_commandUnpark.Invoke();

            base.OnClick(e);
        }

        private void State_Changed(object sender, System.EventArgs e) {
            // Command events may come from another thread, so the update is re-posted with
            // BeginInvoke.
            if (this.InvokeRequired == true) {
                BeginInvoke(new System.EventHandler(State_Changed), new object[] { sender, e });
                return;
            }
            this.Enabled = m_commandUnpark.Enabled;
            this.Checked = m_commandUnpark.Checked;
            this.ToolTipText = m_commandUnpark.TooltipText;
        }
	}
}
