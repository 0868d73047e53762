/*
 * Builds a clickable menu entry whose click sends a stored action code as the digit value of a
 * "Dtmf" command on an audio connection. The icon and the button share the click, hover and leave
 * handlers; the control itself has none wired. GetFocusedConnection picks the connection, and
 * labelSingleLayout_Click finds the "Dtmf" command there, fills its digit parameter with
 * m_ActionCode, invokes it and then raises MouseClickEvent for the host.
 */
using System;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneControls;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public partial class PresentationLayout : UserControl
    {
        /// <summary>
        /// Set by the constructor and read on each click as the value sent; it stays empty if an
        /// empty code is passed.
        /// </summary>
        private string m_ActionCode = "";

        public event EventHandler MouseOutOfMenuDialogEvent;

        /// <summary>
        /// OnMouseOutOfMenuDialogEvent
        /// </summary>
        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null) {
                MouseOutOfMenuDialogEvent(this, e);
            }
        }

        public event EventHandler MouseClickEvent;

        /// <summary>
        /// OnMouseClickEvent
        /// </summary>
        protected virtual void OnMouseClickEvent(EventArgs e)
        {
            if (MouseClickEvent != null) {
                MouseClickEvent(this, e);
            }
        }

        /// <summary>
        /// codePresentationLayout becomes the value sent on every later click.
        /// </summary>
        public PresentationLayout(string l_sSingleLayoutText, string codePresentationLayout)
        {
            InitializeComponent();
            labelPresentationLayout.Text = l_sSingleLayoutText;
            m_ActionCode = codePresentationLayout;
            Utils.getInstance().EnableAccessibility(this);
        }

        private void labelSingleLayout_Click(object sender, EventArgs e)
        {
            // This locally built command is only handed to GetFocusedConnection for its Id; the
            // command that is invoked comes from the chosen connection's CommandManager.
            CommandParam dtmfParam = new CommandParam("Digit", "Dtmf");
            CommandParam[] param = { dtmfParam };
            Command cmdDtmf = new Command("Dtmf", 25, "Dtmf", "Dtmf", param);
            AudioConnection audioConnection = GetFocusedConnection(cmdDtmf);
            if (audioConnection != null) {
                Siemens.OptiClient.Common.Commands.Command command = audioConnection.CommandManager.GetCommand("Dtmf");
                if (command != null) {
                    CommandParam commandParam = command.GetParam("Digit");
                    // The digit parameter may be named either way, so "Digit" is tried first and
                    // "Dtmf.Digit" second.
                    if (commandParam == null) commandParam = command.GetParam("Dtmf.Digit");
                    if (commandParam == null) {
                        // With neither name present, the failure is reported and the method
                        // returns before MouseClickEvent, so the host never hears of this click.
                        Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                        return;
                    }
                    commandParam.Value = m_ActionCode;
                    command.Invoke();
                }
            }
            // Also reached when no connection or no "Dtmf" command was found, so the host is told
            // of the click even though nothing was sent.
            OnMouseClickEvent(e);
        }

        /// <summary>
        /// Returns null when nothing is focused. Otherwise it returns the focused connection only
        /// if that connection's CommandManager holds a command with the same Id as the one passed
        /// in.
        /// </summary>
        private AudioConnection GetFocusedConnection(Command command)
        {
            AudioConnection ac = AudioConnectionManager.GetFocusedConnection();
            if (ac == null) return null;
            bool isTeamConnection = false;
            AudioConnection regularConn = null;

            // If any connection offers TeamPickUp, the focused one is bypassed and the last other
            // audio connection is returned.
            foreach (Connection conn in ConnectionManager.Connections) {
                AudioConnection tp = conn as AudioConnection;
                if (tp != null && tp.CommandManager.ContainsKey("TeamPickUp")) {
                    isTeamConnection = true;
                } else if (tp != null) {
                    regularConn = tp;
                }
            }

            // Example: with connections [A, T, B] where only T offers TeamPickUp, B is returned
            // even if A has focus. If every audio connection offers TeamPickUp, regularConn stays
            // null.
            if (isTeamConnection) return regularConn;

            Siemens.OptiClient.Common.Commands.Command cmd = ac.CommandManager.GetCommand(command.Id);
            if (cmd != null && command != null && cmd.Id == command.Id) {
                return ac;
            } else {
                return null;
            }
        }

        private void labelSingleLayout_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void labelSingleLayout_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }
    }
}
