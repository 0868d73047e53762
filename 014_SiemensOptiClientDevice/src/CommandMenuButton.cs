/*
 * Hosts one gradient-styled, left-aligned inner button in a panel and binds it to a command that
 * can be swapped through the Command property. The setter detaches the old command's handlers,
 * attaches the new one's and copies its state. The change handlers then keep the button current on
 * the UI thread via BeginInvoke. Clicking the inner button asks for each command parameter,
 * invokes the command and then raises the panel's Click. A left-button press followed by a move of
 * at least the system drag size starts a drag of the command encoded as XML.
 */
using System;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using System.Drawing;
using d = Siemens.OptiClient.Base.Interoperation;
using System.Windows.Forms;

namespace Siemens.OptiClient.Device
{
    [Siemens.Runtime.LngText(false)]
    internal class CommandMenuButton : Forms.Panel
    {
        private Command m_command;
        private Forms.Button buttonMenuButton;

        #region Dragspezifisch
        private System.Drawing.Point m_MouseLeftDownPos = System.Drawing.Point.Empty;
        private System.Drawing.Size m_DragSize = SystemInformation.DragSize;
        #endregion

        #region Konstruktion/Dispose
        public CommandMenuButton(Command command) : base()
        {
            buttonMenuButton = new Forms.Button();
            buttonMenuButton.Dock = DockStyle.Fill;
            buttonMenuButton.BackgroundType = ButtonBackgroundTypes.Gradient;
            buttonMenuButton.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuButton.TextAlign = ContentAlignment.MiddleLeft;
            // The panel takes the inner button's initial size before the button is added and
            // docked to fill it.
            this.Size = buttonMenuButton.Size;
            this.Controls.Add(buttonMenuButton);
            // Assigned before the click and mouse handlers below are attached; the setter
            // subscribes the command events and loads the image.
            this.Command = command;
            

            // Button Settings
            this.buttonMenuButton.Click += new EventHandler(MenuButton_Click);
            this.buttonMenuButton.DragStart += new EventHandler(buttonMenuButton_DragStart);
            this.buttonMenuButton.MouseUp += new MouseEventHandler(buttonMenuButton_MouseUp);
            this.buttonMenuButton.MouseDown += new MouseEventHandler(buttonMenuButton_MouseDown);
            this.MouseDown += new MouseEventHandler(MenuButton_MouseDown);
            this.MouseMove += new MouseEventHandler(MenuButton_MouseMove);
        }

        /// <summary>
        /// Detaches the enabled and checked handlers of the current command before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_command != null)
            {
                m_command.EnabledChanged -= new EventHandler(Command_EnabledChanged);
                m_command.CheckedChanged -= new EventHandler(Command_CheckedChanged);
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        public Command Command
        {
            // The new value must not be null, since its events are subscribed right after
            // assignment. The old command's image is cleared before the new one is loaded.
            set
            {
                if (m_command != null)
                {
                    m_command.EnabledChanged -= new EventHandler(Command_EnabledChanged);
                    m_command.CheckedChanged -= new EventHandler(Command_CheckedChanged);
                    m_command.AvailableChanged -= new EventHandler(Command_AvailableChanged);
                    m_command.TextChanged -= new EventHandler(Command_TextChanged);
                    m_command.TooltipTextChanged -= new EventHandler(Command_TooltipTextChanged);
                    this.buttonMenuButton.BackImage = null;
                }
                
                m_command = value;
                m_command.EnabledChanged += new EventHandler(Command_EnabledChanged);
                m_command.CheckedChanged += new EventHandler(Command_CheckedChanged);
                m_command.AvailableChanged += new EventHandler(Command_AvailableChanged);
                m_command.TextChanged += new EventHandler(Command_TextChanged);
                m_command.TooltipTextChanged += new EventHandler(Command_TooltipTextChanged);
                // An exception in any of these assignments is reported and the ones after it are
                // skipped. So a failed image load leaves the state and text already copied in
                // place.
                try
                {
                    this.buttonMenuButton.Visible = m_command.Available;
                    this.buttonMenuButton.Enabled = m_command.Enabled;
                    this.buttonMenuButton.Checked = m_command.Checked;
                    this.buttonMenuButton.Text = m_command.Text;
                    this.buttonMenuButton.ToolTipText = m_command.TooltipText;
                    this.ToolTipText = m_command.TooltipText;
                    this.buttonMenuButton.BackImage = OptiClientSchema.LoadImage(m_command.Id);
                }
                catch (Exception ex)
                {
                    Diagnostics.Failure.DoDevelopmentRequest(ex);
                }
            }

            get
            {
                return m_command;
            }
        }
        #endregion

        #region private EventHandler
        private void Command_EnabledChanged(object sender, EventArgs e)
        {
            // Re-posts itself to the UI thread when called from another thread; the posted call
            // then updates the button.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_EnabledChanged), new object[] { sender, e});
                return;
            }

            this.buttonMenuButton.Enabled = m_command.Enabled;
        }

