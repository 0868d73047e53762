/*
 * Makes a command button blink while its command is checked. A 500 ms timer toggles the button
 * between blank and its saved image and text. Unchecking drops the timer and restores that saved
 * look, and Dispose unsubscribes and stops blinking.
 */
namespace Siemens.OptiClient.Device.Features {
    using Siemens.OptiClient.DeviceService.Actions;
    using Siemens.OptiClient.Forms;
    using Siemens.Runtime;
    using System;
    using Action = Siemens.OptiClient.DeviceService.Actions.Action;

    [LngTextAttribute(false)]
    internal class ActionButton : CommandButton {
        private System.Windows.Forms.Timer m_timerBlink;
        private System.Drawing.Image m_TempImage;
        private string m_sTempText;

        public ActionButton(Action action)
            : base(action) {
            if (Command != null) {
                Command.CheckedChanged += new System.EventHandler(Command_CheckedChanged);
            }
            // Captured before any blinking starts, so every restore and every tick returns to
            // these values.
            m_TempImage = BackImage;
            m_sTempText = Text;
            // Applies the initial state, so a command that is already checked blinks at once.
            Command_CheckedChanged(null, new System.EventArgs());
        }

        private void Command_CheckedChanged(object sender, System.EventArgs e) {
            // CheckedChanged may be raised off the UI thread, so the handler re-posts itself there
            // before touching the timer or the control.
            if (InvokeRequired == true) {
                BeginInvoke(new System.EventHandler(Command_CheckedChanged), sender, e);
                return;
            }

            if (Command != null && Command.Checked == true) {
                // Repeated checked notifications keep the one running timer instead of stacking
                // new ones.
                if (m_timerBlink == null) {
                    m_timerBlink = new System.Windows.Forms.Timer();
                    m_timerBlink.Tick += new System.EventHandler(TimerBlink_Tick);
                    m_timerBlink.Interval = 500;
                    m_timerBlink.Enabled = true;
                }
            } else {
                if (m_timerBlink != null) {
                    m_timerBlink.Enabled = false;
                    m_timerBlink = null;
                }
                BackImage = m_TempImage;
                Text = m_sTempText;
            }
        }

        protected override void Dispose(bool disposing) {
            if (Command != null) {
                Command.CheckedChanged -= new System.EventHandler(Command_CheckedChanged);
            }
            if (m_timerBlink != null) {
                m_timerBlink.Enabled = false;
                m_timerBlink = null;
            }
            base.Dispose(disposing);
        }

        private void TimerBlink_Tick(object sender, System.EventArgs e) {
            // Blank is detected by both values being empty. With 500 ms ticks, the button shows
            // and hides once per second.
            if (BackImage == null && Text == "") {
                BackImage = m_TempImage;
                Text = m_sTempText;
            } else {
                BackImage = null;
                Text = "";
            }
        }
    }
}
