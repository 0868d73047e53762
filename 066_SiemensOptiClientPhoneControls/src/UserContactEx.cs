/*
 * Shows one Participant as a clickable contact tile and raises events when the user asks to dial,
 * add to the action bar or pick a menu action. The constructor moves the designer-built children
 * into one of three layouts (0 default 164x60 row, 1 compact 34-pixel row, 2 a 90x100 tile). It
 * also reparents the overlay icons onto the name label or picture, then fills everything in
 * through ContactInfo. Every mouse enter, hover or leave restarts one 200 ms System.Timers.Timer.
 * When the timer fires, UpdateComponent switches to the UI thread and shows the action icons and
 * underline only while the cursor is inside the control, restarting the timer to poll again.
 * Arrow, Tab, Return and Escape keys go to the owning ContactSearchControl, and Alt shortcuts on
 * buttonNav dial, chat or mail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls.Properties;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.UserDeviceService;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class UserContactEx : UserControl
    {
        /// <summary>
        /// Every Lng.GetString call below passes this topic, a key and an English text.
        /// </summary>
        private static readonly string lng_topic = "UserContactEx";
        /// <summary>
        /// Tooltip of the hamburger icon, set at the end of SetContactInfo.
        /// </summary>
        private static readonly string ucOptionsText = Siemens.Runtime.Lng.GetString(lng_topic, "ucOptions.Text", "Communication options");
        private static readonly string l_stoolTipAddToActionBarText = Siemens.Runtime.Lng.GetString(lng_topic, "toolTipAddToActionBarSearch.Text", "Add to action bar");
        /// <summary>
        /// The four Call...Text strings start the makeCall tooltip, one for each number
        /// SetContactInfo may pick, in Business, Mobile, Home, Video order.
        /// </summary>
        private static readonly string CallWorkPhoneText = Siemens.Runtime.Lng.GetString(lng_topic, "CallWorkPhone.Text", "Call Work phone");
        private static readonly string CallMobilePhoneText = Siemens.Runtime.Lng.GetString(lng_topic, "CallMobilePhone.Text", "Call Mobile phone");
        private static readonly string CallHomePhoneText = Siemens.Runtime.Lng.GetString(lng_topic, "CallHomePhone.Text", "Call Home phone");
        private static readonly string CallVideoPhoneText = Siemens.Runtime.Lng.GetString(lng_topic, "CallVideoPhone.Text", "Call Video phone");
        /// <summary>
        /// Owning search control; while it is null, ProcessCmdKey skips all of its own key handling
        /// and the name click closes no form.
        /// </summary>
        private ContactSearchControl _contactSearchControl = null;
        /// <summary>
        /// Number used by dial and add-to-board events: the first non-empty of Business, Mobile,
        /// Home and Video. When all are empty, makeCall is hidden and UpdateComponent never shows
        /// it.
        /// </summary>
        private string _dialnumber;
        /// <summary>
        /// Tooltip for makeCall: the matching label, a line break, then the number.
        /// </summary>
        private string _dialnumberToolTip;
        /// <summary>
        /// True for a conference participant. The hamburger then takes add2Board's place,
        /// UpdateComponent leaves makeCall and add2Board alone, and the muted badge can appear on
        /// load.
        /// </summary>
        private bool _isParticipantConference = false;
        /// <summary>
        /// Acts on the picture and text colors only together with _isParticipantConference. It is
        /// also the starting muted value handed to the hamburger menu.
        /// </summary>
        private bool _showGrayed = false;
        /// <summary>
        /// 0 keeps the designer layout, 1 is the compact search row, 2 is the list tile; also
        /// consulted for tooltips and fonts.
        /// </summary>
        private int _layout = 0;

        /// <summary>
        /// Let SetContactInfo and UpdateComponent re-post themselves onto the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void SetContactInfoDelegate();
        private delegate void UpdateComponentDelegate();

        /// <summary>
        /// Participant being shown; assign it through ContactInfo so the display is refreshed.
        /// </summary>
        private Participant _contactInfo = null;        
        /// <summary>
        /// Read only in UserContactEx_Load and hamburger_Click, so changing Muted after load does
        /// not toggle the badge by itself.
        /// </summary>
        private bool _muted = false;        
        /// <summary>
        /// Created on the first mouse event; with no SynchronizingObject its Elapsed runs on a
        /// thread-pool thread, which is why UpdateComponent marshals back.
        /// </summary>
        private System.Timers.Timer _tmrDelayUpdateComponent;
        /// <summary>
        /// Milliseconds between the last mouse event and the hover-state refresh.
        /// </summary>
        private const int DelayUpdateComponentTimeout = 200;              

        private IUserProfiles _userProfiles = null;
        /// <summary>
        /// Resolved from PluginManager on first use and cached; a null result is not cached, so the
        /// lookup repeats on the next access.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                }

                return _userProfiles;
            }
        }

        private Siemens.OptiClient.UserDeviceService.UserDeviceService _userDeviceService = null;
        /// <summary>
        /// Resolved and cached the same way as userProfiles, including retrying while the lookup
        /// returns null.
        /// </summary>
        private Siemens.OptiClient.UserDeviceService.UserDeviceService UserDeviceService
        {
            get
            {
                if (_userDeviceService == null)
                {
                    _userDeviceService = (Siemens.OptiClient.UserDeviceService.UserDeviceService)PluginManager.GetService(typeof(Siemens.OptiClient.UserDeviceService.UserDeviceService));
                }

                return _userDeviceService;
            }
        }

        /// <summary>
        /// Only at run time does it apply the layout, keep the search control and, when a
        /// participant is given, fill it in and reparent the overlay icons. Layout 1 shrinks to
        /// 164x34 and hides the picture and company line. Layout 2 becomes a 90x100 tile with the
        /// name centered under the picture and the separator lines hidden. Any other value keeps
        /// the designer layout.
        /// </summary>
        public UserContactEx(Participant contactInfo, ContactSearchControl contactSearchControl, bool isParticipantConference = false, bool showGrayed = false, int layout = 0)
        {     
            InitializeComponent();

            // In the designer only InitializeComponent runs, so the design surface shows the
            // default layout without reaching services or data.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
            }
            else
            {
                // As a child of the picture, the muted badge's transparent background shows the
                // picture, and its location (10,7) is measured inside the picture.
                pictureboxMuted.Parent = UserImage;

                _layout = layout;
                if (_layout == 1)
                {
                    #region Exchange Search Layout
                    // Compact row: picture hidden, name moved left to x=30 beside a larger 22x22
                    // presence icon.
                    Size = new Size(164, 34);

                    contactName.Location = new Point(30, 1);
                    contactName.Padding = new Padding(0);
                    contactName.Size = new Size(130, 32);
                    
                    contactCompany.Location = new Point(2, 12);
                    contactCompany.Visible = false;

                    tellMeWhenNotification.Location = new Point(0, 0);
                    
                    UserPresence.Location = new Point(6, 6);
                    UserPresence.Size = new Size(22, 22);
                    
                    hamburger.Location = new Point(71, 1);
                    makeCall.Location = new Point(42,1);
                    UserImage.Location = new Point(9, -5);
                    UserImage.Visible = false;
                    add2Board.Location = new Point(100, 1);

                    // Separators move to fit the 34-pixel height.
                    panelHorizontalLine.Location = new Point(0, 33);
                    panelVerticalLine.Size = new Size(1, 34);
                    #endregion
                }
                else if (_layout == 2)
                {
                    #region Exchange List Layout
                    // Tile layout; icons anchored only to Top keep their horizontal position
                    // relative to the tile's center when it is resized.
                    Size = new Size(90, 100);
                   
                    tellMeWhenNotification.Location = new Point(11, 11);
                    UserPresence.Location = new Point(29, 29);
                    // The name sits under the picture in a 90x45 area with top-center alignment;
                    // UpdateComponent later swaps between this regular condensed font and an
                    // underlined one.
                    contactName.Font = new Font("Segoe Condensed", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    contactName.Location = new Point(0, 55);
                    contactName.Size = new Size(90,45);
                    contactName.Padding = new Padding(0);
                    contactName.TextAlign = ContentAlignment.TopCenter;
                    contactCompany.Size = new Size(31, 18);
                    contactCompany.Visible = false;
                    contactNameFormat.Anchor = AnchorStyles.Top;
                    contactNameFormat.Location = new Point(45, 19);
                    // contactNameFormat is passed to CreateEllipsis in UpdateComponent and its
                    // width is copied to the company label while hovering.
                    contactNameFormat.Size = new Size(0, 18);
                    tellMeWhenNotification.Anchor = AnchorStyles.Top;
                    UserPresence.Anchor = AnchorStyles.Top;
                    hamburger.Anchor = AnchorStyles.Top;
                    hamburger.Location = new Point(30, 5);
                    makeCall.Anchor = AnchorStyles.Top;
                    makeCall.Location = new Point(2, 5);
                    UserImage.Anchor = AnchorStyles.Top;
                    UserImage.Location = new Point(24, 12);

                    add2Board.Anchor = AnchorStyles.Top;
                    add2Board.Location = new Point(58, 5);

                    panelHorizontalLine.Location = new Point(0, 99);
                    panelHorizontalLine.Size = new Size(90, 1);
                    // Both separators are hidden in the tile layout.
                    panelHorizontalLine.Visible = false;
                    panelVerticalLine.Location = new Point(89, 0);
                    panelVerticalLine.Visible = false;
                    #endregion
                }

                if (contactSearchControl != null)
                {
                    _contactSearchControl = contactSearchControl;
                }

                // Without a participant nothing is filled in and the icons keep their designer
                // parents and visibility.
                if (contactInfo != null)
                {
                    // Keep this information locally so that we know what to display
                    this._isParticipantConference = isParticipantConference;
                    // Both flags must be stored before ContactInfo is assigned, because its setter
                    // runs SetContactInfo, which reads them.
                    _showGrayed = showGrayed;
                    ContactInfo = contactInfo;

                    // in Layout ExchangeSearch, the TellMeWhenNotification has to be added to the UserPresence for correct sizing etc.
                    if (_layout == 1)
                    {
                        tellMeWhenNotification.Parent = UserPresence;
                    } 
                    else
                    {
                        // Here the presence and notification icons overlay the picture. Their
                        // coordinates become relative to it, so presence at (29,29) in a 42x42
                        // picture sits near its lower-right corner.
                        tellMeWhenNotification.Parent = UserImage;
                        UserPresence.Parent = UserImage;
                    }

                    // As children of the name label, the company line and action icons draw over
                    // its transparent background, and their locations are relative to it.
                    contactCompany.Parent = this.contactName;
                    makeCall.Parent = this.contactName;
                    hamburger.Parent = this.contactName;
                    add2Board.Parent = this.contactName;

                    // Action icons start hidden; UpdateComponent shows them while the cursor is
                    // over the control.
                    makeCall.Visible = false;
                    hamburger.Visible = false;
                    add2Board.Visible = false;
                    
                    // If participant on video conference then we change hamburger position
                    if (_isParticipantConference)
                    {                        
                        // Only the hamburger is shown for a conference participant, so it moves to
                        // add2Board's slot. contactNameFormat widens by the two other icons'
                        // widths: 30+30=60 pixels with designer sizes.
                        hamburger.Location = add2Board.Location;
                        contactNameFormat.Width += makeCall.Width + add2Board.Width;
                    }

                    // Keeps the company label beneath the action icons that share the name label
                    // as parent.
                    contactCompany.SendToBack();
                }

                // buttonNav fills the control behind all other children and takes focus, so the
                // Alt shortcuts in buttonNav_KeyDown arrive there.
                buttonNav.TabStop = true;
            }
        }

        /// <summary>
        /// Raised by makeCall, the Alt+C and Alt+O shortcuts and every hamburger menu action;
        /// SearchEventHandler passes only the arguments, not the sender.
        /// </summary>
        public event SearchEventHandler ClickEvent;
        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        /// <summary>
        /// Raised only by a left click on add2Board, with the group action, the chosen number and
        /// the participant.
        /// </summary>
        public event SearchEventHandler ClickAdd2BoardEvent;
        protected virtual void OnClickAdd2BoardEvent(SearchEventArgs e)
        {
            if (ClickAdd2BoardEvent != null)
            {
                ClickAdd2BoardEvent(e);
            }
        }

        /// <summary>
        /// Raised after the menu's Show returns with the menu visible; HamburgerMenuClosed follows
        /// when that form closes.
        /// </summary>
        public event EventHandler<EventArgs> HamburgerMenuOpened;
        protected virtual void OnHamburgerMenuOpened(EventArgs e)
        {
            if (HamburgerMenuOpened != null)
            {
                HamburgerMenuOpened(this, e);
            }
        }

        public event EventHandler<EventArgs> HamburgerMenuClosed;
        protected virtual void OnHamburgerMenuClosed(EventArgs e)
        {
            if (HamburgerMenuClosed != null)
            {
                HamburgerMenuClosed(this, e);
            }
        }

        /// <summary>
        /// Assigning a participant refreshes every display element; assigning null only clears the
        /// field and leaves the old texts and images on screen.
        /// </summary>
        public Participant ContactInfo
        {
            get { return _contactInfo; }
            set
            {
                _contactInfo = value;
                if (_contactInfo != null)
                {
                    SetContactInfo();
                }
            }
        }

        public bool Muted
        {
            get { return _muted; }
            set { _muted = value; }
        }

        /// <summary>
        /// Fills name, accessibility texts, picture, presence, company, dial number and all
        /// tooltips from _contactInfo. Off the UI thread it re-posts itself and returns at once, so
        /// the control is not yet filled when the call returns. The posted call reads _contactInfo
        /// only when it runs.
        /// </summary>
        private void SetContactInfo()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetContactInfoDelegate(SetContactInfo));
            }
            else if (_contactInfo != null)
            {
                this.contactName.Text = _contactInfo.DisplayName;
                this.contactName.AccessibleName = _contactInfo.DisplayName;
                this.contactName.AccessibleDescription = _contactInfo.DisplayName;

                // A grayed conference participant gets the oval picture passed through
                // DisabledImage, gray name and company text and the usual background; everyone
                // else gets just the oval picture.
                if (_showGrayed && _isParticipantConference)
                {
                    this.UserImage.BackgroundImage = Utils.getInstance().OvalImage(_contactInfo.Image); 
                    
                    this.UserImage.BackgroundImage = Utils.getInstance().DisabledImage(this.UserImage.BackgroundImage);
                    
                    this.contactName.ForeColor = Color.DarkGray;
                    this.contactCompany.ForeColor = Color.DarkGray;
                    this.BackColor = Color.FromArgb(249, 249, 249);

                }
                else
                {
                    this.UserImage.BackgroundImage = Utils.getInstance().OvalImage(_contactInfo.Image);
                }

                this.UserPresence.BackgroundImage = _contactInfo.GetPresenceImageContact();

                this.contactCompany.Text = _contactInfo.GetCompanyDetails();
                this.contactCompany.TabStop = false;

                // Example: Business empty and Mobile set gives the mobile number with the Call
                // Mobile phone tooltip. If all four are empty, the tooltip still names Video with
                // an empty number.
                _dialnumber = _contactInfo.Business;
                _dialnumberToolTip = CallWorkPhoneText + "\n" + _dialnumber;
                if (string.IsNullOrEmpty(_dialnumber))
                {
                    _dialnumber = _contactInfo.Mobile;
                    _dialnumberToolTip = CallMobilePhoneText + "\n" + _dialnumber;
                    if (string.IsNullOrEmpty(_dialnumber))
                    {
                        _dialnumber = _contactInfo.Home;
                        _dialnumberToolTip = CallHomePhoneText + "\n" + _dialnumber;
                        if (string.IsNullOrEmpty(_dialnumber))
                        {
                            _dialnumber = _contactInfo.Video;
                            _dialnumberToolTip = CallVideoPhoneText + "\n" + _dialnumber;
                        }
                    }
                }

                if (string.IsNullOrEmpty(_dialnumber))
                {
                    // Without number you cannot make a call
                    makeCall.Hide();
                }

                // RemoveAll drops tooltips from an earlier participant; ShowAlways lets them
                // appear even when the containing form is not active.
                toolTip.RemoveAll();
                toolTip.ShowAlways = true;
                
                // Without a company the tooltip leaves out the company line
                if (string.IsNullOrEmpty(contactCompany.Text))
                {
                    // Name and presence text go on separate lines, plus the company as a third
                    // line when present. The presence icon gets the tooltip only in layout 1,
                    // where the picture is hidden.
                    toolTip.SetToolTip(contactName, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText());

                    toolTip.SetToolTip(UserImage, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText());

                    if (_layout == 1)
                    {
                        toolTip.SetToolTip(UserPresence, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText()); 
                    }
                }
                else
                {
                    toolTip.SetToolTip(contactName, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText()
                        + "\n" + contactCompany.Text);

                    toolTip.SetToolTip(UserImage, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText()
                        + "\n" + contactCompany.Text);

                    if (_layout == 1)
                    {
                        toolTip.SetToolTip(UserPresence, _contactInfo.DisplayName
                        + "\n" + _contactInfo.GetPresenceStateText()
                        + "\n" + contactCompany.Text);
                    }
                }
                // The action icons get their tooltips whether or not they are currently visible.
                toolTip.SetToolTip(makeCall, _dialnumberToolTip);
                toolTip.SetToolTip(hamburger, ucOptionsText);
                toolTip.SetToolTip(add2Board, l_stoolTipAddToActionBarText);
            }
        }

        /// <summary>
        /// Assigns Visible only when the state actually changes.
        /// </summary>
        public void SetTellMeWhenNotification(bool enable)
        {
            if (this.tellMeWhenNotification.Visible != enable) this.tellMeWhenNotification.Visible = enable;
        }

        #region Events
        /// <summary>
        /// Unless the control is grayed, the oval picture is rebuilt on every Enabled change. A
        /// disabled conference participant then gets the disabled variant, and re-enabling restores
        /// the plain picture. Grayed controls keep the image set by SetContactInfo.
        /// </summary>
        private void UserContactEx_EnabledChanged(object sender, EventArgs e)
        {
            if (!_showGrayed)
            {
                UserImage.BackgroundImage = Utils.getInstance().OvalImage(_contactInfo.Image);

                if (_isParticipantConference)
                {
                    if (!this.Enabled)
                    {
                        this.UserImage.BackgroundImage = Utils.getInstance().DisabledImage(this.UserImage.BackgroundImage);
                    }                
                }
            }
        }

        /// <summary>
        /// MouseEnter and MouseHover of every part land here. The icon under the pointer gets its
        /// hover image and the other two their normal image, then a refresh of the hover state is
        /// scheduled.
        /// </summary>
        private void UserButton_MouseHover(object sender, EventArgs e)
        {
            if (sender.Equals(this.hamburger))
                this.hamburger.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.HamburgerHover;
            else
                this.hamburger.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.Hamburger;

            if (sender.Equals(this.makeCall))
                this.makeCall.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.makeCallHover;
            else
                this.makeCall.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;

            if (sender.Equals(this.add2Board))
                this.add2Board.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.add2BoardHover;
            else
                this.add2Board.Image = Siemens.OptiClient.PhoneControls.Properties.Resources.add2Board;
            
            UpdateComponentDelay();
        }

        /// <summary>
        /// Only schedules the refresh; UpdateComponent then decides from the cursor position, not
        /// from which event came last.
        /// </summary>
        private void UserButton_MouseLeave(object sender, EventArgs e)
        {
            UpdateComponentDelay();
        }

        /// <summary>
        /// Stops and restarts the single shared timer, so a burst of mouse events produces one
        /// refresh 200 ms after the last of them. AutoReset stays at its default of true.
        /// </summary>
        private void UpdateComponentDelay()
        {
            if (_tmrDelayUpdateComponent != null) _tmrDelayUpdateComponent.Stop();
            if (_tmrDelayUpdateComponent == null)
            {
                _tmrDelayUpdateComponent = new System.Timers.Timer();
                _tmrDelayUpdateComponent.Elapsed += new ElapsedEventHandler(_tmrUpdateComponent_Elapsed);
                _tmrDelayUpdateComponent.Interval = DelayUpdateComponentTimeout;
            }
            _tmrDelayUpdateComponent.Start();
        }

        /// <summary>
        /// Runs on a timer thread. UpdateComponent posts itself to the UI thread, and this Stop
        /// keeps the auto-resetting timer from firing again unless UpdateComponent restarts it.
        /// </summary>
        private void _tmrUpdateComponent_Elapsed(object sender, EventArgs e)
        {
            UpdateComponent();
            if (_tmrDelayUpdateComponent != null) _tmrDelayUpdateComponent.Stop();
        }

        /// <summary>
        /// Disabled: action icons hidden (only the hamburger for a conference participant), plain
        /// font, full name and company. Enabled with the cursor inside: hamburger shown, makeCall
        /// only with a number, add2Board only when IsUCV11OrHigher is false, underlined font,
        /// highlight color, shortened name and timer restarted. Otherwise the same as disabled.
        /// </summary>
        private void UpdateComponent()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateComponentDelegate(UpdateComponent));
            }
            else if (!this.IsDisposed)
            {
                // Reached only while the control is not disposed, because a posted timer refresh
                // can arrive after disposal.
                if (!Enabled)
                {
                    hamburger.Hide();
                    if (!_isParticipantConference)
                    {
                        makeCall.Hide();
                        add2Board.Hide();
                    }

                    if (_layout == 2)
                    {
                        // Layout 2 changes only the font; other layouts also reset the background
                        // to 249,249,249.
                        contactName.Font = new Font("Segoe Condensed", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }
                    else
                    {
                        contactName.Font = new Font("Segoe UI", 10.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                        BackColor = Color.FromArgb(249, 249, 249);
                    }
                    contactName.Text = _contactInfo.DisplayName;
                    contactCompany.Text = _contactInfo.GetCompanyDetails();
                    // The company label takes the name label's width again, replacing the
                    // contactNameFormat width used while hovering.
                    contactCompany.Width = contactName.Width;
                    
                }
                else if (this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                {
                    // The test maps DisplayRectangle to screen coordinates, so the cursor also
                    // counts as inside while over a child control.
                    hamburger.Show();
                    if (!_isParticipantConference)
                    {
                        if (!string.IsNullOrEmpty(_dialnumber)) makeCall.Show();
                        if (!Utils.getInstance().IsUCV11OrHigher())
                        {
                            add2Board.Show();
                        }
                    }

                    if (_layout == 2)
                    {
                        contactName.Font = new Font("Segoe Condensed", 11.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
                    }
                    else
                    {
                        contactName.Font = new Font("Segoe UI", 10.25f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
                        BackColor = System.Drawing.Color.Gainsboro;
                    }

                    // While hovering, the name is shortened with path-style ellipsis by
                    // CreateEllipsis using contactNameFormat, and the company label takes that
                    // label's width.
                    contactName.Text = Siemens.Windows.Forms.Utils.CreateEllipsis(_contactInfo.DisplayName, contactNameFormat, Siemens.Windows.Forms.Utils.EllipsisFormat.Path);
                    contactCompany.Width = contactNameFormat.Width;

                    // This restart keeps polling the cursor every 200 ms; the loop ends on the
                    // first tick that finds the cursor outside or the control disabled.
                    this.UpdateComponentDelay();

                }
                else
                {
                    // Cursor outside: icons hidden and name and company restored, as in the
                    // disabled case.
                    hamburger.Hide();
                    if (!_isParticipantConference)
                    {
                        makeCall.Hide();
                        add2Board.Hide();
                    }

                    if (_layout == 2)
                    {
                        contactName.Font = new Font("Segoe Condensed", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }
                    else
                    {
                        contactName.Font = new Font("Segoe UI", 10.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                        BackColor = Color.FromArgb(249, 249,249);
                    }
                    contactName.Text = _contactInfo.DisplayName;
                    contactCompany.Text = _contactInfo.GetCompanyDetails();
                    contactCompany.Width = contactName.Width;
                }
            }
        }

        /// <summary>
        /// Remembers whether the last arrow key moved focus forward; the next Tab then gets normal
        /// processing, while any other Tab returns focus to the search text box.
        /// </summary>
        bool Key_Down_Pressed = false;
        
        /// <summary>
        /// Only active with a search control. Return opens the extended view for a contact with an
        /// external id, closes the form in search-or-dial mode, then falls through. Down/Right and
        /// Up/Left send Tab or Shift+Tab and consume the key. Escape closes the form and falls
        /// through. Fall-through paths clear Key_Down_Pressed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_contactSearchControl != null)
            {
                if (keyData == Keys.Return)
                {
                    Trace.WriteLine("UserContactEx, ProcessCmdKey: " + _contactInfo.DisplayName);
                    if (_contactInfo.Contact.ExternalId != null)
                    {
                        OpenExtendedView("contacts&" + _contactInfo.Contact.ExternalId); // Show the person on extended mode
                        if (_contactSearchControl.isSearchOrDial)
                        {
                            _contactSearchControl.CloseForm();
                        }
                    }
                }

                if (keyData == (Keys.Down) || keyData == (Keys.Right))
                {
                    // Select next Control
                    Trace.WriteLine("UserContactEx, ProcessCmdKey - Tab");
                    // The string uses SendKeys notation, where + stands for Shift.
                    _contactSearchControl.SendKey("{TAB}");
                    Key_Down_Pressed = true;   //To be able to return to which control
                    return true;
                }

                if (keyData == (Keys.Up) || keyData == (Keys.Left))
                {
                    // Select previous Control
                    Trace.WriteLine("UserContactEx, ProcessCmdKey - Shift + Tab");
                    _contactSearchControl.SendKey("+{TAB}");
                    Key_Down_Pressed = false;  //To be able to return to which control
                    return true;
                }

                if (keyData == (Keys.Tab))
                {
                    Trace.WriteLine("UserContactEx, ProcessCmdKey - Tab pressed");
                    // Example: Down sets the flag, so the next Tab moves on normally; a Tab with
                    // no arrow key before it jumps back to the search text.
                    if (Key_Down_Pressed)
                    {
                        Key_Down_Pressed = false;
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                    else
                    {
                        Key_Down_Pressed = false;
                        _contactSearchControl.SetFocusOntbSearchText();
                        return true;
                    }
                }

                if (keyData == Keys.Escape)
                {
                    _contactSearchControl.CloseForm();
                }
            }
            Key_Down_Pressed = false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A left click raises ClickEvent with the dial action, the chosen number, a screen point
        /// and MenuType.MakeCall. The point is the control's top edge, shifted right by the company
        /// label's right edge. Other mouse buttons do nothing.
        /// </summary>
        private void makeCall_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("UserContactEx, makeCall_Click " + _contactInfo.DisplayName);

            var ev = (MouseEventArgs)e;

            if (ev.Button == System.Windows.Forms.MouseButtons.Left)
            {
                OnClickEvent(new SearchEventArgs(SearchAction.dial,
                        _dialnumber,new Point(this.PointToScreen(Point.Empty).X + this.contactCompany.Right, 
                        this.PointToScreen(Point.Empty).Y), MenuType.MakeCall));
            }
        }

        /// <summary>
        /// Opens a new HamburgerMenu beside the control on each click. The muted flag passed is
        /// _showGrayed, or false when Muted is set: grayed and muted gives false, grayed and not
        /// muted gives true. The location given to the constructor is 20 pixels lower than the one
        /// assigned next, which fixFormLocation then adjusts.
        /// </summary>
        private void hamburger_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("UserContactEx, hamburger_Click " + _contactInfo.DisplayName);

            bool isAlreadyMuted = _showGrayed;

            if (_muted)
            {
                isAlreadyMuted = false;
            }

            HamburgerMenu hamburgermenu = new HamburgerMenu(ContactInfo,
                    new Point(this.PointToScreen(Point.Empty).X + this.contactCompany.Right,
                    this.PointToScreen(Point.Empty).Y + 20),
                    _isParticipantConference, isAlreadyMuted);

            hamburgermenu.Location = new Point(this.PointToScreen(Point.Empty).X + this.contactCompany.Right,
                    this.PointToScreen(Point.Empty).Y);

            Utils.getInstance().fixFormLocation(hamburgermenu, true);  //Avoid the outside border

            // Menu actions are forwarded through ClickEvent, and closing the menu raises
            // HamburgerMenuClosed.
            hamburgermenu.HamburgerMenuEvent += new SearchEventHandler(hamburger_HamburgerMenuEvent);

            hamburgermenu.FormClosed += new FormClosedEventHandler(Hamburgermenu_FormClosed);

            hamburgermenu.Show();

            if (hamburgermenu.Visible)
            {
                Trace.WriteLine("UserContactEx, OnHamburgerMenuOpened");
                OnHamburgerMenuOpened(new System.EventArgs());

            }
            // Schedules a refresh so the hover state is checked again once the menu is up.
            this.UpdateComponentDelay();
        }

        /// <summary>
        /// HamburgerMenu to communicate of close Status.
        /// </summary>
        private void Hamburgermenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            Trace.WriteLine("UserContactEx, Hamburgermenu_FormClosed");
            OnHamburgerMenuClosed(new System.EventArgs());
        }

        /// <summary>
        /// Every action chosen in the menu reaches ClickEvent subscribers unchanged.
        /// </summary>
        private void hamburger_HamburgerMenuEvent(SearchEventArgs e)
        {
            Trace.WriteLine("UserContactEx, hamburger_HamburgerMenuEvent " + _contactInfo.DisplayName);

            OnClickEvent(e);
        }

        private void add2Board_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("UserContactEx, add2Board_Click " + _contactInfo.DisplayName);

            // Only the left button raises the event; other buttons are ignored.
            var ev = (MouseEventArgs)e;

            if (ev.Button == System.Windows.Forms.MouseButtons.Left)
            {
                OnClickAdd2BoardEvent(new SearchEventArgs(SearchAction.group,
                        _dialnumber, ContactInfo));
            }
        }

        /// <summary>
        /// Clicking the name or picture opens the extended contact view only for a contact with an
        /// external id, and closes the search form in search-or-dial mode.
        /// </summary>
        private void contactName_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("UserContactEx, contactName_Click " + _contactInfo.DisplayName);

            if (_contactInfo.Contact.ExternalId != null)
            {
                OpenExtendedView("contacts&" + _contactInfo.Contact.ExternalId); // Show the person on extended mode
                if (_contactSearchControl != null && _contactSearchControl.isSearchOrDial)
                {
                    _contactSearchControl.CloseForm();
                }
            }
        }

        /// <summary>
        /// Looks up the view manager through the platform's service manager on every call and asks
        /// it to open the given view. The name shows the AppStarting cursor until the call returns,
        /// then Hand again. With no view manager nothing opens, but the cursor still switches.
        /// </summary>
        private void OpenExtendedView(string view)
        {
            IViewManager viewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;

            Trace.WriteLine("UserContactEx, OpenExtendedView - AppStarting" + _contactInfo.DisplayName);
            contactName.Cursor = Cursors.AppStarting;
            
            if (viewManager != null)
            {
                viewManager.CreateExternalCallControl(view);
            }

            contactName.Cursor = Cursors.Hand;
            Trace.WriteLine("UserContactEx, OpenExtendedView - Finish" + _contactInfo.DisplayName);
        }

        /// <summary>
        /// Sets the muted badge once, only for conference participants, from Muted as it stands at
        /// load time.
        /// </summary>
        private void UserContactEx_Load(object sender, EventArgs e)
        {
            if (_isParticipantConference)
            {
                if (_muted)
                {
                    pictureboxMuted.Visible = true;
                }
                else
                {
                    pictureboxMuted.Visible = false;
                }
            }
        }

        /// <summary>
        /// Alt+C dials _dialnumber, adding a screen point only when PreferredWayOutgoingCall is 2.
        /// Alt+O raises a chat action with ContactInfo.Chat. Alt+G starts a mailto: URI, which the
        /// shell hands to the default mail handler.
        /// </summary>
        private void buttonNav_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Alt)
            {
                if (userProfiles.PreferredWayOutgoingCall == 2)
                {
                    OnClickEvent(new SearchEventArgs(SearchAction.dial,
                        _dialnumber, new Point(this.PointToScreen(Point.Empty).X + this.contactCompany.Right,
                        this.PointToScreen(Point.Empty).Y)));
                }
                else
                {
                    OnClickEvent(new SearchEventArgs(SearchAction.dial,
                        _dialnumber));
                }
            }

            if (e.KeyCode == Keys.O && e.Alt)
            {
                OnClickEvent(new SearchEventArgs(SearchAction.chat, ContactInfo.Chat));
            }

            if (e.KeyCode == Keys.G && e.Alt)
            {
                System.Diagnostics.Process.Start("mailto:" + ContactInfo.Mail);
            }
        }
        
        #endregion
    }
}
