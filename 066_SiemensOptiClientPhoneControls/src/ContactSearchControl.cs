/*
 * Hosts the contact search box, the group and team selection, the docked contact list and the
 * entry points for placing calls. Callers on any thread reach the public setters, which re-post
 * themselves to the UI thread with BeginInvoke before changing layout, docking or visibility.
 * Clicks from the contact board and from the outgoing-call window end up on ClickEvent.
 * OnClickEvent and OnClickToMakeCallEvent can open the make-call menus in place of forwarding,
 * depending on the user's preferred way of placing outgoing calls. Services are fetched lazily
 * from PluginManager and cached. The constructor wires all handlers, starts a background loading
 * thread and creates two one-shot 500 ms timers whose handlers run off the UI thread.
 */
namespace Siemens.OptiClient.PhoneControls
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using Siemens.Diagnostics;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Base.UserProfiles;
    using Siemens.OptiClient.ConferenceService;
    using Siemens.OptiClient.DirectoryService;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.PresenceService;
    using Siemens.OptiClient.TellMeWhenService;
    using Siemens.OptiClient.DeviceService;
    using Siemens.OptiClient.UserDeviceService;
    using Siemens.OptiClient.Runtime;
    using Siemens.Windows.Forms;
    using System.Net.Mail;
    using Siemens.OptiClient.Audio;
    using Timer = System.Timers.Timer;
    #endregion


    public partial class ContactSearchControl : System.Windows.Forms.UserControl
    {

        #region Win32 API
        /// <summary>
        /// Declares the user32 mouse_event function so managed code can inject mouse input; dwFlags
        /// takes values such as the two constants below.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);
        /// <summary>
        /// Left-button press and release flags for dwFlags; they are separate bits, so they can be
        /// OR-ed into one value (0x02 | 0x04 = 0x06).
        /// </summary>
        public const int MOUSEEVENTF_LEFTDOWN = 0x02;
        public const int MOUSEEVENTF_LEFTUP = 0x04;
        #endregion Win32 API

        #region fields
        /// <summary>
        /// Orders sibling controls in GetControlWithLowestTabIndex before the first focus target is
        /// picked.
        /// </summary>
        private readonly ContactSearchControl.TabIndexComparer _tabIndexComparer = new ContactSearchControl.TabIndexComparer();

        private Dictionary<string, Participant> _dictMyContacts = new Dictionary<string, Participant>();
        private readonly Dictionary<string, UserContactEx> _dictDisplayOutlookUserContactEx = new Dictionary<string, UserContactEx>();
        private readonly Dictionary<string, UserContactEx> _dictDisplayUserContactEx = new Dictionary<string, UserContactEx>();
        private readonly List<string> _listSelectedContacts = new List<string>();
        private readonly List<string> _listAdditionalTeamContacts = new List<string>();
        private readonly List<UserContactEx> _listUserContactExToBeReleased = new List<UserContactEx>();
        private IList<Siemens.OptiClient.Base.Contacts.Contact> companyContactsList = null;
        private readonly ToolTip ttCallGroupTeam = new ToolTip();
        /// <summary>
        /// One-shot timer (AutoReset is set to false in the constructor): each Start raises Elapsed
        /// once, SEARCH_RESULT_UPDATE_DELAY ms later, on a thread-pool thread rather than the UI
        /// thread.
        /// </summary>
        private Timer m_updatePrivateSearchResultTimer = null;
        private const int SEARCH_RESULT_UPDATE_DELAY = 500;
        /// <summary>
        /// Second one-shot timer, built the same way with GROUPTEAM_UPDATE_DELAY; its Elapsed
        /// handler also runs off the UI thread.
        /// </summary>
        private Timer m_updateGroupTeamTimer = null;
        private const int GROUPTEAM_UPDATE_DELAY = 500;
        /// <summary>
        /// Background thread created, named and started in the constructor; it runs
        /// threadLoadServicesStart.
        /// </summary>
        private Thread _threadLoadServices;

        /// <summary>
        /// Layout id stored by SetLayout; the value 2 selects the narrower minimum tile width, and
        /// any other value selects the default width.
        /// </summary>
        private int _layout = 0;
        private bool _isVisible = false;
        private bool _isDockedBottom = false;
        private bool _isHideLogo = false;
        private bool _isAutoHideSearch = false;
        private bool _isSearchOrDial = false;
        private Point _location = new Point();
        /// <summary>
        /// Result cap passed to SearchByDepartment when the constructor loads the handy contacts.
        /// </summary>
        private int _MaxResult = 101;
        /// <summary>
        /// Count of contacts in the current list; DockedHeight treats 0 as 1, so an empty list
        /// still reserves one row.
        /// </summary>
        private int _currentContactListCount = 0;

        private int _minUserContactExWidth_default = 180;
        private int _minUserContactExWidth_layout2 = 90;
        /// <summary>
        /// Current minimum tile width in pixels and the divisor in DockedHeight; the code here only
        /// ever sets it to 180 or 90, so it is never zero.
        /// </summary>
        private int _minUserContactExWidth = 180;
        /// <summary>
        /// Height of one contact tile, measured by building a throwaway UserContactEx for the
        /// active layout, first in the constructor and again in SetLayout.
        /// </summary>
        private int _userContactExHeight = 0;
        /// <summary>
        /// Designed height of pnSearchTop, captured in the constructor right after
        /// InitializeComponent.
        /// </summary>
        private int _pnSearchTopHeight;
        /// <summary>
        /// Repeating 10-second timer built by AutoHideSearch; that method wires its Elapsed handler
        /// but does not start it.
        /// </summary>
        private Timer _tmrAutoHideSearch;
        private const int _delayAutoHideSearch = 10000;
        private bool _isSearchNumber = true;
        private MakeCallMenu _makeCallMenu = null;
        private MakeCallSubMenu _makeCallSubMenu = null;
        private MakeOutgoingCall _makeOutgoingCall = null;
        private Timer _tmrDelayRepositionControls = null;
        /// <summary>
        /// Delays in milliseconds for the two timers declared next to them.
        /// </summary>
        private const int DelayedRepositionControlsTimeout = 500;
        private Timer _tmrTMWDelay = null;
        private const int DelayedTMWTimeout = 2000;
        private int _MinimumPbRightWidht = 35;
        private int _restoreOriginalHeight = 0;
        private int _restoreOriginalTop = 0;
        private int _restoreDefaultHeight = 300;
        private int _restoreDefaultSearchOrDialHeight = 443;

        /// <summary>
        /// Write-only property; the value is kept in _fixBottomPos.
        /// </summary>
        public int fixBottomPos { set { _fixBottomPos = value;  } }
        private string m_sCurrentContactSelection = "";
        private bool m_bIsInLimitedMode = false;
        private bool m_bIsSearching = false;
        /// <summary>
        /// Remembered previous selection; SetLayout resets it to None and an empty id before
        /// re-initialising the list.
        /// </summary>
        private SelectionType m_eLastSelectedType = SelectionType.None;
        private string m_sLastSelectedGroupId = string.Empty;

        /// <summary>
        /// Fixed ids for special selections; m_selectedGroupId starts as "None", the same text as
        /// _idNone.
        /// </summary>
        private string _idNone = "None";
        private string _idAll = "All";
        private string _idHandyContacts = "HandyContacts";

        private SelectionType m_selectedType = SelectionType.None;
        private string m_selectedGroupId = "None";
        /// <summary>
        /// Group and team selection popup; IsgroupTeamSelectionOpened reports whether it is
        /// visible, and AutoHideSearch hides its None option.
        /// </summary>
        private GroupTeamSelection _groupTeamSelection = new GroupTeamSelection();

        private ContactBoard contactBoard;
        private System.Windows.Forms.Label lbGroupTeamName;
        private System.Windows.Forms.Label lbGroupTeamType;
        private System.Windows.Forms.Label lbSearchInDirectory;
        private System.Windows.Forms.Label lbGroupTeamSelection;
        private System.Windows.Forms.Panel pnGroupTeam;
        private System.Windows.Forms.Panel pnGroupTeamSelection;
        private System.Windows.Forms.Panel pnLogo;
        private System.Windows.Forms.Panel pnSearchTop;
        private System.Windows.Forms.Panel pnSearchResult;
        private System.Windows.Forms.PictureBox pbLeft;
        private System.Windows.Forms.PictureBox pbRight;
        private System.Windows.Forms.PictureBox pbLogo;
        private Siemens.Windows.Forms.NewButton pbGroupTeamSelection;
        private System.Windows.Forms.PictureBox pbGroupMakeCall;
        private System.Windows.Forms.PictureBox pbGroupHamburger;
        private System.Windows.Forms.PictureBox pbGroupAddToBoard;
        private Siemens.Windows.Forms.NewButton pbSearchClean;
        private Siemens.Windows.Forms.NewButton pbSearchInDirectory;
        private System.Windows.Forms.PictureBox pbTeamGroup;
        private System.Windows.Forms.TextBox tbSearchText;
        private Siemens.OptiClient.Forms.Label SearchLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private Siemens.Windows.Forms.NewButton pbSearchAddToBoard;
        private Siemens.Windows.Forms.NewButton pbSearchMakeCall;
        private Siemens.Windows.Forms.NewButton pbVerticalDots;
        private System.Windows.Forms.Label lbSearchOrDial;
        private System.Windows.Forms.PictureBox pbGroupAddToBoardSmall;
        private System.Windows.Forms.PictureBox pbGroupMakeCallSmall;
        private System.Windows.Forms.Label lbSearchInDirectoryGetSizeOnly;
        private GroupTeamTabSelection _groupTeamTabSelection;
        private System.Windows.Forms.PictureBox hamburgerSmall;
        private Siemens.Windows.Forms.NewButton closeSearchOrDialPanel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Built in code rather than by the designer; the end of the constructor sets their
        /// position, size, colours and text.
        /// </summary>
        private System.Windows.Forms.Label lbNoResultsFoundText = new System.Windows.Forms.Label();
        private System.Windows.Forms.Label lbOutlookContactsText = new System.Windows.Forms.Label();
        private System.Windows.Forms.Panel panelOutlookContactsHorizontalLine = new System.Windows.Forms.Panel();

        private int _fixBottomPos = 0;
        /// <summary>
        /// Upper bound on the rows DockedHeight reserves; SetMaxDockLines changes it and clears the
        /// results.
        /// </summary>
        private int _maxDockedLines = 2;
        private ManagementFavorites _managementFavorites = null;
        private bool _isHamburguerMenuOpened = false;
        /// <summary>
        /// Exposed by reference through GroupTeamOrderList and GroupTeamHideList, so callers can
        /// edit them in place; OpenManagement copies their contents into the favorites dialog.
        /// </summary>
        private List<string>  m_GroupTeamOrderList = new List<string>();
        private List<string> m_GroupTeamHideList = new List<string>();
        private bool DelayedRepositionControlsTimeoutInitalize = true;

        #region Services
        private DirectoryService _contactDirectoryService = null;
        /// <summary>
        /// Looks the directory service up on first use and caches it. The `as` cast turns a missing
        /// or differently typed service into null, and a null result is looked up again on the next
        /// access.
        /// </summary>
        internal DirectoryService contactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(DirectoryService)) as DirectoryService;
                }
                return _contactDirectoryService;
            }
        }

        private TellMeWhenService _tellMeWhenService = null;
        /// <summary>
        /// Same lazy lookup, but with a direct cast, so a registered service of another type throws
        /// InvalidCastException instead of yielding null.
        /// </summary>
        internal TellMeWhenService tellMeWhenService
        {
            get
            {
                if (_tellMeWhenService == null)
                {
                    _tellMeWhenService = (TellMeWhenService)PluginManager.GetService(typeof(TellMeWhenService));
                }
                return _tellMeWhenService;
            }
        }
        private IUserProfiles _userProfiles = null;
        /// <summary>
        /// Lazy, cached profile lookup; the constructor checks the result for null before it reads
        /// HandyContacts.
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
        #endregion Services

        #endregion fields
        #region events
        public event SearchEventHandler ClickEvent;
        public event ResizeEventHandler ContactSelectionChanged;
        public event ResizeEventHandler SearchPerformed;
        public event ResizeEventHandler SearchCleared;
        public event EventHandler CloseEvent;
        public event EventHandler MenuEvent;
        /// <summary>
        /// Only acts when ClickEvent has a subscriber; otherwise even the menu path below is
        /// skipped. When PreferredWayOutgoingCall is 2 and the click comes from a MakeCall menu,
        /// dial and phone-conference actions open the make-call menu at e.Point instead of being
        /// forwarded. Dial passes no participant, and conference passes
        /// e.ConferenceSettingsParticipant. Every other combination goes straight to ClickEvent.
        /// </summary>
        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, OnClickEvent " + e.ActionValue);
            if (ClickEvent != null)
            {
                if (userProfiles.PreferredWayOutgoingCall == 2 
                    && e.SearchMenuType == MenuType.MakeCall)
                {
                    Trace.WriteLine("ContactSearchControl, OnClickEvent - userProfiles.PreferredWayOutgoingCall == 2 " + e.ActionValue);
                    if (e.Action == SearchAction.dial)
                    {
                        OpenMakeCallMenu(e.ActionValue, e.Point, null);
                    }
                    else if (e.Action == SearchAction.phoneConference)
                    {
                        OpenMakeCallMenu(e.ActionValue, e.Point, e.ConferenceSettingsParticipant);
                    }
                    else
                    {
                        ClickEvent(e);
                    }
                }
                else
                {
                    ClickEvent(e);
                }
            }
        }
        /// <summary>
        /// Handles clicks inside the make-call menus. With preference 2, any open submenu is closed
        /// and dropped first, so at most one exists. A title action then opens a new submenu for e.
        /// Any other action is forwarded and also closes the main menu. With any other preference
        /// the click is only forwarded.
        /// </summary>
        protected virtual void OnClickToMakeCallEvent(SearchEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, OnClickToMakeCallEvent " + e.ActionValue);
            if (userProfiles.PreferredWayOutgoingCall == 2)
            {
                if (_makeCallSubMenu != null)
                {
                    _makeCallSubMenu.Close();
                    _makeCallSubMenu = null;
                }

                if (e.Action == SearchAction.title)
                {
                    OpenMakeCallSubMenu(e);
                }
                else
                {
                    if (ClickEvent != null)
                    {
                        ClickEvent(e);
                    }
                    if (_makeCallMenu != null)
                    {
                        _makeCallMenu.Close();
                        _makeCallMenu = null;
                    }
                }
            }
            else
            {
                if (ClickEvent != null)
                {
                    ClickEvent(e);
                }
            }
        }

        /// <summary>
        /// Forwards the Enter-key action as is, without the preferred-way check that OnClickEvent
        /// applies.
        /// </summary>
        protected virtual void OnKeyEnterEvent(SearchEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        /// <summary>
        /// Exceptions thrown by subscribers are caught and handed to Failure.DoException, so they
        /// do not travel back into the code that changed the selection.
        /// </summary>
        private void OnContactSelectionChanged(ResizeType resizeType)
        {
            if (ContactSelectionChanged != null)
            {
                try
                {
                    ContactSelectionChanged(new ResizeEventArgs(resizeType));
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Uses the same guarded raise as OnContactSelectionChanged, with a fresh ResizeEventArgs
        /// for each call.
        /// </summary>
        private void OnSearchPerformed(ResizeType resizeType)
        {
            if (SearchPerformed != null)
            {
                try
                {
                    SearchPerformed(new ResizeEventArgs(resizeType));
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Same guarded pattern, raised after the results are cleared.
        /// </summary>
        private void OnSearchCleared(ResizeType resizeType)
        {
            if (SearchCleared != null)
            {
                try
                {
                    SearchCleared(new ResizeEventArgs(resizeType));
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Plain raise with this control as sender; unlike the ResizeType events, it has no
        /// exception guard.
        /// </summary>
        protected virtual void OnCloseEvent(EventArgs e)
        {
            if (CloseEvent != null)
            {
                CloseEvent(this, e);
            }
        }

        /// <summary>
        /// With no subscriber, the control falls back to opening its own search-or-dial panel
        /// through ShowSearchOrDial(true).
        /// </summary>
        protected virtual void OnMenuEvent(EventArgs e)
        {
            if (MenuEvent != null)
            {
                MenuEvent(this, e);
            }
            else
            {
                ShowSearchOrDial(true);
            }

        }

        public event EventHandler MakeCallMenuOpened;
        private void OnMakeCallMenuOpened(EventArgs e)
        {
            if (MakeCallMenuOpened != null)
            {
                MakeCallMenuOpened(this, e);
            }
        }

        public event EventHandler MakeCallMenuClosed;
        /// <summary>
        /// The closing arguments of the menu form are passed on unchanged as the EventArgs of
        /// MakeCallMenuClosed.
        /// </summary>
        private void OnMakeCallMenuClosed(FormClosingEventArgs e)
        {
            if (MakeCallMenuClosed != null)
            {
                MakeCallMenuClosed(this, e);
            }
        }
        #endregion events
        #region Properties
        public bool isSearchOrDial
        {
            get
            {
                return _isSearchOrDial;
            }
        }
        public int MaxDockedLines
        {
            get
            {
                return _maxDockedLines;
            }
            set
            {
                _maxDockedLines = value;
            }
        }
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<string> GroupTeamOrderList
        {
            get
            {
                return m_GroupTeamOrderList;
            }
        }
        public List<string> GroupTeamHideList
        {
            get
            {
                return m_GroupTeamHideList;
            }
        }
        /// <summary>
        /// Tiles per row = (Width - scrollbar width) / minimum tile width, at least 1. Rows =
        /// contact count divided by tiles per row, rounded up and capped at _maxDockedLines. The
        /// tab strip height is added on top. Example: Width 400, scrollbar 17 and minimum 180 give
        /// 383 / 180 = 2 per row. Then 5 contacts give 2 full rows plus 1 partial, which is 3,
        /// capped to 2. The result is 2 × tile height + tab strip height.
        /// </summary>
        public int DockedHeight
        {
            get
            {
                int widthTest = this.Width - SystemInformation.VerticalScrollBarWidth;
                widthTest = widthTest / _minUserContactExWidth;
                if (widthTest < 1) widthTest = 1;

                int totalContactCount = 1;
                if (_currentContactListCount > 0)
                    totalContactCount = _currentContactListCount;
                int iTotalLines = totalContactCount / widthTest;
                int iPartialLines = totalContactCount % widthTest;
                if (iPartialLines > 0)
                    iTotalLines++;
                if (iTotalLines > _maxDockedLines)
                    iTotalLines = _maxDockedLines;
                int height = iTotalLines * _userContactExHeight  + _groupTeamTabSelection.Height;

                Trace.WriteLine("ContactSearchControl, DockedHeight: " + height.ToString());
                return height;
            }
        }

        /// <summary>
        /// Position of pbVerticalDots in its parent's coordinates, not in screen coordinates.
        /// </summary>
        public Point menuLocation
        {
            get
            {
                return pbVerticalDots.Location;
            }
        }

        public SelectionType SelectedType
        {
            get
            {
                return m_selectedType;
            }
        }
        internal void SetFocusOntbSearchText()
        {
            if (tbSearchText != null)
            {
                tbSearchText.Focus();
                tbSearchText.Select();
            }
        }
        /// <summary>
        /// SendKeys.Send targets the active application, and keyPressed uses SendKeys syntax, so
        /// characters such as +, ^, % and braces act as modifiers or key codes rather than literal
        /// text.
        /// </summary>
        internal void SendKey(string keyPressed)
        {
            System.Windows.Forms.SendKeys.Send(keyPressed);
        }
        public string SelectedGroupId
        {
            get
            {
                return m_selectedGroupId;
            }
        }
        public string CurrentContactSelectionText
        {
            get
            {
                return m_sCurrentContactSelection;
            }
        }

        public int getLayout
        {
            get
            {
                return _layout;
            }
        }
        /// <summary>
        /// True when the hamburger flag is set or the favorites dialog is visible; reads
        /// _managementFavorites, which the constructor assigns.
        /// </summary>
        public bool IsSubMenuOpened {
            get
            {
                return _isHamburguerMenuOpened || _managementFavorites.Visible;
            }
        }

        public bool IsgroupTeamSelectionOpened {
            get
            {
                if ((_groupTeamSelection != null) && _groupTeamSelection.Visible)
                    return true;
                return false;
            }
        }
        #endregion Properties

        public delegate void safeOpenManagement();
        /// <summary>
        /// Calls from a non-UI thread re-post themselves with BeginInvoke and return at once. If
        /// the favorites dialog is hidden, its order and hide lists are cleared and refilled from
        /// this control's lists before it is positioned. If it is already visible, it is shown
        /// again with its lists and location untouched.
        /// </summary>
        public void OpenManagement()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new safeOpenManagement(OpenManagement));
            }
            else
            {
                if (!_managementFavorites.Visible)
                {
                    _managementFavorites.GroupTeamOrderList.Clear();
                    foreach (string sGroup in m_GroupTeamOrderList)
                        _managementFavorites.GroupTeamOrderList.Add(sGroup);
                    _managementFavorites.GroupTeamHideList.Clear();
                    foreach (string sGroup in m_GroupTeamHideList)
                        _managementFavorites.GroupTeamHideList.Add(sGroup);
                    // Places the dialog 10 px right and 10 px down from the screen point computed
                    // for this.Location, then lets Utils adjust the form's location.
                    _managementFavorites.Location = new Point(this.PointToScreen(this.Location).X + 10, this.PointToScreen(this.Location).Y + 10);
                    Utils.getInstance().fixFormLocation(_managementFavorites, true);
                }
                _managementFavorites.Show();
            }
        }

        public delegate void SetLayoutDelegate(int layout);
        /// <summary>
        /// Does nothing unless the layout id actually changes. Layout 2 switches the minimum tile
        /// width to 90, and every other id uses 180. The tile height is then re-measured for the
        /// new layout. After that the results are cleaned, the current selection is rebuilt and the
        /// private search runs again with the text already in the box.
        /// </summary>
        public void SetLayout(int layout)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetLayoutDelegate(SetLayout), new object[] { layout });
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, SetLayout: " + layout);
                if (_layout != layout)
                {
                    _layout = layout;
                    if (_layout == 2)
                        _minUserContactExWidth = _minUserContactExWidth_layout2;
                    else
                        _minUserContactExWidth = _minUserContactExWidth_default;
                    // Builds a throwaway tile with null contacts only to read its height for this
                    // layout, which DockedHeight then uses.
                    _userContactExHeight = (new UserContactEx(null, null,
                            false, false, _layout)).Height;
                    // The remembered previous selection is cleared before the results are cleaned
                    // and the current selection is re-initialised.
                    m_eLastSelectedType = SelectionType.None;
                    m_sLastSelectedGroupId = string.Empty;
                    SearchCleanResult();
                    InitializeContactListSelection(m_selectedType, m_selectedGroupId);
                    // Hides the group or team panel, and in auto-hide mode also the three small
                    // group buttons.
                    ChangeControlsVisibleProperty(false, false, new Control[] { pnGroupTeam });
                    if (_isAutoHideSearch)
                    {
                        ChangeControlsVisibleProperty(false, false, new Control[] { pbGroupAddToBoardSmall });
                        ChangeControlsVisibleProperty(false, false, new Control[] { hamburgerSmall });
                        ChangeControlsVisibleProperty(false, false, new Control[] { pbGroupMakeCallSmall });
                    }
                    SearchPrivateContacts(tbSearchText.Text);
                }
            }
        }

        public delegate void SetMaxDockLinesDelegate(int docklines);
        /// <summary>
        /// Marshals to the UI thread like the other setters; a changed value also clears the
        /// current results.
        /// </summary>
        public void SetMaxDockLines(int docklines)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetMaxDockLinesDelegate(SetMaxDockLines), new object[] { docklines });
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, SetMaxDockLines: " + docklines);
                if (_maxDockedLines != docklines)
                {
                    _maxDockedLines = docklines;
                    SearchCleanResult();
                }
            }
        }

        public delegate void HideLogoDelegate();
        /// <summary>
        /// The search bar moves to Top = 0 to take the place of the hidden logo panel, and the
        /// contact board hides its own logo too.
        /// </summary>
        public void HideLogo()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new HideLogoDelegate(HideLogo));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, HideLogo");
                _isHideLogo = true;
                pnLogo.Hide();
                contactBoard.HideLogo();
                pnSearchTop.Top = 0;
            }
            
        }

        public delegate void HideSearchDelegate();
        /// <summary>
        /// Switches to auto-hide mode: removes the None option from the selection popup and builds
        /// the repeating 10-second timer without starting it. It then shows the close button and
        /// calls ShowSearchOrDial(false). Each call builds a new timer and attaches a new handler.
        /// </summary>
        public void AutoHideSearch()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new HideSearchDelegate(AutoHideSearch));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, AutoHideSearch");
                _groupTeamSelection.HideNoneOption();
                _isAutoHideSearch = true;
                _tmrAutoHideSearch = new Timer();
                _tmrAutoHideSearch.Elapsed += new ElapsedEventHandler(TimerAutoHideSearch_Elapsed);
                _tmrAutoHideSearch.Interval = _delayAutoHideSearch;
                _tmrAutoHideSearch.AutoReset = true;
                closeSearchOrDialPanel.Show();
                ShowSearchOrDial(false);
            }
        }
        
        /// <summary>
        /// Reuses HideSearchDelegate because that delegate has the same parameterless signature.
        /// </summary>
        public void ActivateSearchOrDial()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new HideSearchDelegate(ActivateSearchOrDial));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, ActivateSearchOrDial");
                _isSearchOrDial = true;
                // MinimumSize is cleared first because WinForms clamps Height to MinimumSize;
                // without that step, Height = 0 would not collapse the panel.
                pnGroupTeamSelection.MinimumSize = new Size(0,0);
                pnGroupTeamSelection.Height = 0;
            }
        }

        /// <summary>
        /// Pulls the point back inside the primary screen only, with a 50 px margin at the bottom
        /// and 10 px at the right. Example: screen bottom 1080, Height 300 and Y 900 give 900 + 300
        /// &gt; 1080, so Y becomes 1080 - 300 - 50 = 730. The clamped point is stored in _location
        /// and applied to Location.
        /// </summary>
        public void SetInitialLocation(Point location)
        {
            Trace.WriteLine("ContactSearchControl, SetInitialLocation: " + location);
            Rectangle screen = Screen.PrimaryScreen.Bounds;

            if (location.Y + this.Height > screen.Bottom)
            {
                location.Y = screen.Bottom - this.Height - 50;
            }
            if (location.X + this.Width > screen.Right)
            {
                location.X = screen.Right - this.Width - 10;
            }
            _location = location;
            this.Location = location;

        }


        public ContactSearchControl()
        {
            InitializeComponent();
            // In the Visual Studio designer, construction stops after InitializeComponent, so no
            // services, threads or timers are touched there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            
            // Handy contacts load only when the directory service exists and the profile has a
            // non-empty HandyContacts value. That value is used as a department name in a search
            // limited to _MaxResult entries. The singleton receives a one-entry dictionary keyed
            // by that value only when the search found at least one contact.
            if (contactDirectoryService != null)

            {
                if (userProfiles != null && !string.IsNullOrEmpty(userProfiles.HandyContacts))
                {
                    Dictionary<string, IList<Siemens.OptiClient.Base.Contacts.Contact>> dict = new Dictionary<string, IList<Siemens.OptiClient.Base.Contacts.Contact>>();
                    companyContactsList = contactDirectoryService.SearchByDepartment(_userProfiles.HandyContacts, _MaxResult, false);
                    if (companyContactsList.Count > 0)
                    {
                        dict.Add(_userProfiles.HandyContacts, companyContactsList);
                        UCHandyContacts.getInstance().Contacts = dict;
                    }
                }
            }

            // Hooks the global make-outgoing-call hotkey and the click forwarding of the
            // outgoing-call window.
            RegisterToOpenMakeOutgoingCallWindow();

            // Shared favorites dialog; its clicks are handled by managementFavorites_ClickEvent.
            _managementFavorites = ManagementFavorites.getInstance();
            _managementFavorites.ClickEvent     += new EventHandler(managementFavorites_ClickEvent);

            // Records the designed height before later code resizes the search bar.
            _pnSearchTopHeight = pnSearchTop.Height;
            CreateHandles();

            SearchLabel.Text = l_sSearchOrDialText;
            lbSearchOrDial.Text = l_sSearchOrDialText;

            toolTip.RemoveAll();
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(pbSearchClean, l_stoolTipClearText);
            toolTip.SetToolTip(closeSearchOrDialPanel, l_stoolTipCloseText);
            toolTip.SetToolTip(pbSearchMakeCall, l_stoolTipMakeCallText);
            toolTip.SetToolTip(pbGroupAddToBoard, l_stoolTipAddToActionBarText);
            toolTip.SetToolTip(pbSearchInDirectory, l_stoolTipSearchInDirectoryText);
            toolTip.SetToolTip(pbSearchAddToBoard, l_stoolTipAddToActionBarText);

            pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(Siemens.OptiClient.PhoneControls.Properties.Resources.DefaultGroup);
            lbSearchInDirectory.Text = l_sPressEnterToSearchForMoreContactsText;
            lbSearchInDirectoryGetSizeOnly.Text = l_sPressEnterToSearchForMoreContactsText;
            toolTip.SetToolTip(lbSearchInDirectory, l_sOptionsText);
            toolTip.SetToolTip(pbVerticalDots, l_sOptionsText);

            toolTip.SetToolTip(pbGroupAddToBoardSmall, l_stoolTipAddToActionBarText);
            toolTip.SetToolTip(hamburgerSmall, l_stoolTipOptionsText);
            toolTip.SetToolTip(pbGroupMakeCallSmall, l_stoolTipMakeCallText);

            this.MouseWheel += new MouseEventHandler(ContactSearchControl_MouseWheel);
            this.VisibleChanged += new EventHandler(ContactSearchControl_VisibleChanged);

            tbSearchText.Multiline = false;
            tbSearchText.Enabled = true;

            // Contact board clicks go through OnClickEvent, so they get the same preferred-way
            // routing as other clicks.
            contactBoard.ClickCloseEvent += new EventHandler(contactBoard_ClickCloseEvent);
            contactBoard.ClickEvent += new SearchEventHandler(OnClickEvent);
            contactBoard.RequestForceResizeEvent += new EventHandler(ContactBoard_RequestForceResizeEvent);

            // Named thread so it can be identified while debugging; it starts immediately from the
            // constructor.
            _threadLoadServices = new Thread(new ThreadStart(threadLoadServicesStart));
            _threadLoadServices.Name = "LoadServicesContactSearch";
            _threadLoadServices.Start();
            // Both timers are one-shot with a 500 ms interval; Start must be called again for each
            // new delay.
            m_updatePrivateSearchResultTimer = new System.Timers.Timer();
            m_updatePrivateSearchResultTimer.AutoReset = false;
            m_updatePrivateSearchResultTimer.Interval = SEARCH_RESULT_UPDATE_DELAY;
            m_updatePrivateSearchResultTimer.Elapsed += new ElapsedEventHandler(UpdatePrivateSearchResultTimer_Elapsed);

            m_updateGroupTeamTimer = new System.Timers.Timer();
            m_updateGroupTeamTimer.AutoReset = false;
            m_updateGroupTeamTimer.Interval = GROUPTEAM_UPDATE_DELAY;
            m_updateGroupTeamTimer.Elapsed += new ElapsedEventHandler(UpdateGroupTeamTimer_Elapsed);

            #region Logo
            // Loads the logo by resource name; if nothing is returned, pbLogo keeps its designed
            // image.
            System.Drawing.Image logoImage = OptiClientSchema.LoadLogoImage("logo_for_dark_background_100x40");
            if (logoImage != null)
            {
                pbLogo.Image = logoImage;
            }
            #endregion Logo

            // Measures the initial tile height for layout 0, so DockedHeight has a value before
            // SetLayout is ever called.
            _userContactExHeight = (new UserContactEx(null, null,
                    false, false, 0)).Height;

            pbVerticalDots.TabStop = true;
            lbSearchOrDial.TabStop = false;
            resizeSearchPanel();

            // The initial focus goes to the first tabbable control, and only at run time.
            if (!this.DesignMode)
            {
                InitializeFocus();
            }

            Utils.getInstance().EnableAccessibility(this);
            Utils.getInstance().EnableAccessibility(pnGroupTeamSelection);
            Utils.getInstance().EnableAccessibility(pnSearchTop);
            //  Call button fro Official Search is tabbable. 
            if (!Utils.getInstance().IsKeyBoardNavigationEnabled())
            {
                // With keyboard navigation turned off, the directory search button is still kept
                // in the tab order, and its accessibility is turned off.
                pbSearchInDirectory.TabStop = true;
                pbSearchInDirectory.DisableAccessibility = true;
            }
            // added several labels to show common text when no results are found
            lbNoResultsFoundText.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // set foreColor for text 
            lbNoResultsFoundText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            // Placed at (11, 5) with size 250 × 23; this code does not add the label to any
            // parent.
            lbNoResultsFoundText.Location = new System.Drawing.Point(11, 5);
            lbNoResultsFoundText.Name = "message";
            lbNoResultsFoundText.Size = new System.Drawing.Size(250, 23);
            lbNoResultsFoundText.TabIndex = 0;
            lbNoResultsFoundText.Text = l_slNoResultsFoundText;
            lbNoResultsFoundText.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            lbNoResultsFoundText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbNoResultsFoundText.Show();

            // Section heading label, 30 px tall, with bold grey text on white; like the no-results
            // label, it is not given a parent here.
            lbOutlookContactsText.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lbOutlookContactsText.AutoSize = false;
            lbOutlookContactsText.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lbOutlookContactsText.BackColor = System.Drawing.Color.White;
            lbOutlookContactsText.ForeColor = System.Drawing.Color.FromArgb(169, 169, 169);
            lbOutlookContactsText.Location = new System.Drawing.Point(11, 5);
            lbOutlookContactsText.Name = "outlooklabel";
            lbOutlookContactsText.Size = new System.Drawing.Size(250, 30);
            lbOutlookContactsText.TabIndex = 0;
            lbOutlookContactsText.Text = l_slOutlookContactsText;
            lbOutlookContactsText.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            lbOutlookContactsText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbOutlookContactsText.Show();

            // A 1 px grey panel parented to the heading label and docked to its bottom, so it
            // spans the label's width as a separator line.
            panelOutlookContactsHorizontalLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            panelOutlookContactsHorizontalLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelOutlookContactsHorizontalLine.Location = new System.Drawing.Point(0, 30);
            panelOutlookContactsHorizontalLine.Margin = new System.Windows.Forms.Padding(0);
            panelOutlookContactsHorizontalLine.Name = "panelOutlookContactsHorizontalLine";
            panelOutlookContactsHorizontalLine.Size = new System.Drawing.Size(250, 1);
            panelOutlookContactsHorizontalLine.TabIndex = 0;
            panelOutlookContactsHorizontalLine.TabStop = false;
            panelOutlookContactsHorizontalLine.Parent = lbOutlookContactsText;
        }

        /// <summary>
        /// Resolves the view manager through the platform service manager. If it is missing,
        /// neither the hotkey nor the outgoing-call window's click forwarding is wired. If the
        /// window's singleton is null, only the hotkey is wired.
        /// </summary>
        private void RegisterToOpenMakeOutgoingCallWindow()
        {
            IViewManager viewManager = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            Trace.WriteLine("ContactSearchControl, RegisterToOpenMakeOutgoingCallWindow");
            if (viewManager != null)
            {
                viewManager.HotKey_ShowMakeOutgoingCall += new NumberToDialEventHandler(ViewManager_HotKey_ShowMakeOutgoingCall);
                _makeOutgoingCall = MakeOutgoingCall.getInstance();
                if (_makeOutgoingCall != null)
                {
                    _makeOutgoingCall.ClickEvent += new SearchEventHandler(MakeOutgoingCall_ClickEvent);
                }
            }
            Trace.WriteLine("ContactSearchControl, RegisterToOpenMakeOutgoingCallWindow");
        }
        /// <summary>
        /// Re-fetches the singleton and shows it only when CanInitConnection accepts the number.
        /// The number is first passed to SetClipboardText. Show, Activate, BringToFront and Focus
        /// then bring the window forward with input focus.
        /// </summary>
        private void ViewManager_HotKey_ShowMakeOutgoingCall(object sender, NumberToDialEventArgs e)
        {
            _makeOutgoingCall = MakeOutgoingCall.getInstance();
            if (_makeOutgoingCall.CanInitConnection(e.NumberToDial))
            {
                _makeOutgoingCall.SetClipboardText(e.NumberToDial);
                _makeOutgoingCall.Show();
                _makeOutgoingCall.Activate();
                _makeOutgoingCall.BringToFront();
                _makeOutgoingCall.Focus();
            }
        }

        /// <summary>
        /// Forwards straight to ClickEvent, skipping the preferred-way check in OnClickEvent.
        /// </summary>
        private void MakeOutgoingCall_ClickEvent(SearchEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        /// <summary>
        /// Raises CloseEvent with empty arguments so the host can close the surrounding form.
        /// </summary>
        internal void CloseForm()
        {
            OnCloseEvent(new EventArgs());
        }

        /// <summary>
        /// Lazy, cached lookup with a direct cast, like tellMeWhenService; a null result is looked
        /// up again on the next access.
        /// </summary>
        private Siemens.OptiClient.UserDeviceService.UserDeviceService UserDeviceService {
            get
            {
                if (_userDeviceService == null)
                {
                    _userDeviceService = (Siemens.OptiClient.UserDeviceService.UserDeviceService)PluginManager.GetService(typeof(Siemens.OptiClient.UserDeviceService.UserDeviceService));
                }
                return _userDeviceService;
            }
        }
        private Siemens.OptiClient.UserDeviceService.UserDeviceService _userDeviceService = null;

        #region focus
        /// <summary>
        /// Focuses and selects the first tabbable control found in tab order; if no control
        /// qualifies, focus is left unchanged.
        /// </summary>
        public void InitializeFocus()
        {
            Control tobeFocusControl = GetControlWithLowestTabIndex(this.Controls);
            if (tobeFocusControl != null)
            {
                Trace.WriteLine("ContactSearchControl, InitializeFocus");
                tobeFocusControl.Focus();
                tobeFocusControl.Select();
            }
        }

        /// <summary>
        /// Sorts a copy of the collection with _tabIndexComparer and walks it in that order. Each
        /// control's children are searched first, so a tabbable descendant wins over the container
        /// itself. A container with no tabbable descendant is returned only if it has TabStop set
        /// itself. A control with TabStop false is skipped, and null means nothing in this subtree
        /// can take focus.
        /// </summary>
        private Control GetControlWithLowestTabIndex(Control.ControlCollection controlCollection)
        {
            System.Collections.ArrayList tabOrderArray = new System.Collections.ArrayList(controlCollection);
            tabOrderArray.Sort(_tabIndexComparer);
            Control result = null;
            foreach (Control control in tabOrderArray)
            {
                if (control.Controls.Count > 0)
                {
                    result = GetControlWithLowestTabIndex(control.Controls);
                }

                if (result != null)
                {
                    return result;
                }

                if (!control.TabStop)
                {
                    continue;
                }

                return control;
            }

            return result;
        }
        #endregion
    }
}
