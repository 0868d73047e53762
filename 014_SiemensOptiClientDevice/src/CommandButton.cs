/*
 * Hosts an inner button in a panel and keeps it in step with one command. The constructor copies
 * the command's availability, enabled, checked and tooltip state onto the button. After that, the
 * command's change events keep it current, marshaled onto the control's thread with BeginInvoke.
 * Clicks on the inner button are re-raised as the panel's click, which asks for each command
 * parameter and then invokes the command. A left-button press followed by a move beyond the system
 * drag size starts a drag carrying the command encoded as XML.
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
    internal class CommandButton : Forms.Panel
    {
        private Command m_command;
        private Forward.Buttonex buttonBarButton;

        #region Dragspezifisch
        /// <summary>
        /// Where the left button was last pressed, in client coordinates. It stays at (0,0) until
        /// the first press, so a move before any press is measured from the origin.
        /// </summary>
        private System.Drawing.Point m_MouseLeftDownPos = System.Drawing.Point.Empty;
        /// <summary>
        /// Captured once at construction, so a later change of the system drag size is not seen by
        /// this instance.
        /// </summary>
        private System.Drawing.Size m_DragSize = SystemInformation.DragSize;
        #endregion

        #region Konstruktion
        public CommandButton(Command command)
            : base()
        {
            m_command = command;
            m_command.AvailableChanged += new EventHandler(Command_AvailableChanged);
            m_command.EnabledChanged += new EventHandler(Command_EnabledChanged);
            m_command.CheckedChanged += new EventHandler(Command_CheckedChanged);
            m_command.TextChanged += new EventHandler(Command_TextChanged);
            m_command.TooltipTextChanged += new EventHandler(Command_TooltipTextChanged);

            // The inner button fills the panel and receives the mouse; its click and mouse events
            // are forwarded to the panel further down.
            buttonBarButton = new Forward.Buttonex();
            buttonBarButton.Dock = DockStyle.Fill;
            buttonBarButton.TabStop = false;
            buttonBarButton.Visible = true;
            buttonBarButton.Width = 24;
            // Replaces the Visible = true set just above; the initial state comes from the
            // command, and the change handlers keep it current.
            buttonBarButton.Visible = m_command.Available;
            buttonBarButton.Enabled = m_command.Enabled;
            buttonBarButton.Checked = m_command.Checked;
            // Panel and inner button both carry the tooltip text, and Command_TooltipTextChanged
            // updates both.
            this.ToolTipText = m_command.TooltipText;            
            buttonBarButton.ToolTipText = m_command.TooltipText;
            buttonBarButton.Click += new EventHandler(buttonBarButton_Click);
            buttonBarButton.DragStart += new EventHandler(buttonBarButton_DragStart);
            buttonBarButton.QueryContinueDrag += new QueryContinueDragEventHandler(buttonBarButton_QueryContinueDrag);
            buttonBarButton.MouseDown += new MouseEventHandler(buttonBarButton_MouseDown);
            buttonBarButton.MouseUp += new MouseEventHandler(buttonBarButton_MouseUp);
            this.Controls.Add(this.buttonBarButton);

            // Default Image loading
            try
            {
                // The image is looked up by command id; if loading throws, the failure is reported
                // and construction continues with no image.
                buttonBarButton.BackImage = OptiClientSchema.LoadImage(m_command.Id);
            }
            catch (Exception ex)
            {
                Diagnostics.Failure.DoDevelopmentRequest(ex);
            }

            this.MouseMove += new MouseEventHandler(BarButton_MouseMove);
            this.MouseDown += new MouseEventHandler(BarButton_MouseDown);

            // Button Settings
            this.Width = 24;
            this.TabStop = false;
            // Left docking with a fixed width of 24 lines several command buttons up side by side
            // from the container's left edge.
            this.Dock = DockStyle.Left;
            this.Visible = true;
            // The panel's Click is raised by buttonBarButton_Click, so this handler runs when the
            // inner button is clicked.
            this.Click += new EventHandler(CommandBarButton_Click);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (m_command != null)
            {
                // All command handlers are removed here, so the command keeps no reference to this
                // control after disposal.
                m_command.AvailableChanged -= new EventHandler(Command_AvailableChanged);
                m_command.EnabledChanged -= new EventHandler(Command_EnabledChanged);
                m_command.CheckedChanged -= new EventHandler(Command_CheckedChanged);
                m_command.TextChanged -= new EventHandler(Command_TextChanged);
                m_command.TooltipTextChanged -= new EventHandler(Command_TooltipTextChanged);
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        public Command Command
        {
            get { return m_command; }
        }

		/// <summary>
		/// Reads and writes go straight to the inner button; the panel keeps no text of its own.
		/// </summary>
		public override string Text
		{
            get { return this.buttonBarButton.Text; }
            set { this.buttonBarButton.Text = value; }
		}

        public Image BackImage
        {
            get { return this.buttonBarButton.BackImage; }
            set { this.buttonBarButton.BackImage = value; }
        }
        #endregion

        #region private EventHandler
        /// <summary>
        /// Runs only while the command is enabled. Each parameter is asked for in turn, in an input
        /// box that starts empty. The first dialog not closed with OK ends the click without
        /// invoking the command, but parameters confirmed before it keep their new values. For
        /// example, with two parameters, OK then Cancel sets the first value and invokes nothing.
        /// </summary>
        private void CommandBarButton_Click(object sender, EventArgs e)
        {
            if (m_command.Enabled)
            {
                foreach (CommandParam param in m_command.Params)
                {
                    string text = "";
                    if (Forms.Inputbox.Show(this, m_command.Text, param.Text, ref text, param.MinLength, param.MaxLength, param.CharacterCasing, param.CharacterRestriction, param.CharacterRestrictionsAlsoAllowed, param.CharacterRestrictionsAlsoRestricted) != DialogResult.OK)
                        return;

                    param.Value = text;
                }

                m_command.Invoke();
            }
        }

        private void Command_AvailableChanged(object sender, EventArgs e)
        {
            // Command events may arrive on another thread; the handler re-posts itself to the UI
            // thread and returns, and the posted call takes the second branch.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_AvailableChanged), new object[] { sender, e });
                return;
            }

            this.buttonBarButton.Visible = m_command.Available;
        }

        private void Command_EnabledChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_EnabledChanged), new object[] { sender, e });
                return;
            }

            this.buttonBarButton.Enabled = m_command.Enabled;
        }

        private void Command_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_CheckedChanged), new object[] { sender, e });
                return;
            }

            this.buttonBarButton.Checked = m_command.Checked;
        }

        private void Command_TextChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_TextChanged), new object[] { sender, e });
                return;
            }

            // Goes through this class's Text property, which writes the inner button's text.
            Text = m_command.Text;
        }

        private void Command_TooltipTextChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(Command_TooltipTextChanged), new object[] { sender, e });
                return;
            }

            this.ToolTipText = m_command.TooltipText;
            this.buttonBarButton.ToolTipText = m_command.TooltipText;
        }
        #endregion

        #region Button EVENTS Changed
        private void buttonBarButton_Click(object sender, EventArgs e)
        {
            // Re-raises the click on the panel so that CommandBarButton_Click and any outside
            // Click listeners run.
            this.OnClick(e);
        }
        private void buttonBarButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        private void buttonBarButton_MouseDown(object sender, MouseEventArgs e)
        {
           // Raising the panel's MouseDown lets BarButton_MouseDown record the press position even
           // when the press lands on the inner button.
           OnMouseDown(e);
        }
        #endregion

        #region Drag and Drop
        /// <summary>
        /// Encodes the command with a property-grid source tag and starts a drag from the panel,
        /// offering every drop effect.
        /// </summary>
        private void buttonBarButton_DragStart(object sender, EventArgs e)
        {
            d.Encoder enc = new d.Encoder(d.SourceTypes.PropertyGrid);
            enc.Add(m_command);
            DoDragDrop(enc.ToXml(), DragDropEffects.All);
        }

        private void buttonBarButton_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Every continue-drag query received from the inner button is answered with cancel.
            e.Action = DragAction.Cancel;
        }

        /// <summary>
        /// Starts a drag once the pointer, with the left button held, has moved at least the drag
        /// size from the recorded press point on either axis. With a 4 by 4 drag size and a press
        /// at (10,10), a move to (12,14) gives 2 by 4, and 4 &lt;= 4 starts the drag.
        /// </summary>
        private void BarButton_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                System.Drawing.Size tempSize = new System.Drawing.Size(
                    Math.Abs(e.X - m_MouseLeftDownPos.X),
                    Math.Abs(e.Y - m_MouseLeftDownPos.Y)
                    );
                if (this.m_DragSize.Width <= tempSize.Width || this.m_DragSize.Height <= tempSize.Height)
                {
                    buttonBarButton_DragStart(this, new EventArgs());
                }
            }
        }

        private void BarButton_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.m_MouseLeftDownPos = new System.Drawing.Point(e.X, e.Y);
            }
        }
        #endregion
    }
}
