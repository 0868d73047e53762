/*
 * Wraps a Buttonex in a panel that represents one Command. The command's checked, enabled and
 * tooltip changes are copied onto the inner button, and the button's clicks and mouse presses are
 * re-raised from the panel. Dragging with the left button past the system drag size starts a drag
 * that carries the command encoded as XML. The feature must be non-null, because only its image
 * load is guarded.
 */
namespace Siemens.OptiClient.Device.Features {
    using Siemens.OptiClient.Base.Interoperation;
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Device.Forward;
    using Siemens.OptiClient.Forms;
    using Siemens.Runtime;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    [LngTextAttribute(false)]
    internal class BarButton : Siemens.OptiClient.Forms.Panel {

        private Command m_feature;
        private Buttonex buttonBarButton;

        public event System.EventHandler Click;

        /// <summary>
        /// Where the last left press on the panel landed; it stays (0,0) until the first press.
        /// </summary>
        private Point m_MouseLeftDownPos = Point.Empty;
        /// <summary>
        /// Read once per instance, so a later change of the system setting is not picked up.
        /// </summary>
        private Size m_DragSize = SystemInformation.DragSize;

        public BarButton(Command feature)
        {
            //
            // buttonBarButton
            //
            buttonBarButton = new Buttonex();
            buttonBarButton.Dock = DockStyle.Fill;
            buttonBarButton.TabStop = false;
            buttonBarButton.Visible = true;
            buttonBarButton.Width = 24;
			buttonBarButton.Click += new System.EventHandler(buttonBarButton_Click);
            buttonBarButton.DragStart += new EventHandler(buttonBarButton_DragStart);
            buttonBarButton.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.buttonBarButton_QueryContinueDrag);
            buttonBarButton.MouseDown += new System.Windows.Forms.MouseEventHandler(buttonBarButton_MouseDown);
            buttonBarButton.MouseUp += new System.Windows.Forms.MouseEventHandler(buttonBarButton_MouseUp);
            //
            // DeviceBarButton 
            //
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BarButton_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BarButton_MouseDown);
            Width = 24;
            TabStop = false;
            Dock = DockStyle.Left;
            Visible = true;
            Controls.Add(buttonBarButton);

            m_feature = feature;
            // Any failure to load the image is swallowed, which leaves the button without one.
            try {
                buttonBarButton.BackImage = OptiClientSchema.LoadImage(m_feature.Id);
            } catch { }
            m_feature.CheckedChanged += new System.EventHandler(Feature_Changed);
            m_feature.EnabledChanged += new System.EventHandler(Feature_Changed);
            m_feature.TooltipTextChanged += new System.EventHandler(Feature_Changed);

            // Copies the current state once, because the handlers fire only on later changes.
            Feature_Changed(m_feature, new System.EventArgs());
        }

        public Command Feature {
            get { return m_feature; }
        }

        private void Feature_Changed(object sender, System.EventArgs e) {
            // Command events can arrive from other threads, so the update is re-posted to the UI
            // thread.
            if (InvokeRequired == true) {
                BeginInvoke(new System.EventHandler(Feature_Changed), sender, e);
                return;
            }

            buttonBarButton.Enabled = m_feature.Enabled;
            buttonBarButton.Checked = m_feature.Checked;
            buttonBarButton.ToolTipText = m_feature.TooltipText;
            ToolTipText = m_feature.TooltipText;
        }

        public Image BackImage {
            get { return buttonBarButton.BackImage; }
            set { buttonBarButton.BackImage = value; }
        }

        /// <summary>
        /// Checked and Enabled act on the inner button only. Setting them does not change the
        /// command, and the next command event overwrites them.
        /// </summary>
        public bool Checked {
            get { return buttonBarButton.Checked; }
            set { buttonBarButton.Checked = value; }
        }

        public bool Enabled
        {
            get { return buttonBarButton.Enabled; }
            set { buttonBarButton.Enabled = value; }
        }

        public string ToolTipText {
            get { return base.ToolTipText; }
            // Kept on both the inner button and the panel, matching what Feature_Changed does.
            set {
                buttonBarButton.ToolTipText = value;
                base.ToolTipText = value;
            }
        }
        private void buttonBarButton_Click(object sender, System.EventArgs e) {
            // Subscribers receive the panel, not the inner button, as sender. OnClick then runs
            // the base control's click handling as well.
            if (Click != null) {
                Click(this, e);
            }
            OnClick(e);
        }
        private void buttonBarButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            OnMouseUp(e);
        }

        private void buttonBarButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            OnMouseDown(e);
        }

        private void buttonBarButton_DragStart(object sender, EventArgs e) {
            Siemens.OptiClient.Base.Interoperation.Encoder encoder =
                new Siemens.OptiClient.Base.Interoperation.Encoder(SourceTypes.Action);
            encoder.Add(m_feature);
            // The drag payload is the XML string from an Encoder of type Action that holds just
            // this command.
            DoDragDrop(encoder.ToXml(), DragDropEffects.All);
        }

        private void buttonBarButton_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
            // Any drag loop the inner button runs itself is cancelled at its first query.
            e.Action = DragAction.Cancel;
        }

        private void BarButton_MouseMove(object sender, MouseEventArgs e) {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left) {
                Size dragDelta = new Size(Math.Abs(e.X - m_MouseLeftDownPos.X),
                    Math.Abs(e.Y - m_MouseLeftDownPos.Y));

                // Either axis reaching the threshold is enough. With a 4x4 drag size, a press at
                // (10,10) and a move to (11,14) gives a delta of 1x4, so the drag starts.
                if ((m_DragSize.Width <= dragDelta.Width) || (m_DragSize.Height <= dragDelta.Height)) {
                    buttonBarButton_DragStart(this, new System.EventArgs());
                }
            }
        }

        private void BarButton_MouseDown(object sender, MouseEventArgs e) {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left) {
                m_MouseLeftDownPos = new Point(e.X, e.Y);
            }
        }
    }
}
