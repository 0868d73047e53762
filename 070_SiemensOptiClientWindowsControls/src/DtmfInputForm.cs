/*
 * Builds a three-column keypad below a digit display, hands each digit to the command and closes
 * itself on Esc, on losing activation or when the call is disconnected. ShowPopup must run first:
 * it stores the call and command that SendDigit uses, subscribes to the call's state changes and
 * places the form beside the owner. Closing removes that subscription again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    /// <summary>
    /// Keypad popup of a call's DTMF command: each key (or typed 0-9, * and #) sends its digit as
    /// the command's first parameter and shows it. It closes on Esc, when it loses the focus and
    /// when the call ends.
    /// </summary>
    public class DtmfInputForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Key order, read row by row into three columns; it also decides which typed characters
        /// are sent.
        /// </summary>
        private const string Keys = "123456789*0#";
        private AudioConnection m_connection;
        private Command m_command;
        private System.Windows.Forms.Label labelDigits = new System.Windows.Forms.Label();

        public DtmfInputForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            // Lets the form see typed keys before the focused button does, so OnKeyPress receives
            // them.
            KeyPreview = true;

            labelDigits.Location = new Point(4, 4);
            labelDigits.Size = new Size(3 * 36, 20);
            labelDigits.TextAlign = ContentAlignment.MiddleRight;
            labelDigits.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(labelDigits);
            for (int i = 0; i < Keys.Length; i++)
            {
                System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                button.Text = Keys[i].ToString();
                button.Name = "button" + Keys[i];
                button.TabStop = false;
                // Column is i % 3 and row is i / 3, in 36 × 30 steps below the display. E.g. '0'
                // at i = 10 lands in column 1, row 3, at (40, 118).
                button.Bounds = new Rectangle(4 + (i % 3) * 36, 28 + (i / 3) * 30, 34, 28);
                button.Click += new EventHandler(Button_Click);
                Controls.Add(button);
            }
            // Width 8 + 108 = 116 and height 32 + 120 = 152 hold the display and the four key
            // rows; ShowPopup places the form by this size.
            ClientSize = new Size(8 + 3 * 36, 32 + 4 * 30);
        }

        /// <summary>
        /// Shows the keypad for the call's command at the position beside the owner control.
        /// </summary>
        public void ShowPopup(AudioConnection connection, Command command, Control owner, System.Windows.Forms.Form formParent, PopupFormStartPositon position)
        {
            m_connection = connection;
            m_command = command;
            m_connection.StateChanged += new EventHandler(Connection_StateChanged);

            Rectangle rectOwner = owner.RectangleToScreen(owner.ClientRectangle);
            // Below and the default case align left edges, under or above the owner. Left puts the
            // form left of the owner with tops aligned. The third case puts it above with right
            // edges aligned.
            switch (position)
            {
                case PopupFormStartPositon.Below:
                    Location = new Point(rectOwner.Left, rectOwner.Bottom);
                    break;
                case PopupFormStartPositon.Left:
                    Location = new Point(rectOwner.Left - Width, rectOwner.Top);
                    break;
                case PopupFormStartPositon.STARTAT_BUTTON_ABOVE_LEFTALIGN:
                    Location = new Point(rectOwner.Right - Width, rectOwner.Top - Height);
                    break;
                default:
                    Location = new Point(rectOwner.Left, rectOwner.Top - Height);
                    break;
            }
            Show(formParent);
            Activate();
        }

        public void ClosePopup()
        {
            Close();
        }

        /// <summary>
        /// Sends the digit on the call.
        /// </summary>
        internal void SendDigit(char cDigit)
        {
            // Without a command or a parameter nothing is sent and the display stays unchanged.
            if (m_command == null || m_command.Params.Length == 0)
            {
                return;
            }
            m_command.Params[0].Value = cDigit.ToString();
            m_command.Invoke();
            // Shown only after Invoke returns, so a digit whose Invoke throws is not shown.
            labelDigits.Text += cDigit;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            SendDigit(((System.Windows.Forms.Button)sender).Text[0]);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Keys.IndexOf(e.KeyChar) >= 0)
            {
                SendDigit(e.KeyChar);
                e.Handled = true;
            }
            else if (e.KeyChar == (char)27)
            {
                // Esc arrives as character 27.
                Close();
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Clicking another window deactivates the keypad and so closes it.
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_connection != null)
            {
                // Removing a new delegate for the same method and target detaches the one added in
                // ShowPopup.
                m_connection.StateChanged -= new EventHandler(Connection_StateChanged);
            }
            base.OnFormClosed(e);
        }

        private void Connection_StateChanged(object sender, EventArgs e)
        {
            if (m_connection.State != ConnectionState.Disconnected)
            {
                return;
            }
            // The state event may arrive on another thread; Close is then posted to the form's
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Close));
            }
            else
            {
                Close();
            }
        }
    }
}
