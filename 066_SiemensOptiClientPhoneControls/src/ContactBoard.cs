/*
 * A WinForms control that gathers chosen participants into a board of UserContactBoard tiles and,
 * from that set, starts a conference call, group mail, group chat or app sharing. add creates a
 * tile keyed by the contact's ExternalId and watches its presence addresses; clicking a tile
 * removes it through del. Every add or removal runs contactBoardChanged, which rebuilds the
 * participant array and the semicolon-joined mail and chat strings, then lays the tiles out in
 * rows. A width change hides the header buttons and defers the relayout through a one-shot 500 ms
 * timer that restarts on each further resize. Each user action raises ClickEvent and/or
 * ClickCloseEvent and empties the board.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PhoneControls.Properties;
using Siemens.Runtime;
using St = System.Timers;
using Uri = Siemens.Runtime.Uri;
using Panel = System.Windows.Forms.Panel;
using Label = System.Windows.Forms.Label;

namespace Siemens.OptiClient.PhoneControls
{
    public class ContactBoard : UserControl
    {
        /// <summary>
        /// Semicolon-separated address strings, emptied and rebuilt on every contactBoardChanged
        /// call.
        /// </summary>
        private string _mailGroup;
        private string _chatGroup;
        /// <summary>
        /// Set when at least one participant's Dial fails IsPhoneNumber, including an empty Dial;
        /// makeCall_Click uses it to choose between the create dialog and a direct conference.
        /// </summary>
        private bool isMissingPhoneNumber;
        /// <summary>
        /// Tiles keyed by Contact.ExternalId; this dictionary drives both the layout and the
        /// participant array.
        /// </summary>
        private Dictionary<string, UserContactBoard> _dictContactsBoard = new Dictionary<string, UserContactBoard>();
        /// <summary>
        /// Holds the same ExternalIds in insertion order; add and del keep it in step with the
        /// dictionary.
        /// </summary>
        private List<string> _listContactsBoard = new List<string>();
        private bool _linkChatAllowed = false;
        /// <summary>
        /// Taken only around the enumeration in contactBoardChanged; the other methods use the
        /// dictionary without it.
        /// </summary>
        private readonly object _lockObj = new object();
        private delegate void ContactBoardResizeDelegate();
        private delegate void HideLogoDelegate();

        /// <summary>
        /// Row pitch for the layout, measured once from a tile built with a null participant.
        /// </summary>
        private int _userContactBoardHeight;
        /// <summary>
        /// Last width seen, so the Resize handler can ignore height-only changes.
        /// </summary>
        private int _width;
        private St.Timer _tmrDelayRefresh;
        private const int DelayedRefreshTimeout = 500; //msec

        /// <summary>
        /// One entry per tile, rebuilt on every change and handed to ClickEvent handlers for calls,
        /// chat and sharing.
        /// </summary>
        private ConferenceSettingsParticipant[] _conferenceSettingsParticipant = null;

        private IContainer components = null;
        private PictureBox hamburger;
        private PictureBox makeCall;
        private Panel board;
        private PictureBox close;
        private PictureBox logo;
        private Panel panelLogo;
        private Label participants;
        private ToolTip toolTip;

        private static readonly string lng_topic = "ContactBoard";
        /// <summary>
        /// Localized once per type; the third argument is the fallback text.
        /// </summary>
        private static readonly string l_sParticipantsText = Lng.GetString(lng_topic, "Participants.Text", "Participants");
        private static readonly string toolTipDialText = Lng.GetString(lng_topic, "toolTipDial.Text", "Dial");
        private static readonly string ucOptionsText = Lng.GetString(lng_topic, "ucOptions.Text", "Communication options");
        private static readonly string toolTipClearAllText = Lng.GetString(lng_topic, "toolTipClearAll.Text", "Clean the search board");

        /// <summary>
        /// Returns the board's own list instance, so a caller sees later additions and removals.
        /// </summary>
        public List<string> ListContactsBoard
        {
            get
            {
                return (this._listContactsBoard);
            }
        }

        public event EventHandler ClickCloseEvent;
        protected virtual void OnClickCloseEvent(EventArgs e)
        {
            if (ClickCloseEvent != null)
            {
                ClickCloseEvent(this, e);
            }
        }
        /// <summary>
        /// Unlike the other two events, handlers receive only the SearchEventArgs, without a
        /// sender.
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
        /// Raised after every completed layout so the host can adapt to the control's new Height.
        /// </summary>
        public event EventHandler RequestForceResizeEvent;
        protected virtual void OnRequestForceResizeEvent(EventArgs e)
        {
            if (RequestForceResizeEvent != null)
            {
                RequestForceResizeEvent(this, e);
            }
        }


        public ContactBoard()
        {
            InitializeComponent();
            // A schema logo, when one loads, replaces the designer's default image.
            Image img = OptiClientSchema.LoadLogoImage("logo_for_dark_background_100x40");
            if (img != null)
            {
                logo.Image = img;
            }
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(makeCall, toolTipDialText);
            toolTip.SetToolTip(hamburger, ucOptionsText);
            toolTip.SetToolTip(close, toolTipClearAllText);
            // Read once here; hamburgermenu_HamburgerMenuGroupEvent uses it to choose what a group
            // chat sends.
            _linkChatAllowed = Utils.getInstance().isLinkChatAllowed();
            // The throwaway tile only supplies its height for row spacing in ContactBoardResize.
            _userContactBoardHeight = new UserContactBoard(null).Height;
            _width = Width;
        }

        /// <summary>
        /// Marshals to the UI thread, then paints the header in the board's background colour and
        /// moves the count label to the left edge where the logo was.
        /// </summary>
        public void HideLogo()
        { 
            if (InvokeRequired)
                BeginInvoke(new HideLogoDelegate(HideLogo));
            else
            {
                panelLogo.BackColor = Color.FromArgb(42, 49, 54);
                makeCall.BackColor = Color.FromArgb(42, 49, 54);
                hamburger.BackColor = Color.FromArgb(42, 49, 54);
                close.BackColor = Color.FromArgb(42, 49, 54);
                participants.Left = 0;
                logo.Hide();
            }
        }
        /// <summary>
        /// Shared by enter, leave and hover of every control: the sender gets its hover image and
        /// each other button its normal image. A button's own MouseLeave also passes that button,
        /// so its highlight clears only when another wired control raises an event.
        /// </summary>
        private void ContactBoard_MouseHover(object sender, EventArgs e)
        {
            if (sender.Equals(hamburger))
                hamburger.Image = Resources.HamburgerBlackHover;
            else
                hamburger.Image = Resources.HamburgerBlack;

            if (sender.Equals(makeCall))
                makeCall.Image = Resources.makeCallBlackHover;
            else
                makeCall.Image = Resources.makeCallBlack;

            if (sender.Equals(close))
                close.Image = Resources.Button_CloseBlackHover;
            else
                close.Image = Resources.Button_CloseBlack;
        }

        private void close_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactBoard, close_Click");
            // The cast assumes the Click came from the mouse; only the left button acts.
            MouseEventArgs me = (MouseEventArgs)e;
            if (me.Button == MouseButtons.Left)
            {
                // Clearing first unhooks all presence handlers before close handlers run.
                contactBoardClear();
                OnClickCloseEvent(new EventArgs());
            }
        }
        /// <summary>
        /// Adds one participant as a tile, refreshes the count label and relays the board. A
        /// duplicate ExternalId makes Dictionary.Add throw ArgumentException, caught below; the
        /// list insert is then skipped, so list and dictionary stay in step.
        /// </summary>
        public void add(Participant contactInfo)
        {
            try
            {
                // add event to handle change of CommAddr -> it means that the user becomes online
                foreach (CommAddr commAddr in contactInfo.Contact.CommAddrs)
                {
                    // Only addresses whose format is "presence", in any letter case, are watched
                    // for presence changes.
                    if (((Uri)commAddr).Format.ToLower() == "presence")
                        commAddr.UserValueChanged += addDictContactsBoardCommAddr_UserValueChanged;
                }
                UserContactBoard ucb = new UserContactBoard(contactInfo);
                ucb.ClickEvent += userButton_ClickEvent;
                ucb.TabStop = false;
                _dictContactsBoard.Add(contactInfo.Contact.ExternalId, ucb);

                _listContactsBoard.Add(contactInfo.Contact.ExternalId);

                Trace.WriteLine("ContactBoard, addDictContactsBoard - Add contact: " + contactInfo.DisplayName + ":" + contactInfo.Business +
                        ":" + contactInfo.Mobile + ":" + contactInfo.Home + ":" + contactInfo.Chat + ":" +
                        contactInfo.PresenceState.ToString() + ":" + contactInfo.Contact.ExternalId);

                // With three tiles and the default text this reads "3 Participants".
                participants.Text = _dictContactsBoard.Count.ToString() + " " + l_sParticipantsText;

                contactBoardChanged();
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactBoard, addDictContactsBoard - null key" + contactInfo.DisplayName);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("ContactBoard, An element with this key " + contactInfo.DisplayName + ":" + contactInfo.Contact.ExternalId + " already exists");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ContactBoard, addDictContactsBoard Exception: " + ex.Message);
                Trace.WriteLine("ContactBoard, addDictContactsBoard StackTrace: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Removes the tile for the participant's ExternalId and unhooks its handlers. Removing the
        /// last tile clears the board and raises ClickCloseEvent instead of relaying it; an unknown
        /// id is only traced.
        /// </summary>
        private void del(Participant contactInfo)
        {
            UserContactBoard ucb = null;
            try
            {
                if (_dictContactsBoard.TryGetValue(contactInfo.Contact.ExternalId, out ucb))
                {
                    ucb.ClickEvent -= userButton_ClickEvent;
                    foreach (CommAddr commAddr in contactInfo.Contact.CommAddrs)
                    {
                        if (((Uri)commAddr).Format.ToLower() == "presence")
                            commAddr.UserValueChanged -= addDictContactsBoardCommAddr_UserValueChanged;
                    }
                    if (_dictContactsBoard.Remove(contactInfo.Contact.ExternalId))
                    {
                        _listContactsBoard.Remove(contactInfo.Contact.ExternalId);
                        Trace.WriteLine("ContactBoard, Delete Contact from board ExtenalId:" + contactInfo.Contact.ExternalId);
                    }
                    else
                    {
                        Trace.WriteLine("ContactBoard, ERROR: Cannot delete Contact from board ExtenalId:" + contactInfo.Contact.ExternalId);
                    }

                    // With tiles left, the label and layout are refreshed; otherwise the board
                    // closes itself.
                    if (_dictContactsBoard.Count > 0)
                    {
                        participants.Text = _dictContactsBoard.Count.ToString() + " " + l_sParticipantsText;
                        contactBoardChanged();
                    }
                    else
                    {
                        // close window because it has no participants
                        Trace.WriteLine("ContactBoard, DelDictContactsBoard close because it has no participants");
                        contactBoardClear();
                        OnClickCloseEvent(new EventArgs());
                    }
                }
                else
                {
                    Trace.WriteLine("ContactBoard, DelDictContactsBoard ExtenalId:" + contactInfo.Contact.ExternalId + " is not found");
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactBoard, DelDictContactsBoard Exception - null ExtenalId");
            }
        }
        /// <summary>
        /// Walks every tile once to rebuild the participant array, the missing-number flag and both
        /// group strings, then lays the board out. Mail uses Mail, else Chat, else nothing; chat
        /// uses Chat only. Example: tiles with Mail "a@x", with only Chat "b@y", and with neither
        /// give _mailGroup "a@x;b@y" and _chatGroup "b@y".
        /// </summary>
        private void contactBoardChanged()
        {
            int n = 0;
            int mCount = 0; // MailCount
            int cCount = 0; // ChatCount

            isMissingPhoneNumber = false;
            _mailGroup = string.Empty;
            _chatGroup = string.Empty;

            Trace.WriteLine("ContactBoard, contactBoardChanged");
            // Sized to the tile count before the loop; n fills it in dictionary order.
            _conferenceSettingsParticipant = new ConferenceSettingsParticipant[_dictContactsBoard.Count];

            lock (_lockObj)
            {
                foreach (KeyValuePair<string, UserContactBoard> ucbPair in _dictContactsBoard)
                {
                    if (!Utils.getInstance().IsPhoneNumber(ucbPair.Value.ContactInfo.Dial))
                    {
                        if (string.IsNullOrEmpty(ucbPair.Value.ContactInfo.Dial))
                        {
                            Trace.WriteLine("ContactBoard, User: " + ucbPair.Value.ContactInfo.DisplayName + " has no phone number");
                        }
                        else
                        {
                            Trace.WriteLine("ContactBoard, User: " + ucbPair.Value.ContactInfo.DisplayName +
                                " has invalid phone number: " + ucbPair.Value.ContactInfo.Dial);
                        }
                        isMissingPhoneNumber = true;
                    }
                    _conferenceSettingsParticipant[n] = new ConferenceSettingsParticipant(ucbPair.Value.ContactInfo);
                    n++;

                    if (string.IsNullOrEmpty(ucbPair.Value.ContactInfo.Mail))
                    {
                        if (string.IsNullOrEmpty(ucbPair.Value.ContactInfo.Chat))
                        {
                            Trace.WriteLine("ContactBoard, User: " + ucbPair.Value.ContactInfo.DisplayName + " has no email");
                        }
                        else
                        {
                            Trace.WriteLine("ContactBoard, User: " + ucbPair.Value.ContactInfo.DisplayName + " using chat as mail address");
                            // mCount and cCount count appended addresses, so a separator goes only
                            // between entries, never first.
                            if (mCount != 0) _mailGroup += ";";
                            _mailGroup += ucbPair.Value.ContactInfo.Chat;
                            mCount++;
                        }
                    }
                    else
                    {
                        if (mCount != 0) _mailGroup += ";";
                        _mailGroup += ucbPair.Value.ContactInfo.Mail;
                        mCount++;
                    }
                    if (string.IsNullOrEmpty(ucbPair.Value.ContactInfo.Chat))
                    {
                        Trace.WriteLine("ContactBoard, User: " + ucbPair.Value.ContactInfo.DisplayName + " has no chat");
                    }
                    else
                    {
                        if (cCount != 0) _chatGroup += ";";
                        _chatGroup += ucbPair.Value.ContactInfo.Chat;
                        cCount++;
                    }
                }
            }

            // Layout runs after the data is rebuilt and marshals itself to the UI thread.
            ContactBoardResize();
        }
        /// <summary>
        /// Unhooks tile clicks and presence watchers, then empties the dictionary and list. Tiles
        /// already on the board panel are not removed here; any exception is only traced.
        /// </summary>
        private void contactBoardClear()
        {
            try
            {
                if (_dictContactsBoard != null)
                {
                    foreach (KeyValuePair<string, UserContactBoard> ucbPair in _dictContactsBoard)
                    {
                        ucbPair.Value.ClickEvent -= userButton_ClickEvent;
                        foreach (CommAddr commAddr in ucbPair.Value.ContactInfo.Contact.CommAddrs)
                        {
                            if (((Uri)commAddr).Format.ToLower() == "presence")
                                commAddr.UserValueChanged -= addDictContactsBoardCommAddr_UserValueChanged;
                        }
                    }
                }

                _dictContactsBoard.Clear();
                _listContactsBoard.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ContactBoard, clearDictPublicContact Exception: " + ex.Message);
                Trace.WriteLine("ContactBoard, clearDictPublicContact StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lays tiles left to right and wraps rows. Example at Width 280 with 120-pixel tiles: the
        /// first sits at x 5, the second at 125 since 125+120+18=263 fits, and the third wraps
        /// because 245+120+18=383 exceeds 280, going to x 5 on the next row.
        /// </summary>
        private void ContactBoardResize()
        {
            if (InvokeRequired)
                BeginInvoke(new ContactBoardResizeDelegate(ContactBoardResize));
            else
            {
                int x = 5;
                int y = 4;
                int SpaceY = 5;
                if (_dictContactsBoard != null)
                {
                    // Shows the header controls that ContactBoard_Resize hid while a relayout was
                    // pending.
                    makeCall.Show();
                    hamburger.Show();
                    close.Show();
                    participants.Show();
                    board.Hide();
                    // Detaches tiles from the panel only; they stay in the dictionary and are
                    // added back below.
                    board.Controls.Clear();
                    int nextX = x;
                    int nextY = y;
                    // Caps the board at 132 pixels high; taller content scrolls.
                    board.MaximumSize = new Size(this.Width, 132);
                    foreach (KeyValuePair<string, UserContactBoard> ucbPair in _dictContactsBoard)
                    {
                        // Tiles may use the control width less 50 pixels.
                        ucbPair.Value.SetMaximalWidth(this.Width - 50);
                        ucbPair.Value.AutoSize = false;
                        // Toggling AutoSize makes the tile remeasure after its maximal width
                        // changed.
                        ucbPair.Value.AutoSize = true;

                        // if row full -> then has to break to next row
                        if ((nextX + ucbPair.Value.Width + 18) > Width)
                        {
                            nextX = x;
                            nextY = nextY + SpaceY + _userContactBoardHeight;
                        }
                        ucbPair.Value.Location = new Point(nextX, nextY);
                        nextX = nextX + ucbPair.Value.Width;

                        board.Controls.Add(ucbPair.Value);
                    }
                    // Moves below the last row so nextY becomes the content height.
                    nextY = nextY + SpaceY + _userContactBoardHeight;

                    // space at bottom
                    Panel p = new Panel();
                    // A small spacer below the last row keeps a bottom margin inside the scroll
                    // area.
                    p.Size = new Size(3, 3);
                    p.Location = new Point(0, nextY);
                    board.Controls.Add(p);


                    board.Width = this.Width;
                    board.Height = nextY + p.Height;
                    board.Show();

                    // fix scroll problem
                    Height = board.Height + panelLogo.Height;
                    board.AutoScroll = true;

                    // Lets the host react to the new height.
                    OnRequestForceResizeEvent(new EventArgs());
                }
            }
        }
        /// <summary>
        /// On a presence address change, replaces the tile's participant with one built from the
        /// changed contact so its icon updates. The participant array and group strings are not
        /// rebuilt here; they change on the next add or removal.
        /// </summary>
        private void addDictContactsBoardCommAddr_UserValueChanged(object sender, CommAddrEventArgs e)
        {
            UserContactBoard ucb = null;
            try
            {
                if (_dictContactsBoard.TryGetValue(e.CommAddr.Contact.ExternalId, out ucb))
                {
                    Trace.WriteLine("ContactBoard, addDictContactsBoardCommAddr_UserValueChanged Update ExtenalId:" + e.CommAddr.Contact.ExternalId);
                    // change contact icon
                    ucb.ContactInfo = new Participant(e.CommAddr.Contact);
                }
                else
                {
                    Trace.WriteLine("ContactBoard, addDictContactsBoardCommAddr_UserValueChanged ExtenalId:" + e.CommAddr.Contact.ExternalId + " is not found");
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactBoard, addDictContactsBoardCommAddr_UserValueChanged Exception - null ExtenalId");
            }
        }
        /// <summary>
        /// A tile click removes that participant from the board.
        /// </summary>
        private void userButton_ClickEvent(SearchEventArgs e)
        {
            Trace.WriteLine("ContactBoard, userButton_ClickEvent - Action Delete contac from Board");
            del(e.Contact);
        }
        // Start or restart timer for delayed refresh
        private void DelayRefresh()
        {
            // Creates the one-shot timer on first use and starts it; later calls restart the
            // countdown.
            if (_tmrDelayRefresh == null)
            {
                _tmrDelayRefresh = new St.Timer();
                _tmrDelayRefresh.Elapsed += _tmrDelayRefresh_Elapsed;
                _tmrDelayRefresh.Interval = DelayedRefreshTimeout;
                // One-shot: each burst of resizes gives one relayout.
                _tmrDelayRefresh.AutoReset = false;
                _tmrDelayRefresh.Start();
            }
            else
            {
                if (_tmrDelayRefresh.Enabled)
                {
                    // Setting Interval while the timer runs restarts the countdown, so the layout
                    // happens 500 ms after the last width change.
                    _tmrDelayRefresh.Interval = DelayedRefreshTimeout;
                }
                else
                {
                    _tmrDelayRefresh.Start();
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; ContactBoardResize marshals to the UI thread, and nothing
        /// is laid out while the control is hidden.
        /// </summary>
        private void _tmrDelayRefresh_Elapsed(object sender, EventArgs e)
        {
            if (this.Visible)
                ContactBoardResize();
        }
       
        private void ContactBoard_Resize(object sender, EventArgs e)
        {
            // Height changes come from ContactBoardResize itself setting Height; skipping them
            // avoids a relayout loop and flicker.
            if (Width == _width) //height changes only, prevent from screen blinking
                return;
            
            _width = Width;
            // Header controls and scrolling stay off until the delayed relayout shows them again.
            makeCall.Hide();
            hamburger.Hide();
            close.Hide();
            participants.Hide();
            board.AutoScroll = false;
            DelayRefresh();
        }

        /// <summary>
        /// Left click only. With any invalid or missing number the host gets phoneConferenceCreate;
        /// otherwise phoneConference with the screen position of the dial button. Either way the
        /// board then clears and closes.
        /// </summary>
        private void makeCall_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactBoard, makeCall_Click");
            MouseEventArgs me = (MouseEventArgs)e;
            if (me.Button == MouseButtons.Left)
            {
                if (isMissingPhoneNumber)
                {
                    OnClickEvent(new SearchEventArgs(SearchAction.phoneConferenceCreate, _conferenceSettingsParticipant, MenuType.MakeCall));
                }
                else
                {
                    // PointToScreen(Point.Empty) is the control's top-left on screen; adding the
                    // button's Location gives the button's screen position.
                    OnClickEvent(new SearchEventArgs(SearchAction.phoneConference, _conferenceSettingsParticipant,
                        new Point(
                            PointToScreen(Point.Empty).X + makeCall.Location.X,
                            PointToScreen(Point.Empty).Y + makeCall.Location.Y),
                        MenuType.MakeCall));
                }
                contactBoardClear();
                OnClickCloseEvent(new EventArgs());
            }
        }

        /// <summary>
        /// Opens the group menu modally, placed on screen just right of the dial button;
        /// fixFormLocation may move it. The board reacts through the menu's event, raised while
        /// ShowDialog blocks.
        /// </summary>
        private void hamburger_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactBoard, hamburger_Click");
            HamburgerMenuGroup hm =
                new HamburgerMenuGroup("", false, true);
            hm.Location =
                 new Point(
                 PointToScreen(Point.Empty).X + makeCall.Right,
                 PointToScreen(Point.Empty).Y + 5);
            Utils.getInstance().fixFormLocation(hm, true);
            hm.HamburgerMenuGroupEvent += hamburgermenu_HamburgerMenuGroupEvent;
            hm.ShowDialog();
        }

        /// <summary>
        /// Forwards the chosen group action with matching data, then clears and closes the board
        /// for any action, including ones not matched here.
        /// </summary>
        private void hamburgermenu_HamburgerMenuGroupEvent(SearchEventArgs e)
        {
            Trace.WriteLine("ContactBoard, hamburgermenu_HamburgerMenuGroupEvent");
            if (e.Action == SearchAction.phoneConferenceCreate)
            {
                OnClickEvent(new SearchEventArgs(e.Action, _conferenceSettingsParticipant));
            }
            else if (e.Action == SearchAction.mailGroup)
            {
                OnClickEvent(new SearchEventArgs(e.Action, _mailGroup));
            } 
            else if (e.Action == SearchAction.chatGroup)
            {
                // When link chat is allowed, a group chat receives the mail group string, not the
                // chat group.
                if (_linkChatAllowed)
                {
                    OnClickEvent(new SearchEventArgs(e.Action, _mailGroup));
                }
                else
                {
                    OnClickEvent(new SearchEventArgs(e.Action, _chatGroup, _conferenceSettingsParticipant));
                }
            }
            else if (e.Action == SearchAction.appSharingGroup)
            {
                OnClickEvent(new SearchEventArgs(e.Action, _chatGroup, _conferenceSettingsParticipant));
            }
            contactBoardClear();
            OnClickCloseEvent(new EventArgs());
        }

        /// <summary>
        /// Disposes designer components such as the tooltip; tiles and the delay timer are not
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 40-pixel header panel holding the logo and count label, the three
        /// header buttons, and the scrollable board from y 42. Every control is wired to the shared
        /// hover handler, and the control's Resize starts the delayed relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.board = new Panel();
            this.panelLogo = new Panel();
            this.logo = new PictureBox();
            this.participants = new Label();
            this.close = new PictureBox();
            this.hamburger = new PictureBox();
            this.makeCall = new PictureBox();
            this.toolTip = new ToolTip(this.components);
            this.panelLogo.SuspendLayout();
            ((ISupportInitialize)(this.logo)).BeginInit();
            ((ISupportInitialize)(this.close)).BeginInit();
            ((ISupportInitialize)(this.hamburger)).BeginInit();
            ((ISupportInitialize)(this.makeCall)).BeginInit();
            this.SuspendLayout();
            // 
            // board
            // 
            this.board.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.board.AutoScroll = true;
            this.board.AutoSize = true;
            this.board.BackColor = Color.FromArgb(42, 49, 54);
            this.board.Location = new Point(0, 42);
            this.board.Margin = new Padding(0);
            this.board.MaximumSize = new Size(0, 132);
            this.board.MinimumSize = new Size(10, 0);
            this.board.Name = "board";
            this.board.Size = new Size(279, 66);
            this.board.TabIndex = 9;
            this.board.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.board.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.board.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // panelLogo
            // 
            this.panelLogo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelLogo.BackColor = Color.Black;
            this.panelLogo.Controls.Add(this.logo);
            this.panelLogo.Controls.Add(this.participants);
            this.panelLogo.Location = new Point(0, 0);
            this.panelLogo.Margin = new Padding(0);
            this.panelLogo.MaximumSize = new Size(0, 40);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new Size(0, 40);
            this.panelLogo.TabIndex = 11;
            this.panelLogo.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.panelLogo.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.panelLogo.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // logo
            // 
            this.logo.BackColor = Color.Black;
            this.logo.BackgroundImageLayout = ImageLayout.None;
            this.logo.Image = Resources.logo;
            this.logo.Location = new Point(3, 0);
            this.logo.Margin = new Padding(0);
            this.logo.Name = "logo";
            this.logo.Size = new Size(100, 40);
            this.logo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logo.TabIndex = 0;
            this.logo.TabStop = false;
            this.logo.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.logo.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.logo.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // participants
            // 
            this.participants.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.participants.ForeColor = Color.WhiteSmoke;
            this.participants.Location = new Point(107, 13);
            this.participants.Name = "participants";
            this.participants.Size = new Size(90, 13);
            this.participants.TabIndex = 1;
            this.participants.Text = "0 Participants";
            this.participants.TextAlign = ContentAlignment.MiddleRight;
            this.participants.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.participants.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.participants.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // close
            // 
            this.close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.close.BackColor = Color.Black;
            this.close.Cursor = Cursors.Hand;
            this.close.Image = Resources.Button_CloseBlack;
            this.close.Location = new Point(264, 1);
            this.close.Name = "close";
            this.close.Size = new Size(15, 15);
            this.close.TabIndex = 10;
            this.close.TabStop = false;
            this.close.Click += new EventHandler(this.close_Click);
            this.close.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.close.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.close.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // hamburger
            // 
            this.hamburger.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hamburger.BackColor = Color.Black;
            this.hamburger.Cursor = Cursors.Hand;
            this.hamburger.Image = Resources.HamburgerBlack;
            this.hamburger.Location = new Point(232, 5);
            this.hamburger.Name = "hamburger";
            this.hamburger.Size = new Size(30, 30);
            this.hamburger.TabIndex = 8;
            this.hamburger.TabStop = false;
            this.hamburger.Click += new EventHandler(this.hamburger_Click);
            this.hamburger.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.hamburger.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.hamburger.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // makeCall
            // 
            this.makeCall.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.makeCall.BackColor = Color.Black;
            this.makeCall.Cursor = Cursors.Hand;
            this.makeCall.Image = Resources.makeCallBlack;
            this.makeCall.Location = new Point(200, 5);
            this.makeCall.Name = "makeCall";
            this.makeCall.Size = new Size(30, 30);
            this.makeCall.TabIndex = 7;
            this.makeCall.TabStop = false;
            this.makeCall.Click += new EventHandler(this.makeCall_Click);
            this.makeCall.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.makeCall.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.makeCall.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            // 
            // ContactBoard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(42, 49, 54);
            this.Controls.Add(this.close);
            this.Controls.Add(this.hamburger);
            this.Controls.Add(this.makeCall);
            this.Controls.Add(this.board);
            this.Controls.Add(this.panelLogo);
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ContactBoard";
            this.Size = new Size(280, 110);
            this.MouseEnter += new EventHandler(this.ContactBoard_MouseHover);
            this.MouseLeave += new EventHandler(this.ContactBoard_MouseHover);
            this.MouseHover += new EventHandler(this.ContactBoard_MouseHover);
            this.Resize += new EventHandler(this.ContactBoard_Resize);
            this.panelLogo.ResumeLayout(false);
            ((ISupportInitialize)(this.logo)).EndInit();
            ((ISupportInitialize)(this.close)).EndInit();
            ((ISupportInitialize)(this.hamburger)).EndInit();
            ((ISupportInitialize)(this.makeCall)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
