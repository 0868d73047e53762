/*
 * Builds a menu entry from a NewButton label and an icon, which share the same click, hover and
 * leave handlers, and sends a stored code as a DTMF digit on the current call when either is
 * clicked. The constructor sets the caption and the code. A click asks GetFocusedConnection for a
 * connection that can take a "Dtmf" command. It then fills that command's digit parameter with the
 * code, invokes it, and raises MouseClickEvent. Hover and leave recolour the whole control, and
 * leaving also raises MouseOutOfMenuDialogEvent so the owner can react to the pointer leaving the
 * entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public partial class SingleVideo : UserControl
    {
        /// <summary>
        /// Raised from the MouseLeave handler of the label and of the icon, with this control as
        /// sender.
        /// </summary>
        public event EventHandler MouseOutOfMenuDialogEvent;

        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null)
            {
                MouseOutOfMenuDialogEvent(this, e);
            }
        }

        /// <summary>
        /// Raised after a click, whether or not a digit was sent, unless no digit parameter could
        /// be found.
        /// </summary>
        public event EventHandler MouseClickEvent;

        protected virtual void OnMouseClickEvent(EventArgs e)
        {
            if (MouseClickEvent != null)
            {
                MouseClickEvent(this, e);
            }
        }

        // string to send in FAC (*7X)
        private string m_ActionCode = "";

        /// <summary>
        /// Initialize SingleVideo
        /// </summary>
        /// <param name="l_sSingleLayoutText">String to display</param>
        public SingleVideo(string l_sSingleLayoutText, string codeSingleLayout)
        {
            // Must run first, because the next line writes to the label it creates.
            this.InitializeComponent();
            this.labelSingleLayout.Text = l_sSingleLayoutText;
            this.m_ActionCode = codeSingleLayout;
            OptiClient.PhoneControls.Utils.getInstance().EnableAccessibility(this);
        }

        /// <summary>
        /// Invoke Numpad Command when clicking on label
        /// </summary>
        private void labelSingleLayout_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.Common.Commands.CommandParam param = new Siemens.OptiClient.Common.Commands.CommandParam("Digit", "Dtmf");
            Siemens.OptiClient.Common.Commands.CommandParam[] paramlist = new Siemens.OptiClient.Common.Commands.CommandParam[] { param };
            Siemens.OptiClient.Common.Commands.Command comm = new Siemens.OptiClient.Common.Commands.Command("Dtmf", (int)Siemens.OptiClient.Common.Commands.CommandDirection.Invoker, "Dtmf", "Dtmf", paramlist);

            // The probe command only carries the id "Dtmf" for the support check in
            // GetFocusedConnection; the command actually invoked is taken from the connection
            // below.
            Siemens.OptiClient.Audio.AudioConnection connection = this.GetFocusedConnection(comm);
            // With no usable connection nothing is sent, but MouseClickEvent is still raised.
            if (connection != null)
            {
                Siemens.OptiClient.Common.Commands.Command command = connection.CommandManager.GetCommand("Dtmf");
                if (command != null)
                {
                    // The digit parameter is looked up as "Digit" first and then as "Dtmf.Digit".
                    Siemens.OptiClient.Common.Commands.CommandParam cp = command.GetParam("Digit");
                    if (cp == null)
                    {
                        cp = command.GetParam("Dtmf.Digit");
                    }
                    if (cp == null)
                    {
                        // This path returns before OnMouseClickEvent, so listeners get no click
                        // notification when neither parameter name exists.
                        Siemens.Diagnostics.Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                        return;
                    }
                    // The code goes in unchanged; an empty code is sent as an empty value.
                    cp.Value = m_ActionCode;
                    command.Invoke();
                }
            }
            OnMouseClickEvent(e);
        }

        /// <summary>
        /// Gets the call connection on which this method is invoked.
        /// </summary>
        /// <param name="command">Command of this feature.</param>
        /// <returns>Call connection on which this method is invoked.</returns>
        private Siemens.OptiClient.Audio.AudioConnection GetFocusedConnection(Siemens.OptiClient.Common.Commands.Command command)
        {
            // Returns null when no connection has focus, before any connection is scanned.
            Siemens.OptiClient.Audio.AudioConnection connection = Siemens.OptiClient.Audio.AudioConnectionManager.GetFocusedConnection();
            if (connection == null)
            {
                return null;
            }
            else
            {
                // If any audio connection's command manager holds "TeamPickUp", the focused
                // connection is ignored.
                bool IsTeamPickUpConnection = false;
                Siemens.OptiClient.Audio.AudioConnection currentConnection = null;
                // if a TeamPickUp connection exists, use the other connection instead
                foreach (Base.Connection conn in Base.ConnectionManager.Connections)
                {
                    Siemens.OptiClient.Audio.AudioConnection audioConnection = conn as Siemens.OptiClient.Audio.AudioConnection;
                    // Connections that are not audio connections are skipped. For example, with
                    // audio connections A (TeamPickUp) and B, the loop flags A and keeps B.
                    if (audioConnection != null && audioConnection.CommandManager.ContainsKey("TeamPickUp"))
                    {
                        IsTeamPickUpConnection = true;
                    }
                    else if (audioConnection != null)
                    {
                        // Each non-TeamPickUp audio connection overwrites the last one, so the
                        // final one in the enumeration wins.
                        currentConnection = audioConnection;
                    }
                }
                if (IsTeamPickUpConnection)
                {
                    // This result is not checked for "Dtmf" support and is null when every audio
                    // connection has TeamPickUp.
                    return currentConnection;
                }

                // Looks up the probe's id on the focused connection, whose command manager may
                // hand back a command with another id.
                Siemens.OptiClient.Common.Commands.Command command1 = connection.CommandManager.GetCommand(command.Id);
                if (command1 != null && command != null)
                {
                    // we need to check the id to know wether the connection really supports this command or if it is just the ignored-normal command
                    if (command1.Id == command.Id)
                    {
                        return connection;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Changes background of Container when Mouse hovers over it
        /// </summary>
        private void labelSingleLayout_MouseHover(object sender, EventArgs e)
        {
            // Both child controls route here, so hovering either the icon or the text highlights
            // the whole entry.
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        /// <summary>
        /// Changes background of Container when Mouse leaves again
        /// </summary>
        private void labelSingleLayout_MouseLeave(object sender, EventArgs e)
        {
            // Resets to White, not to the Transparent set by the designer, so after the first
            // hover the entry stays opaque.
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }
    }
}
