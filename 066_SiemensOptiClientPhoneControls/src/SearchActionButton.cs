/*
 * Builds one clickable menu row around a docked label and turns a click, or Enter or Space, into a
 * SearchEventArgs raised through ClickEvent. Every constructor chains into the three-argument one.
 * That constructor sets up the label and wires events on both the label and the control, so either
 * surface reaches the same handlers. The other constructors only add the data a click will carry.
 * Hover and focus switch the background between a light and a dark palette, chosen by
 * IsMakeCallButton. SetBackColorButton has to run after that flag is set, because the constructors
 * paint only the light palette.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.UserDeviceService;
using Label = System.Windows.Forms.Label;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A row of the search panel's menus: its text, and on a click the action with its value (a
    /// number, an address, a group) as SearchEventArgs. A title row only opens the device list.
    /// </summary>
    public class SearchActionButton : UserControl
    {
        /// <summary>
        /// The dark palette of make-call rows: a resting colour and a lighter colour for hover and
        /// focus.
        /// </summary>
        private static readonly Color MakeCallBackColor = Color.FromArgb(82, 82, 87);
        private static readonly Color MakeCallHoverColor = Color.FromArgb(110, 110, 115);

        private readonly SearchAction _action;
        private readonly string _value;
        private readonly Participant _contact;
        /// <summary>
        /// Only the six-argument constructor changes this default, so only it can reach the
        /// MakeCall branch of Button_Click.
        /// </summary>
        private readonly MenuType _menuType = MenuType.Hamburger;
        private readonly Point _point;
        private readonly ConferenceSettingsParticipant[] _conferenceSettingsParticipant;
        private readonly string _groupTeamId;
        /// <summary>
        /// Null unless the transfer constructor got keyboard true and an owner that is a
        /// TransferFusion. In that case Button_KeyDown handles just Enter and Space and ignores the
        /// navigation keys.
        /// </summary>
        private readonly TransferFusion _owner;
        private readonly Label _label = new Label();
        private bool _isMakeCallButton = false;

        public event SearchEventHandler ClickEvent;
        public event EventHandler ButtonMouseLeaveEvent;

        public SearchActionButton(SearchAction action, string text, string value)
        {
            _action = action;
            _value = value;

            // The height is fixed; the width is left to the container.
            Height = 29;
            BackColor = Color.White;
            _label.Dock = DockStyle.Fill;
            _label.TextAlign = ContentAlignment.MiddleLeft;
            _label.Padding = new Padding(8, 0, 4, 0);
            _label.AutoEllipsis = true;
            _label.Text = text;
            _label.AccessibleName = text;
            // The label fills the whole control, so most clicks and hovers land on it; these
            // handlers send them to the same logic the control itself uses.
            _label.Click += new EventHandler(Button_Click);
            _label.MouseEnter += new EventHandler(Button_MouseEnter);
            _label.MouseLeave += new EventHandler(Button_MouseLeave);
            Controls.Add(_label);
            Click += new EventHandler(Button_Click);
            MouseEnter += new EventHandler(Button_MouseEnter);
            KeyDown += new KeyEventHandler(Button_KeyDown);
            // Keeps the text colour in step with Enabled: gray when disabled, otherwise white on
            // the dark make-call palette or black on the light one.
            EnabledChanged += delegate { _label.ForeColor = Enabled ? (_isMakeCallButton ? Color.White : Color.Black) : Color.Gray; };
            Utils.getInstance().EnableAccessibility(this);
        }

        public SearchActionButton(SearchAction action, string text, string value, Participant contact)
            : this(action, text, value)
        {
            _contact = contact;
        }

        public SearchActionButton(SearchAction action, string text, string value, Participant contact, MenuType menuType, Point point)
            : this(action, text, value, contact)
        {
            _menuType = menuType;
            _point = point;
        }

        /// <summary>
        /// A row of the make-call menus: the device it calls from and the conference's
        /// participants, if it calls a conference.
        /// </summary>
        public SearchActionButton(SearchAction action, string text, string value, DeviceInfo device, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
            : this(action, text, value)
        {
            _conferenceSettingsParticipant = conferenceSettingsParticipant;
            if (device != null)
                _label.AccessibleDescription = device.Address;
        }

        /// <summary>
        /// A row of a group or team menu.
        /// </summary>
        public SearchActionButton(SearchAction action, string text, SelectionType selectedType, string groupTeamId)
            : this(action, text, (string)null)
        {
            _groupTeamId = groupTeamId;
        }

        /// <summary>
        /// A row of the transfer popup; with keyboard the arrow, tab and escape keys move through
        /// the popup.
        /// </summary>
        public SearchActionButton(SearchAction action, string text, string value, Participant contact, Form owner, bool keyboard)
            : this(action, text, value, contact)
        {
            if (keyboard)
                _owner = owner as TransferFusion;
        }

        /// <summary>
        /// A row of the make-call menus, drawn light on dark.
        /// </summary>
        public bool IsMakeCallButton
        {
            get { return _isMakeCallButton; }
            set { _isMakeCallButton = value; }
        }

        public void SetBackColorButton()
        {
            // Applies the palette chosen by IsMakeCallButton. On a title row, each call also
            // builds a new bold Font from the label's current font.
            BackColor = _isMakeCallButton ? MakeCallBackColor : Color.White;
            _label.ForeColor = !Enabled ? Color.Gray : _isMakeCallButton ? Color.White : Color.Black;
            if (_action == SearchAction.title)
                _label.Font = new Font(_label.Font, FontStyle.Bold);
        }

        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            if (ClickEvent != null)
                ClickEvent(e);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // Disabled rows ignore keys as well as clicks, since Button_KeyDown also calls in
            // here.
            if (!Enabled)
                return;
            Trace.WriteLine("SearchActionButton, Click " + _action + " " + _value);
            SearchEventArgs args;
            // The first matching case picks the payload. Conference participants win over the
            // MakeCall menu point, which wins over a title row, and every other row carries the
            // contact, which may be null.
            if (_conferenceSettingsParticipant != null)
                args = new SearchEventArgs(_action, _value, _conferenceSettingsParticipant);
            else if (_menuType == MenuType.MakeCall)
                args = new SearchEventArgs(_action, _value, _point, _menuType);
            else if (_action == SearchAction.title)
                args = new SearchEventArgs(_action, _value, PointToScreen(new Point(Width, 0)));
            else
                args = new SearchEventArgs(_action, _value, _contact);
            // Set on every path; it stays null unless the group/team constructor was used.
            args.GroupTeamId = _groupTeamId;
            OnClickEvent(args);
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            if (Enabled)
                BackColor = _isMakeCallButton ? MakeCallHoverColor : Color.Gainsboro;
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            // Moving from the control onto its child label raises MouseLeave on the control even
            // though the pointer is still over the row. This check keeps the hover colour and
            // holds back ButtonMouseLeaveEvent in that case.
            if (RectangleToScreen(ClientRectangle).Contains(Cursor.Position))
                return;
            BackColor = _isMakeCallButton ? MakeCallBackColor : Color.White;
            if (ButtonMouseLeaveEvent != null)
                ButtonMouseLeaveEvent(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Button_MouseLeave is subscribed only on the label's MouseLeave, so the control's own
            // leave is routed through here.
            Button_MouseLeave(this, e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Keyboard focus reuses the hover highlight, which also checks Enabled.
            Button_MouseEnter(this, e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            BackColor = _isMakeCallButton ? MakeCallBackColor : Color.White;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marks Up, Down and Tab as input keys so that they raise KeyDown here instead of
            // being used for dialog navigation.
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Tab || base.IsInputKey(keyData);
        }

        private void Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Space click even without an owner. With an owner, Down and Up pass Tab and
            // Shift+Tab key strings to its SendKey, Tab calls its search-text focus method, and
            // Escape closes it.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                Button_Click(this, e);
            else if (_owner != null && e.KeyCode == Keys.Down)
                _owner.SendKey("{TAB}");
            else if (_owner != null && e.KeyCode == Keys.Up)
                _owner.SendKey("+{TAB}");
            else if (_owner != null && e.KeyCode == Keys.Tab)
                _owner.SetFocusOntbSearchText_fromTransferResult();
            else if (_owner != null && e.KeyCode == Keys.Escape)
                _owner.CloseForm();
        }
    }
}
