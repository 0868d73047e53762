/*
 * Shows one line as a clickable, draggable button: a panel hosts a flat button that fills it,
 * copies the line's enabled state, text, tooltip and whether it is idle, and invokes the line when
 * clicked. Every line change event goes to Line_Changed, which moves to the UI thread before
 * copying state, and the constructor calls it once so the button is correct before any event
 * fires. A left-drag beyond the system drag size, or the button's own DragStart, encodes the line
 * as XML and starts a drag-and-drop. Dispose detaches the line handlers so the line no longer
 * holds references to this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Interoperation;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.UltraWinToolbars;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Device.Lines
{
    [Siemens.Runtime.LngText(false)]
    internal class MenuButton : Siemens.OptiClient.Forms.Panel
    {
        public MenuButton(Siemens.OptiClient.DeviceService.Lines.Line line)
        {
            // Initialize Button
            this.buttonMenuButton = new Siemens.OptiClient.Forms.Button();
            this.buttonMenuButton.Dock = DockStyle.Fill;
            this.buttonMenuButton.BackgroundType = ButtonBackgroundTypes.Flat;
            this.buttonMenuButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonMenuButton.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonMenuButton.Click += new EventHandler(MenuButton_Click);
            this.buttonMenuButton.DragStart += new EventHandler(buttonMenuButton_DragStart);
            // Mouse up and down on the inner button are raised again as the panel's own events, so
            // the panel's MouseDown handler records the drag start point even though the button
            // covers the panel.
            this.buttonMenuButton.MouseUp += new MouseEventHandler(buttonMenuButton_MouseUp);
            this.buttonMenuButton.MouseDown += new MouseEventHandler(buttonMenuButton_MouseDown);
            // The panel takes the button's default size, and Dock Fill keeps the button matching
            // any later panel size.
            this.Size = buttonMenuButton.Size;
            this.MouseDown += new MouseEventHandler(MenuButton_MouseDown);
            this.MouseMove += new MouseEventHandler(MenuButton_MouseMove);
            // End Initialize Button

            m_line = line;
            // if line changes , we can update icon .
            m_line.ModeChanged += new CommandManager.CommandEventHandler(Line_ModeChanged);
            m_line.EnabledChanged += new EventHandler(Line_Changed);
            m_line.TextChanged += new EventHandler(Line_Changed);
            m_line.TooltipTextChanged += new EventHandler(Line_Changed);
            this.Controls.Add(this.buttonMenuButton);
            //load image 
            try
            {
                // A missing or unloadable image is ignored and the button simply has no back
                // image.
                this.buttonMenuButton.BackImage = Resources.GetImage("line.gif");
            }
            catch
            {
                ;
            }

            // Applies the current line state once, because the change events only report later
            // changes.
            this.Line_Changed(m_line, new EventArgs());

        }

        #region private fields

        private Siemens.OptiClient.DeviceService.Lines.Line m_line;
        private Siemens.OptiClient.Forms.Button buttonMenuButton;
        /// <summary>
        /// Point.Empty is (0,0), so a left-button move seen before any recorded press measures its
        /// distance from the panel's corner.
        /// </summary>
        private Point m_MouseLeftDownPos = Point.Empty;
        /// <summary>
        /// The movement threshold is read once at construction from the system drag rectangle.
        /// </summary>
        private Size m_DragSize = SystemInformation.DragSize;
        #endregion //private fields

        #region public properties

        /// <summary>
        /// Exposes the bound line typed as a Command.
        /// </summary>
        public Command Line
        {
            get { return m_line; }
        }
        #endregion //public properties

        #region private methods

        private void MenuButton_Click(object sender, EventArgs e)
        {
            m_line.Invoke();
        }

        private void Line_ModeChanged(object sender, CommandEventArgs e)
        {
            Line_Changed(sender, e);
        }

        private void Line_Changed(object sender, EventArgs e)
        {
            // Line events may arrive on another thread; Invoke runs this handler again
            // synchronously on the control's UI thread, and the early return stops the state being
            // written twice.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(Line_Changed), new object[] { sender, e });
                return;
            }
            this.buttonMenuButton.Enabled = m_line.Enabled;
            // Checked while the line is in use (the line state is not idle).
            this.buttonMenuButton.Checked = m_line.LineState != Siemens.OptiClient.DeviceService.Lines.Line.LineStates.Idle;
            this.buttonMenuButton.Text = m_line.Text;
            this.buttonMenuButton.ToolTipText = m_line.TooltipText;
            this.ToolTipText = m_line.TooltipText;
        }

        #endregion //private methods

        #region EventHandler methods
        private void buttonMenuButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void buttonMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// The panel's Click event is raised only while the inner button is enabled, which follows
        /// the line's Enabled value.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (buttonMenuButton.Enabled)
            {
                base.OnClick(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing newly created delegates works because delegates compare equal by target and
            // method; when disposing is false the line is not touched.
            if (disposing && m_line != null)
            {
                m_line.ModeChanged -= new CommandManager.CommandEventHandler(Line_ModeChanged);
                m_line.EnabledChanged -= new EventHandler(Line_Changed);
                m_line.TextChanged -= new EventHandler(Line_Changed);
                m_line.TooltipTextChanged -= new EventHandler(Line_Changed);
            }
            base.Dispose(disposing);
        }

        private void buttonMenuButton_DragStart(object obj, EventArgs e)
        {
            // The drag payload is the line encoded as an XML string tagged with the
            // PhoneDialButton source type; DoDragDrop returns only when the drag operation ends.
            Encoder msgEncoder = new Encoder(SourceTypes.PhoneDialButton);
            msgEncoder.Add(m_line);
            this.DoDragDrop(msgEncoder.ToXml(), DragDropEffects.All);
        }

        private void MenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Only the left button records a start point; other buttons leave the previous
                // position in place.
                m_MouseLeftDownPos = new Point(e.X, e.Y);
            }
        }

        private void MenuButton_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                Size dragSizeNew = new Size(Math.Abs(e.X - m_MouseLeftDownPos.X), Math.Abs(e.Y - m_MouseLeftDownPos.Y));
                // Either axis reaching the threshold starts the drag: with a 4x4 drag size, a move
                // from (10,10) to (12,15) gives (2,5), and 5 >= 4 triggers it.
                if (m_DragSize.Width <= dragSizeNew.Width || m_DragSize.Height <= dragSizeNew.Height)
                {
                    buttonMenuButton_DragStart(this, new EventArgs());
                }
            }
        }
        #endregion  //EventHandler methods    
    }
}
