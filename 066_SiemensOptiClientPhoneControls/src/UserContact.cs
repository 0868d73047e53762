/*
 * A 250×44 contact row that shows a rounded picture, a bold name and a number. The row raises
 * ClickEvent with a SearchAction, the contact's number and the contact. Clicks or Enter anywhere
 * on the row raise dial. When the parent is a TransferFusion, the row also gets a transfer button,
 * and optionally a call button, and arrow, Tab and Escape keys are forwarded to that owner for
 * navigation. Setting ContactInfo refreshes the labels and picture, and a row without a contact
 * raises nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;
using Label = System.Windows.Forms.Label;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A contact row of the contact pickers and the transfer popup: picture, name and number. A
    /// click on the row raises dial with the contact's number; in the transfer popup the transfer
    /// button raises transfer, and the call button (when shown) dial.
    /// </summary>
    public class UserContact : UserControl
    {
        /// <summary>
        /// These button captions are evaluated once, when the class is first used, and are shared
        /// by every row.
        /// </summary>
        private static readonly string lng_topic = "UserContact";
        private static readonly string l_sTransferText = Lng.GetString(lng_topic, "Transfer.Text", "Transfer");
        private static readonly string l_sCallText = Lng.GetString(lng_topic, "Call.Text", "Call");

        private Participant _contactInfo;
        /// <summary>
        /// This is null unless the parent is a TransferFusion. It decides whether the buttons are
        /// added and whether the navigation keys do anything.
        /// </summary>
        private readonly TransferFusion _owner;
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _name = new Label();
        private readonly Label _number = new Label();
        private readonly Button _transfer = new Button();
        private readonly Button _dial = new Button();

        public event SearchEventHandler ClickEvent;

        /// <summary>
        /// With no contact and no parent, the row has no buttons and only reacts to clicks and
        /// Enter once ContactInfo is set.
        /// </summary>
        public UserContact()
            : this(null, null, false)
        {
        }

        public UserContact(Participant contactInfo)
            : this(contactInfo, null, false)
        {
        }

        /// <summary>
        /// A row in the given parent; in the transfer popup it has a transfer button, and with
        /// showDialButton also a call button.
        /// </summary>
        public UserContact(Participant contactInfo, Control parent, bool showDialButton)
        {
            // The `as` cast yields null both for a null parent and for any other kind of control.
            _owner = parent as TransferFusion;
            Height = 44;
            Width = 250;
            BackColor = Color.White;

            _picture.Location = new Point(4, 6);
            _picture.Size = new Size(32, 32);
            _picture.BackgroundImageLayout = ImageLayout.Stretch;
            _name.Location = new Point(42, 4);
            _name.Size = new Size(130, 18);
            _name.AutoEllipsis = true;
            _name.Font = new Font(_name.Font, FontStyle.Bold);
            _number.Location = new Point(42, 22);
            _number.Size = new Size(130, 18);
            _number.AutoEllipsis = true;
            Controls.Add(_picture);
            Controls.Add(_name);
            Controls.Add(_number);

            if (_owner != null)
            {
                AddButton(_transfer, l_sTransferText, SearchAction.transfer);
                if (showDialButton)
                    AddButton(_dial, l_sCallText, SearchAction.dial);
            }

            // Click and hover are wired on the row and each label and picture, because a click on
            // a child doesn't raise the row's Click. The transfer and call buttons are left out so
            // that their clicks raise only their own action.
            foreach (Control control in new Control[] { this, _picture, _name, _number })
            {
                control.Click += delegate { RaiseClick(SearchAction.dial); };
                control.MouseEnter += delegate { BackColor = Color.Gainsboro; };
                // MouseLeave also fires when the cursor moves from the row onto one of its
                // children. Checking the cursor against the row's screen rectangle keeps the
                // highlight until the cursor really leaves the row.
                control.MouseLeave += delegate { if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) BackColor = Color.White; };
            }
            KeyDown += new KeyEventHandler(UserContact_KeyDown);
            // This is assigned last, after the labels and picture exist. A null contact leaves
            // them empty.
            ContactInfo = contactInfo;
        }

        /// <summary>
        /// The contact shown; setting it shows its picture, name and number again.
        /// </summary>
        public Participant ContactInfo
        {
            get { return _contactInfo; }
            set
            {
                _contactInfo = value;
                // A null contact is stored, so clicks are ignored, but the name, number and
                // picture already shown stay as they are.
                if (value == null)
                    return;
                _name.Text = value.DisplayName;
                _number.Text = value.Dial;
                // The contact's image is shown cut to a circle. A contact without an image clears
                // the picture.
                _picture.BackgroundImage = value.Image == null ? null : Utils.getInstance().OvalImage(value.Image);
            }
        }

        private void AddButton(Button button, string text, SearchAction action)
        {
            button.Text = text;
            button.Size = new Size(60, 24);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Controls.Count - 3 is the number of buttons already added, because the picture, name
            // and number are added first. In a 250-wide row, the transfer button lands at x = 250
            // - 4 - 64 = 182 and the call button at 250 - 4 - 128 = 118. The right anchor keeps
            // both at the right edge when the width changes.
            button.Location = new Point(Width - 4 - (Controls.Count - 3 + 1) * 64, 10);
            button.Click += delegate { RaiseClick(action); };
            Controls.Add(button);
        }

        private void RaiseClick(SearchAction action)
        {
            // Without a contact there is no number to dial, so nothing is traced or raised.
            if (_contactInfo == null)
                return;
            Trace.WriteLine("UserContact, Click " + action + " " + _contactInfo.DisplayName);
            if (ClickEvent != null)
                ClickEvent(new SearchEventArgs(action, _contactInfo.Dial, _contactInfo));
        }

        /// <summary>
        /// Reporting Up, Down and Tab as input keys sends them to KeyDown instead of letting the
        /// form use them to move focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Tab || base.IsInputKey(keyData);
        }

        /// <summary>
        /// Enter dials in any parent. The other keys work only inside a TransferFusion: Down and Up
        /// pass Tab and Shift+Tab (in SendKeys notation, where + stands for Shift) to move between
        /// rows, Tab returns focus to the search text, and Escape closes the popup.
        /// </summary>
        private void UserContact_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                RaiseClick(SearchAction.dial);
            else if (_owner != null && e.KeyCode == Keys.Down)
                _owner.SendKey("{TAB}");
            else if (_owner != null && e.KeyCode == Keys.Up)
                _owner.SendKey("+{TAB}");
            else if (_owner != null && e.KeyCode == Keys.Tab)
                _owner.SetFocusOntbSearchText_fromUserContact();
            else if (_owner != null && e.KeyCode == Keys.Escape)
                _owner.CloseForm();
        }
    }
}
