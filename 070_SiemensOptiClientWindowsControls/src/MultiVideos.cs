/*
 * A menu entry control that sends a configured action code as a DTMF digit over an audio
 * connection when its label or icon is clicked. The constructor sets the caption and the code and
 * adds a one-pixel separator line. A click resolves a target connection through
 * GetFocusedConnection, then raises MouseClickEvent. Hover and leave change the background, and
 * leaving also raises MouseOutOfMenuDialogEvent so a host menu can react.
 */
using System;
using System.Windows.Forms;
using Common = Siemens.OptiClient.PhoneControls;
using Forms = Siemens.OptiClient.Forms;
using Siemens.OptiClient.Audio;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Diagnostics;


namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public partial class MultiVideos : UserControl
    {
        public MultiVideos(String l_sTileBasedLayoutText, String codeTileBasedLayout)
        {
            InitializeComponent();
            this.labelTileBaseLayout.Text = l_sTileBasedLayoutText;
            m_ActionCode = codeTileBasedLayout;

            //Add Manual separator
            Label line = new Label();
            line.AutoSize = false;
            line.Text = string.Empty;
            line.Height = 1;
            line.BorderStyle = BorderStyle.Fixed3D;
            line.Enabled = false;
            line.Location = new System.Drawing.Point(0, 0);
            // The separator is 5 pixels narrower than the label, so with the designer's 147-pixel
            // label it is 142 by 1 at the top-left corner.
            line.Size = new System.Drawing.Size(this.labelTileBaseLayout.Size.Width - 5, 1);
            line.BringToFront();
            this.Controls.Add(line);

            PhoneControls.Utils.getInstance().EnableAccessibility(this);
        }


        #region Data Members

        /// <summary>
        /// The code is set once in the constructor and written into the Digit parameter on every
        /// click.
        /// </summary>
        private string m_ActionCode = "";

        #endregion

        private void labelTileBaseLayout_Click(object sender, EventArgs e)
        {
            // This locally built command only supplies the Id used to choose a connection; the
            // command actually invoked comes from that connection's own CommandManager.
            CommandParam digitParam = new CommandParam("Digit", "Dtmf");
            CommandParam[] commandParams = { digitParam };
            Command command = new Command("Dtmf", (int)ButtonEnum.Dtmf, "Dtmf", "Dtmf", commandParams);

            AudioConnection c = this.GetFocusedConnection(command);
            if (c != null)
            {

                Command com = c.CommandManager.GetCommand("Dtmf");
                if (com != null)
                {
                    CommandParam param = com.GetParam("Digit");
                    if (param == null)
                    {
                        // The parameter is tried under the plain name "Digit" first, then under
                        // the qualified name "Dtmf.Digit".
                        param = com.GetParam("Dtmf.Digit");
                    }
                    if (param == null)
                    {
                        Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                        // Returning here skips OnMouseClickEvent, while the paths with no
                        // connection or no Dtmf command still raise it.
                        return;
                    }
                    param.Value = m_ActionCode;
                    com.Invoke();


                }
            }
            OnMouseClickEvent(e);
        }

        /// <summary>
        /// GetConnection with CommandManager containing Command
        /// If there is no focused connection null is returned
        /// If a connection offers team pickup, the last other connection is returned
        /// If the focused connection doesn't contain the command null is returned
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private AudioConnection GetFocusedConnection(Command command)
        {
            AudioConnection ac = AudioConnectionManager.GetFocusedConnection();

            // Without a focused connection nothing is returned, even when other connections exist,
            // because this check runs before the TeamPickUp scan.
            if (ac == null)
                return null;

            bool bIsaIPC = false;
            AudioConnection acTmp = null;

            //Will not display ButtonDtmfKeyboard in TeamDial
            foreach (Connection c in ConnectionManager.Connections)
            {
                AudioConnection audioConnection = c as AudioConnection;
                if (audioConnection != null && audioConnection.CommandManager.ContainsKey("TeamPickUp"))
                {
                    bIsaIPC = true;
                }
                else if (audioConnection != null)
                {
                    // This is overwritten for every audio connection without TeamPickUp, so it
                    // ends as the last such entry in the list.
                    acTmp = audioConnection;
                }
            }

            if (bIsaIPC == true)
            {
                // When any connection offers TeamPickUp, this result bypasses the command check
                // below. It is null if every audio connection offers TeamPickUp.
                return acTmp;
            }

            // The focused connection is returned only when its CommandManager holds a command with
            // the same Id as the requested one.
            Command com = ac.CommandManager.GetCommand(command.Id);
            if (com != null && command != null && com.Id == command.Id)
            {
                return ac;
            }
            else
            {
                return null;
            }
        }


        public event EventHandler MouseOutOfMenuDialogEvent;
        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null) MouseOutOfMenuDialogEvent(this, e);
        }

        public event EventHandler MouseClickEvent;
        protected virtual void OnMouseClickEvent(EventArgs e)
        {
            if (MouseClickEvent != null) MouseClickEvent(this, e);
        }

        private void labelTileBaseLayout_MouseHover(object sender, EventArgs e)
        {
            // Icon and label share these handlers, so hovering either one highlights the whole
            // control.
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void labelTileBaseLayout_MouseLeave(object sender, EventArgs e)
        {
            // Leaving sets White, not the Transparent background set at design time, and then
            // notifies listeners.
            this.BackColor = System.Drawing.Color.White;

            OnMouseOutOfMenuDialogEvent(e);
        }
    }
}
