/*
 * Builds a menu entry from a NewButton label and an icon, which share the same handlers, plus a
 * thin separator line along the top, and sends a stored code as a DTMF digit on the current call
 * when clicked. The constructor sets the caption and the code and adds the separator. A click asks
 * GetFocusedConnection for a connection that can take a "Dtmf" command. It then writes the code
 * into that command's digit parameter, invokes it, and raises MouseClickEvent. Hover and leave
 * change the control's background, and leaving raises MouseOutOfMenuDialogEvent for the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public partial class VideoRecording : UserControl
    {
        /// <summary>
        /// Raised from the MouseLeave handler shared by the label and the icon.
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
        /// Raised after a click whether or not a digit was sent, except when the digit parameter is
        /// missing.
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
        /// Initialize VideoRecording
        /// </summary>
        /// <param name="l_sVideoRecordingText">String to display</param>
        public VideoRecording(string l_sVideoRecordingText, string codeVideoRecording)
        {
            // Creates the label whose text and size the following lines read and overwrite.
            this.InitializeComponent();
            this.labelVideoRecording.Text = l_sVideoRecordingText;
            this.m_ActionCode = codeVideoRecording;

            #region addSeparatorLine
            // A one-pixel-high label with a Fixed3D border is drawn as a horizontal rule above the
            // entry.
            Label lblSeperator = new Label();
            lblSeperator.AutoSize = false;
            lblSeperator.Text = string.Empty;
            lblSeperator.Height = 1;
            lblSeperator.BorderStyle = BorderStyle.Fixed3D;
            lblSeperator.Enabled = false;
            lblSeperator.Location = new System.Drawing.Point(0, 0);
            // The width comes from the label after its text is set. Because the label's
            // MinimumSize is 147 wide, the rule is at least 142 pixels long.
            lblSeperator.Size = new System.Drawing.Size(this.labelVideoRecording.Size.Width - 5, 1);
            lblSeperator.BringToFront();
            // Added after the designer's controls, so it sits at the top-left corner, overlapping
            // the entry's top edge.
            this.Controls.Add(lblSeperator);
            #endregion

            // Runs after every child control, including the separator, has been added to Controls.
            OptiClient.PhoneControls.Utils.getInstance().EnableAccessibility(this);
        }

        /// <summary>
        /// Invoke Numpad Command when clicking on label
        /// </summary>
        private void labelVideoRecording_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.Common.Commands.CommandParam param = new Siemens.OptiClient.Common.Commands.CommandParam("Digit", "Dtmf");
            Siemens.OptiClient.Common.Commands.CommandParam[] paramlist = new Siemens.OptiClient.Common.Commands.CommandParam[] { param };
            // This command only supplies the id "Dtmf" for the support check; the invoked command
            // comes from the connection itself.
            Siemens.OptiClient.Common.Commands.Command comm = new Siemens.OptiClient.Common.Commands.Command("Dtmf", (int)Siemens.OptiClient.Common.Commands.CommandDirection.Invoker, "Dtmf", "Dtmf", paramlist);

            Siemens.OptiClient.Audio.AudioConnection connection = this.GetFocusedConnection(comm);
            // When no connection qualifies, no digit is sent but MouseClickEvent is still raised.
            if (connection != null)
            {
                Siemens.OptiClient.Common.Commands.Command command = connection.CommandManager.GetCommand("Dtmf");
                if (command != null)
                {
                    // Tries the parameter name "Digit", then falls back to "Dtmf.Digit".
                    Siemens.OptiClient.Common.Commands.CommandParam cp = command.GetParam("Digit");
                    if (cp == null)
                    {
                        cp = command.GetParam("Dtmf.Digit");
                    }
                    if (cp == null)
                    {
                        // Returning here skips OnMouseClickEvent, so the owner is not told about
                        // this click.
                        Siemens.Diagnostics.Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                        return;
                    }
                    // The code passes through unchanged, so an empty code is sent as an empty
                    // value.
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
            // No focused connection yields null immediately, without scanning the connection list.
            Siemens.OptiClient.Audio.AudioConnection connection = Siemens.OptiClient.Audio.AudioConnectionManager.GetFocusedConnection();
            if (connection == null)
            {
                return null;
            }
            else
            {
                // Any audio connection exposing "TeamPickUp" overrides the focused connection.
                bool IsTeamPickUpConnection = false;
                Siemens.OptiClient.Audio.AudioConnection currentConnection = null;
                // if a TeamPickUp connection exists, use the other connection instead
                foreach (Base.Connection conn in Base.ConnectionManager.Connections)
                {
                    Siemens.OptiClient.Audio.AudioConnection audioConnection = conn as Siemens.OptiClient.Audio.AudioConnection;
                    // Non-audio connections fail the cast and are ignored. With A (TeamPickUp) and
                    // B, A sets the flag and B is kept.
                    if (audioConnection != null && audioConnection.CommandManager.ContainsKey("TeamPickUp"))
                    {
                        IsTeamPickUpConnection = true;
                    }
                    else if (audioConnection != null)
                    {
                        // The last non-TeamPickUp audio connection in the enumeration is the one
                        // kept.
                        currentConnection = audioConnection;
                    }
                }
                if (IsTeamPickUpConnection)
                {
                    // Returned without a "Dtmf" check, and null if every audio connection has
                    // TeamPickUp.
                    return currentConnection;
                }

                // The returned command's id is compared with the probe's, because the lookup may
                // yield a command with a different id.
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
        private void labelVideoRecording_MouseHover(object sender, EventArgs e)
        {
            // The icon and the label share this handler, so the whole entry is highlighted.
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        /// <summary>
        /// Changes background of Container when Mouse leaves again
        /// </summary>
        private void labelVideoRecording_MouseLeave(object sender, EventArgs e)
        {
            // Sets White rather than the designer's Transparent, so the entry is opaque after the
            // first leave.
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }
    }
}
