/*
 * A borderless, always-on-top window with no taskbar entry, placed near the bottom-right of the
 * primary screen's working area. A WinForms timer swaps its background between two colours, and a
 * click on its full-size label closes it and then opens the notification dialog. The timer is
 * disposed with the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;
using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A small window at the bottom right of the screen that blinks while a chat message waits;
    /// a click opens the notification centre.
    /// </summary>
    public class BlinkingFormForChat : Form
    {
        private static readonly string l_sNewChatText = Lng.GetString("BlinkingFormForChat", "NewChat.Text", "New chat message");
        private static readonly Color BlinkColor = Color.FromArgb(0, 120, 215);
        private static readonly Color BaseColor = Color.FromArgb(54, 61, 66);

        private readonly Timer _timerBlink = new Timer();
        private readonly Label _label = new Label();

        public BlinkingFormForChat()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(220, 40);
            BackColor = BaseColor;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Size must already be set, since Width and Height give the offset; for example, a
            // working area ending at 1920×1040 puts the 220×40 window at (1690, 990).
            Location = new Point(area.Right - Width - 10, area.Bottom - Height - 10);

            // The label fills the whole form, so every click lands on the label; the form has no
            // click handler of its own.
            _label.Dock = DockStyle.Fill;
            _label.TextAlign = ContentAlignment.MiddleCenter;
            _label.ForeColor = Color.White;
            _label.Text = l_sNewChatText;
            _label.Cursor = Cursors.Hand;
            _label.Click += new EventHandler(Label_Click);
            Controls.Add(_label);

            _timerBlink.Interval = 500;
            // Any colour other than BaseColor becomes BaseColor, and BaseColor becomes BlinkColor,
            // so the colour alternates every 500 ms.
            _timerBlink.Tick += delegate { BackColor = BackColor == BaseColor ? BlinkColor : BaseColor; };
            _timerBlink.Start();
        }

        private void Label_Click(object sender, EventArgs e)
        {
            Close();
            NotificationManager.ShowNotificationDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The label belongs to Controls, so the base disposal releases it; the timer is not a
            // control and must be disposed here.
            if (disposing)
                _timerBlink.Dispose();
            base.Dispose(disposing);
        }
    }
}
