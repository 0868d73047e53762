/*
 * Shows one line as a 24-pixel panel docked to the left and wrapping an inner button. The button
 * mirrors the line's enabled state and tooltip, and is checked whenever the line's state is not
 * Idle, refreshing on the line's change events. The panel raises the inner button's clicks and
 * mouse presses as its own. A drag puts the line, encoded as XML, into a drag-and-drop operation.
 * A drag starts from the inner button's DragStart event or when the panel sees a left-button move
 * reach the system drag size.
 */
namespace Siemens.OptiClient.Device.Lines
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Siemens.OptiClient.Base.Interoperation;
	using Siemens.OptiClient.Common.Commands;
	using Siemens.OptiClient.DeviceService.Lines;
	using Siemens.OptiClient.Device.Forward;
	using Siemens.OptiClient.Forms;
	using Siemens.OptiClient.UltraWinToolbars;
	using Siemens.Runtime;

	[Siemens.Runtime.LngTextAttribute(false)]
	internal class BarButton : Siemens.OptiClient.Forms.Panel
	{
		private Siemens.OptiClient.DeviceService.Lines.Line m_line;
		private System.Drawing.Point m_MouseLeftDownPos = System.Drawing.Point.Empty;
		/// <summary>
		/// The movement threshold for starting a drag, taken from the system setting when the
		/// control is created.
		/// </summary>
		private System.Drawing.Size m_DragSize = SystemInformation.DragSize;

		private Buttonex buttonBarButton;

		/// <summary>
		/// Occurs when a control is clicked.
		/// </summary>
		public event EventHandler Click;

		public BarButton(Siemens.OptiClient.DeviceService.Lines.Line line)
		{
			buttonBarButton = new Buttonex();
			buttonBarButton.Dock = DockStyle.Fill;
			buttonBarButton.TabStop = false;
			buttonBarButton.Visible = true;
			buttonBarButton.Width = 24;
			buttonBarButton.Click += new System.EventHandler(this.buttonBarButton_Click);
			buttonBarButton.DragStart += new System.EventHandler(this.buttonBarButton_DragStart);
			buttonBarButton.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.buttonBarButton_QueryContinueDrag);
			buttonBarButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonBarButton_MouseDown);
			buttonBarButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonBarButton_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BarButton_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BarButton_MouseDown);

			Width = 24;
			TabStop = false;
			Dock = DockStyle.Left;
			Visible = true;
			Controls.Add(buttonBarButton);

			m_line = line;

			// If the image cannot be loaded, the error is swallowed and the button shows no
			// background image.
			try
			{
				buttonBarButton.BackImage = Resources.GetImage("line.gif");
			}
			catch
			{
			}
			// Event anhängen
			m_line.EnabledChanged += new EventHandler(Line_Changed);
			m_line.TooltipTextChanged += new EventHandler(Line_Changed);
			// Mode changes go through the same refresh as enabled and tooltip changes.
			m_line.ModeChanged += new CommandManager.CommandEventHandler(Line_ModeChanged);

			// Initial sync so the button reflects the line before any event fires.
			Line_Changed(m_line, new EventArgs());
		}

        public Command Line
		{
			get { return m_line; }
		}

		private void Line_ModeChanged(object sender, CommandEventArgs e)
		{
			Line_Changed(sender, e);
		}

		private void Line_Changed(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				// A synchronous Invoke, so the thread raising the line event waits until the
				// button is refreshed.
				this.Invoke(new EventHandler(Line_Changed), new object[] {sender, e});
				return;
			}
			
			// Darstellung Aktualisieren
			buttonBarButton.Enabled = m_line.Enabled;
			// Checked while the line is in a call (the line state is not idle).
			buttonBarButton.Checked = m_line.LineState != Siemens.OptiClient.DeviceService.Lines.Line.LineStates.Idle;
			buttonBarButton.ToolTipText = m_line.TooltipText;

			ToolTipText = m_line.TooltipText;
		}

		public System.Drawing.Image BackImage
		{
			get { return buttonBarButton.BackImage; }
			set { buttonBarButton.BackImage = value; }
		}

		public bool Checked
		{
			get { return buttonBarButton.Checked; }
			set { buttonBarButton.Checked = value; }
		}

		/// <summary>
		/// This property hides the inherited one rather than overriding it. Through a BarButton
		/// reference it reads and writes the inner button, while through a Control reference the
		/// panel's own Enabled applies.
		/// </summary>
		public bool Enabled
		{
			get { return buttonBarButton.Enabled; }
			set { buttonBarButton.Enabled = value; }
		}

		public string ToolTipText
		{
			get {return base.ToolTipText;}
			set
			{
				buttonBarButton.ToolTipText = value;
				base.ToolTipText = value;
			}
		}

		private void buttonBarButton_Click(object sender, System.EventArgs e)
		{
			// Raises this class's Click event and then the inherited Click through base.OnClick.
			// Handlers attached through either type therefore see the click.
			if (Click != null)
				Click(this, e);
			base.OnClick(e);
		}

		private void buttonBarButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
		}

		private void buttonBarButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		private void buttonBarButton_DragStart(object sender, System.EventArgs e)
		{
			Siemens.OptiClient.Base.Interoperation.Encoder encoder = new Siemens.OptiClient.Base.Interoperation.Encoder(Siemens.OptiClient.Base.Interoperation.SourceTypes.BarDevice);
			encoder.Add(m_line);
			// Passes the XML string as the drag data and allows every drop effect.
			this.DoDragDrop(encoder.ToXml(), DragDropEffects.All);
		}

		private void buttonBarButton_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			// Any QueryContinueDrag raised on the inner button cancels that drag.
			e.Action = DragAction.Cancel;
		}

		private void BarButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				// The distance is measured from the last left press the panel recorded, or from
				// (0,0) if none was recorded. For example, with a press at (10,10) and a drag
				// height of 4, a move to (10,14) gives 4, which reaches the threshold and starts a
				// drag.
				Size sizDragDistance = new Size(Math.Abs(e.X - m_MouseLeftDownPos.X), Math.Abs(e.Y - m_MouseLeftDownPos.Y));
				if ((m_DragSize.Width <= sizDragDistance.Width || m_DragSize.Height <= sizDragDistance.Height))
				{
					buttonBarButton_DragStart(this, new EventArgs());
				}
			}
		}

		private void BarButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				m_MouseLeftDownPos = new Point(e.X, e.Y);
			}
		}
	}
}
