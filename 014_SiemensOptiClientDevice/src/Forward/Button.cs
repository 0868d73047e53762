/*
 * Wraps one forward command in a draggable button that mirrors the command's checked, enabled,
 * text and tooltip state, and runs the command when clicked. The constructor subscribes one
 * handler to four change events of the command and then calls it once, so the button starts in
 * sync. Dispose removes those same four subscriptions. Dragging the button adds the command to an
 * encoder tagged as a device source, turns it into XML, and starts a drag-and-drop with that XML.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.Base.Interoperation;
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.DeviceService.Forwards;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins.Controls;
    using Siemens.Runtime;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [LngText(false)]
    public class Button : Siemens.OptiClient.Forms.Button
    {
        /// <summary>
        /// The command this button represents. It is set once in the constructor and exposed
        /// unchanged through the Forward property.
        /// </summary>
        private Siemens.OptiClient.DeviceService.Forwards.Forward forward;

        public Button(Siemens.OptiClient.DeviceService.Forwards.Forward forward)
        {
            this.InitializeComponent();
            this.forward = forward;
            base.TextAlign = ContentAlignment.MiddleLeft;
            base.BackgroundType = ButtonBackgroundTypes.Button;
            // These subscriptions are undone in Dispose. Otherwise the command's events would keep
            // referencing this control after disposal.
            this.forward.CheckedChanged += new EventHandler(this.forward_Changed);
            this.forward.EnabledChanged += new EventHandler(this.forward_Changed);
            this.forward.TextChanged += new EventHandler(this.forward_Changed);
            this.forward.TooltipTextChanged += new EventHandler(this.forward_Changed);
            // Initial sync, because the events only report later changes.
            this.forward_Changed(forward, new EventArgs());
        }

        private void Button_DragStart(object sender, EventArgs e)
        {
            Siemens.OptiClient.Base.Interoperation.Encoder encoder = new Siemens.OptiClient.Base.Interoperation.Encoder(Siemens.OptiClient.Base.Interoperation.SourceTypes.Device);
            encoder.Add(this.forward);
            base.DoDragDrop(encoder.ToXml(), DragDropEffects.All);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing works with a new delegate instance because delegates to the same method
                // on the same target compare equal.
                this.forward.CheckedChanged -= new EventHandler(this.forward_Changed);
                this.forward.EnabledChanged -= new EventHandler(this.forward_Changed);
                this.forward.TextChanged -= new EventHandler(this.forward_Changed);
                this.forward.TooltipTextChanged -= new EventHandler(this.forward_Changed);
            }
            base.Dispose(disposing);
        }

        private void forward_Changed(object sender, EventArgs e)
        {
            // Command events may come from a non-UI thread. In that case the handler re-posts
            // itself asynchronously to the control's thread with the same arguments and returns
            // without touching the control.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.forward_Changed), sender, e);
            }
            else
            {
                base.Checked = this.forward.Checked;
                base.Enabled = this.forward.Enabled;
                this.Text = this.forward.Text;
                base.ToolTipText = this.forward.TooltipText;
            }
        }

        private void ForwardButton_Click(object sender, EventArgs e)
        {
            this.forward.Invoke();
        }

        private void InitializeComponent()
        {
            this.Click += new EventHandler(this.ForwardButton_Click);
            base.DragStart += new EventHandler(this.Button_DragStart);
        }

        public Siemens.OptiClient.DeviceService.Forwards.Forward Forward
        {
            get
            {
                return this.forward;
            }
        }
    }
}
