/*
 * Builds a clickable menu entry from an icon and a text button that share the same click, hover
 * and leave handlers, with the control wired to matching hover and leave handlers. A click calls
 * CommandsUtils.getInstance().CameraPreview() and then raises MouseClickEvent. Hover shades the
 * background Gainsboro, and leave sets it White and raises MouseOutOfMenuDialogEvent.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.PhoneControls;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public partial class CameraPreview : UserControl
    {
        /// <summary>
        /// The icon, the button and the control each raise this on leave, so one pointer exit can
        /// reach subscribers more than once.
        /// </summary>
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
        /// InitializeComponent must run first so the button exists before its designer caption is
        /// replaced with the given text.
        /// </summary>
        public CameraPreview(string l_sCameraPreviewText)
        {
            InitializeComponent();
            labelCameraPreview.Text = l_sCameraPreviewText;
            Utils.getInstance().EnableAccessibility(this);
        }

        private void labelCameraPreview_Click(object sender, EventArgs e)
        {
            // The command is issued before the event is raised, so subscribers hear of the click
            // only afterwards.
            CommandsUtils.getInstance().CameraPreview();
            OnMouseClickEvent(e);
        }

        private void labelCameraPreview_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void labelCameraPreview_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }

        private void CameraPreview_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void CameraPreview_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }
    }
}