        private void Command_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_CheckedChanged), new object[] { sender, e});
                return;
            }

            this.buttonMenuButton.Checked = m_command.Checked;
        }

        private void Command_AvailableChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_AvailableChanged), new object[] { sender, e});
                return;
            }

            this.buttonMenuButton.Visible = m_command.Available;
        }

        private void Command_TextChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_TextChanged), new object[] { sender, e});
                return;
            }

            // The inner button's text is set directly; this class forwards no Text property of its
            // own.
            this.buttonMenuButton.Text = m_command.Text;
        }

        private void Command_TooltipTextChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_TooltipTextChanged), new object[] { sender, e});
                return;
            }
            this.buttonMenuButton.ToolTipText = m_command.TooltipText;
            this.ToolTipText = m_command.TooltipText;
        }
        #endregion

        #region button EVENTS
        /// <summary>
        /// Each parameter is asked for in an input box that starts empty. The first dialog not
        /// closed with OK ends the click, so the command does not run and the panel's Click is not
        /// raised, though parameters confirmed before it keep their values. This handler does not
        /// test the command's Enabled flag itself.
        /// </summary>
        private void MenuButton_Click(object sender, EventArgs e)
        {
            foreach (CommandParam param in m_command.Params)
            {
                string text = "";
                if (Forms.Inputbox.Show(this, m_command.Text, param.Text, ref text, param.MinLength, param.MaxLength, param.CharacterCasing, param.CharacterRestriction, param.CharacterRestrictionsAlsoAllowed, param.CharacterRestrictionsAlsoRestricted) != DialogResult.OK)
                    return;

                param.Value = text;
            }
            
            m_command.Invoke();
            
            // Calls the base implementation directly, past the Enabled check in the override
            // below, so listeners hear of the click after the command has run.
            base.OnClick(e);
        }

        private void buttonMenuButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        /// <summary>
        /// Forwarding raises the panel's MouseDown, where MenuButton_MouseDown records the drag
        /// start point.
        /// </summary>
        private void buttonMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        /// <summary>
        /// Holds back the panel's Click while the inner button is disabled; that state follows the
        /// command through Command_EnabledChanged.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.buttonMenuButton.Enabled)
                base.OnClick(e);
        }
        #endregion

        #region Drag and Drop
        /// <summary>
        /// Builds the same XML payload as CommandButton from the current command and starts the
        /// drag from the panel, offering every drop effect.
        /// </summary>
        private void buttonMenuButton_DragStart(object sender, EventArgs e)
        {
            d.Encoder enc = new d.Encoder(d.SourceTypes.PropertyGrid);
            enc.Add(m_command);
            DoDragDrop(enc.ToXml(), DragDropEffects.All);
        }

        private void MenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.m_MouseLeftDownPos = new System.Drawing.Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Compares each axis separately with the drag size captured at construction. For a 4 by 4
        /// size, a press at (20,5) and a move to (25,6) give 5 by 1, and 4 &lt;= 5 starts the drag.
        /// </summary>
        private void MenuButton_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                System.Drawing.Size tempSize = new System.Drawing.Size(
                    Math.Abs(e.X - m_MouseLeftDownPos.X),
                    Math.Abs(e.Y - m_MouseLeftDownPos.Y)
                    );
                if (this.m_DragSize.Width <= tempSize.Width || this.m_DragSize.Height <= tempSize.Height)
                {
                    buttonMenuButton_DragStart(this, new EventArgs());
                }
            }
        }
        #endregion
    }
}
