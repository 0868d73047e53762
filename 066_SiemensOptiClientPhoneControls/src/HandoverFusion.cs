/*
 * A borderless, topmost popup form for moving an active audio call: an upper panel lists the
 * user's own devices for handover, and a search box finds contacts or numbers to transfer the call
 * to. ShowPopup wraps the form in a ShowPopupWindow, fills the device panel through LoadDevices
 * and places the form near the owner control; a device button click either raises ClickEvent or
 * runs the call's "Handover" command. Typing rebuilds the result list around a directory-search
 * entry, and clicking that entry, or pressing Enter on text that is not a phone number, queries
 * the directory service and lists the matching contacts, while a worker thread re-applies each row
 * on the UI thread. A chosen number or contact is copied into the hidden newCallTextbox, and
 * TransferToButton_Click resolves the transfer address from it. The form closes when the popup
 * hides, when the cursor stays outside it for 500 ms, or when the call disconnects and no audio
 * connection is left.
 */
namespace Siemens.OptiClient.PhoneControls
{
    using System;
    using System.Windows.Forms;
    using Siemens.Runtime;
    using System.Management;
    using System.Drawing;

    using Siemens.OptiClient.Audio;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.DirectoryService;
    using Siemens.OptiClient.Plugins;
    using Siemens.Windows.Forms;
    using Siemens.OptiClient.UserDeviceService;
    using EventBroker;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.DeviceService;
    using Siemens.OptiClient.Base.UserProfiles;
    using Siemens.Windows;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using Siemens.OptiClient.PhoneControls.Properties;
    using System.Text;
    using System.Linq;
    using Newtonsoft.Json;
    using Siemens.Communication;
    using Siemens.OptiClient.Runtime;
    using String = System.String;
    using Form = System.Windows.Forms.Form;
    using MediaTypes = Siemens.OptiClient.Base.MediaTypes;

    public class HandoverFusion : Form
    {
        /// <summary>
        /// Subtype codes are compared with DeviceInfo.SubType as decimal strings through ToString,
        /// so for example DEVICE_SUBTYPE_OFFICE matches the string "3"; only the autopilot, office,
        /// mobile-cellular and mobile codes are read in this class.
        /// </summary>
        private const int DEVICE_SUBTYPE_NONE = 0;
        private const int DEVICE_SUBTYPE_CELL = 1;
        private const int DEVICE_SUBTYPE_HOME = 2;
        private const int DEVICE_SUBTYPE_OFFICE = 3;
        private const int DEVICE_SUBTYPE_CONFERENCE_ROOM = 4;
        private const int DEVICE_SUBTYPE_PC = 5;
        private const int DEVICE_SUBTYPE_MOBILE = 6;
        private const int DEVICE_SUBTYPE_MOBILECELLULAR = 7;
        private const int DEVICE_SUBTYPE_AUTOPILOT = 8;
        #region Variables & Consts

        /// <summary>
        /// One reusable entry that SearchPrivateContacts removes and re-adds as the last row of
        /// SearchResult on every non-empty search text; its click runs SearchPublicContacts.
        /// </summary>
        private DirectorySearch _directorySearch = null;
        /// <summary>
        /// Set by SearchPrivateContacts to make threadUpdatePublicContactStart break out of its row
        /// loop; the thread clears it again when it finishes.
        /// </summary>
        private bool _isStopThread = false;
        /// <summary>
        /// Row height in pixels for SearchResult rows, also the one-row height the panel falls back
        /// to when empty; HMaxTransfer is the row pitch of the device buttons in TransferResult.
        /// </summary>
        private int HMaxUserContacts = 26;
        private int HMaxTransfer = 29;
        /// <summary>
        /// Upper bound on the number of contacts requested from the directory service per search.
        /// </summary>
        private int _MaxResult = 101;
        /// <summary>
        /// One-pixel inset matching the form's Padding of 1, kept clear for the border that
        /// drawBorder paints.
        /// </summary>
        private int Border = 1;
        /// <summary>
        /// Number of rows SearchResult grows to before its height stops growing and the panel
        /// scrolls; the constructor defaults it to 10.
        /// </summary>
        private int m_CountMax;
        /// <summary>
        /// True right after a first Escape press; any other key resets it, so only two consecutive
        /// Escapes clear the search text.
        /// </summary>
        private bool pressESC = false;
        /// <summary>
        /// Taken by MouseLeaveTimerToClose_Elapsed so the cursor check, the close and the timer
        /// stop run as one step.
        /// </summary>
        private readonly object _lockBeforeClose = new object();
        private Thread _threadUpdatePublicContacts;
        /// <summary>
        /// One-shot timer that every MouseLeave handler starts; when it elapses the form closes if
        /// the cursor is outside it.
        /// </summary>
        readonly System.Timers.Timer _mouseLeaveTimerToClose;
        /// <summary>
        /// Non-null while a popup is showing; ShowPopup returns early while it is set, and
        /// Popupwindow_WindowHide clears it.
        /// </summary>
        private ShowPopupWindow m_popupWindow = null;
        /// <summary>
        /// Read by MakeTransfer as the fallback target when no number text is given.
        /// </summary>
        private Contact m_contactLastSelectedContact = null;

        public string m_sCommand = "cancel";
        private string m_sNewNumber = "";
        /// <summary>
        /// When set, TransferToButton_Click prefers it over typed text that does not start like a
        /// number and skips the local contact lookup.
        /// </summary>
        private string m_sLastSelectedContactNumber = null;
        private const int MAX_LAST_DIALED_LIST = 20;
        private UserDeviceService m_userDeviceService = null;
        private AudioConnection m_call = null;
        private Siemens.OptiClient.Forms.ContextMenu deviceDialedNumbersListContextMenu;
        /// <summary>
        /// Command whose first parameter MakeTransfer fills with the target address before invoking
        /// it.
        /// </summary>
        private Command m_commandTransferCommand = null;

        DirectoryService _contactDirectoryService = null;



        /// <summary>
        /// Resolved lazily from the plugin manager; while the service is not registered the field
        /// stays null and each access asks again.
        /// </summary>
        internal DirectoryService contactDirectoryService
        {
            get
            {
                if (this._contactDirectoryService == null)
                {
                    this._contactDirectoryService = PluginManager.GetService(typeof(DirectoryService)) as DirectoryService;
                }
                return this._contactDirectoryService;
            }
        }
        Contact[] _privateContactArray = null;


        /// <summary>
        /// Caches the array returned by the first read; every later read returns that same
        /// reference.
        /// </summary>
        internal Contact[] privateContactArray
        {
            get
            {
                if (_privateContactArray == null)
                {
                    _privateContactArray = ContactManager.Contacts.Items;
                }
                return _privateContactArray;
            }
        }

        /// <summary>
        /// Raised through OnClickEvent by HandoverDevice_Click when the user profile asks for a
        /// handover warning, in place of running the handover here.
        /// </summary>
        [EventSubscription(topic: "noevent", Delivery.Guaranteed)]
        public event SearchEventHandler ClickEvent;

        IUserProfiles _userProfiles = null;


        private IUserProfiles UserProfiles
        {
            get
            {
                if (this._userProfiles == null)
                {
                    this._userProfiles = PluginManager.GetService(typeof(IUserProfiles)) as IUserProfiles;
                }
                return this._userProfiles;
            }
        }

        /// <summary>
        /// The null check lets the event fire when nobody subscribed without throwing.
        /// </summary>
        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            if (this.ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        /// <summary>
        /// Click handler of each directory result row; only the dial action is handled, and the
        /// value goes into newCallTextbox because TransferToButton_Click reads its target from
        /// there.
        /// </summary>
        protected virtual void OnAddClickEvent(SearchEventArgs e)
        {
            if (e.Action == SearchAction.dial)
            {
                this.newCallTextbox.Text = e.ActionValue;
                TransferToButton_Click(this, e);
            }
        }

        /// <summary>
        /// Enter-key path from SearchText_KeyDown; it feeds the typed number into the same transfer
        /// path as a clicked result row.
        /// </summary>
        protected virtual void OnKeyEnterEvent(SearchEventArgs e)
        {
            SearchEventArgs args = e as SearchEventArgs;
            if (args.Action == SearchAction.dial)
            {
                this.newCallTextbox.Text = args.ActionValue;
                TransferToButton_Click(this, e);
            }
        }

        #endregion

        /// <summary>
        /// The localized strings are read once when the type is initialized, each with an English
        /// fallback used when the lookup yields no translation.
        /// </summary>
        static readonly string lng_topic = "TransferFusion";
        static readonly string SearchForNumberOrContact = Lng.GetString(lng_topic, "SearchForNumberOrContact.Text", "Search for contact or number");
        static readonly string TransferToAnotherPersonText = Lng.GetString(lng_topic, "TransferToAnotherPerson.Text", "Transfer to another person");
        static readonly string MergeCallsText = Lng.GetString(lng_topic, "MergeCalls.Text", "Merge calls together");
        static readonly string TransferToCallWaitingText = Lng.GetString(lng_topic, "TransferToCallWaiting.Text", "Transfer to call waiting");
        static readonly string DirectorySearchDialogText = Lng.GetString(lng_topic, "DirectorySearchDialog.Text", "Directory Search");
        static readonly string ErrorFindingDirectoryService = Lng.GetString(lng_topic, "MsgBoxDirectoryServiceNotAvailableErrorMessage", "Directory Service is not configured for your client. Refer to help to fix it.");
        static readonly string TransferFusionText = Lng.GetString(lng_topic, "TransferFusion", "Transfer the Connection");
        static readonly string TransferFusionTitle = Lng.GetString(lng_topic, "TransferFusion.Text", "Transfer Call");
        static readonly string TransferToButtonText = Lng.GetString(lng_topic, "TransferToButton.Text", "Transfer Call To");
        static readonly string SelectDeviceOrUserNameLabelText = Lng.GetString(lng_topic, "SelectDeviceOrUserNameLabel.Text", "Select or type a number or contact name:");
        static readonly string HANDOVER_DIALOG_TEXT = Lng.GetString(lng_topic, "UserTextHandoverDialogText721", "Handover to device:");
        /// <summary>
        /// Custom field key that GetActualNumber reads; a non-empty value becomes a
        /// "user:"-prefixed target.
        /// </summary>
        static string SYM_USER_ID_INDEX = "SymUserId";

        #region CTOR

        /// <summary>
        /// The call is stored and subscribed to here, so a disconnect can close the form; CountMax
        /// limits the visible search rows before scrolling starts.
        /// </summary>
        public HandoverFusion(AudioConnection call, Command commandTransferCommand, int CountMax = 10)
        {
            this.m_CountMax = CountMax;
            this.m_call = call;
            this.m_commandTransferCommand = commandTransferCommand;
            // Must run before the lines below, which all touch controls it creates.
            InitializeComponent();
            this.MouseWheel += TransferFusion_MouseWheel;

            Search.Text = SearchForNumberOrContact;
            Title.Text = TransferToAnotherPersonText;

            Siemens.OptiClient.EventBroker.EventInspector.Register(this);

            DirectoryService contactDirectoryService = PluginManager.GetService(typeof(DirectoryService)) as DirectoryService;
            this.deviceDialedNumbersListContextMenu = new Siemens.OptiClient.Forms.ContextMenu();

            _directorySearch = new DirectorySearch();
            // Leaves room for a vertical scroll bar: with a 260-pixel panel and a 17-pixel scroll
            // bar the entry is 260 - 17 - 1 - 2 = 240 pixels wide.
            _directorySearch.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - Border * 2;
            _directorySearch.ClickEvent += new EventHandler(SearchPublicContacts_Click);

            // Created but not started here; SearchPublicContacts replaces and starts a new thread
            // per search, and SearchPrivateContacts only checks whether this one is alive.
            _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
            _threadUpdatePublicContacts.Name = "UpdateTransferFusionImage";

            // Clears the designer's placeholder text; the SearchPrivateContacts call below then
            // takes its empty-text branch, hiding the result list and sizing the form without it.
            SearchText.Text = "";
            SearchText.Multiline = false;

            SearchPrivateContacts();

            // Close Popup window when mouse leaves as the Popupwindow has the feature to hide on mouse click outside.
            // Mouse Leave to Close: When mouse leaves the handover area for more than 500ms, close popup window.
            this._mouseLeaveTimerToClose = new System.Timers.Timer();
            // With AutoReset false the timer fires once per Start, 500 ms after the last
            // MouseLeave that started it.
            this._mouseLeaveTimerToClose.Interval = 500;
            this._mouseLeaveTimerToClose.AutoReset = false;
            this._mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;
            // The handler may be raised off the UI thread; m_call_StateChanged marshals itself
            // back before touching the form.
            this.m_call.StateChanged += new EventHandler(m_call_StateChanged);
        }

        #endregion

        /// <summary>
        /// Lets the timer's Elapsed handler re-enter itself on the UI thread, since
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set.
        /// </summary>
        private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, System.Timers.ElapsedEventArgs e);

        /// <summary>
        /// Fits every row to the panel's current width: 260 - 2 = 258 pixels without a scroll bar,
        /// or 260 - 17 - 1 - 2 = 240 with a 17-pixel one; it must run after the panel height is
        /// set, as that decides whether the scroll bar shows.
        /// </summary>
        private void SearchResultResizeUserButton()
        {

            foreach (System.Windows.Forms.Control button in SearchResult.Controls)
            {
                if (!SearchResult.VerticalScroll.Visible)
                {
                    button.Width = SearchResult.Width - Border * 2;
                }
                else
                {
                    button.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - Border * 2;
                }
            }
        }

        /// <summary>
        /// Walks the current result rows and re-assigns each UserContact's ContactInfo on the UI
        /// thread so its setter runs again; the loop checks _isStopThread before each row and ends
        /// early when a new search sets it.
        /// </summary>
        private void threadUpdatePublicContactStart()
        {
            try
            {
                Trace.WriteLine("threadUpdatePublicContact starts");
                foreach (Control button in SearchResult.Controls)
                {
                    if (_isStopThread)
                        break;
                    if (button is UserContact)
                    {
                        safeChangeContactImage((UserContact)button);
                    }
                }
                Trace.WriteLine("threadUpdatePublicContact ends");
                // Reached both after a full pass and after a break on the flag; clearing it here
                // keeps the next thread from stopping at once.
                _isStopThread = false;
            }
            catch (ThreadAbortException)
            {
                Trace.WriteLine("threadUpdatePublicContact aborted by user");
            }
            catch (InvalidOperationException)
            {
                // The form was closed, or its rows were replaced, while the thread ran.
                Trace.WriteLine("threadUpdatePublicContact ended, form closed");
                _isStopThread = false;
            }
        }

        /// <summary>
        /// Reads ContactInfo on the calling thread, then writes the same value back on the UI
        /// thread; Invoke is synchronous, so the worker waits for each row before moving to the
        /// next.
        /// </summary>
        private void safeChangeContactImage(UserContact userbuton)
        {
            Participant ContactInfo = userbuton.ContactInfo;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    userbuton.ContactInfo = ContactInfo;
                }));
            }
            else
            {
                userbuton.ContactInfo = ContactInfo;
            }
        }

        /// <summary>
        /// Rebuilds the result list from the search text; empty or blank text collapses the list
        /// and returns, any other text leaves just the directory-search entry as the last row.
        /// </summary>
        private void SearchPrivateContacts()
        {
            if (_threadUpdatePublicContacts != null)
            {
                if (_threadUpdatePublicContacts.IsAlive)
                {
                    // Only raises the flag and does not wait, so the worker may still be running
                    // while rows are cleared below; its InvalidOperationException handler covers
                    // that case.
                    _isStopThread = true;
                }
            }
            string SearchParams = null;
            if (!string.IsNullOrEmpty(SearchText.Text.Trim()))
            {
                SearchParams = SearchText.Text.Trim().ToLower();
                SearchClean.Show();
                SearchClean.Cursor = Cursors.Hand;
            }
            else
            {
                // Text is empty
                SearchParams = "";
                Search.Show();
                Search.Cursor = Cursors.IBeam;
                SearchText.Text = "";
                SearchClean.Hide();
                // Controls.Clear removes the rows, including the reusable _directorySearch entry,
                // without disposing them.
                SearchResult.Controls.Clear();
                SearchResult.Hide();
                SearchResult.Height = HMaxUserContacts;
                SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                // Form height without the result list: the device panel, the 70-pixel search area
                // and the two border pixels.
                this.Height = TransferResult.Height + SearchTop.Height + 2 * Border;
                SearchText.Focus();
                return;
            }

            // Removing first keeps the entry out of Controls.Count, so the next line places it one
            // row below the others; Remove does nothing when the entry is not present.
            SearchResult.Controls.Remove(_directorySearch);
            _directorySearch.Location = new Point(Border, HMaxUserContacts * SearchResult.Controls.Count);
            _directorySearch.SearchDirectoryFor = SearchText.Text.Trim();
            _directorySearch.TabStop = false;
            SearchResult.Controls.Add(_directorySearch);

            // With m_CountMax 10 and one control the panel is 26 pixels high; at 10 or more it
            // stays at 260 and the panel scrolls, within the designer's 300-pixel maximum.
            if (SearchResult.Controls.Count >= m_CountMax)
                SearchResult.Height = HMaxUserContacts * m_CountMax;
            else
                SearchResult.Height = HMaxUserContacts * SearchResult.Controls.Count;
            SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
            // Example: a 30-pixel device panel, the 70-pixel search area, a 26-pixel list and two
            // border pixels give a 128-pixel form.
            this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;

            SearchResultResizeUserButton();
            SearchResult.Show();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Number-like or SIP-like text, judged by Utils, goes to SearchByNumber, other text to
        /// SearchByName, lower-cased and limited to _MaxResult hits; the hits replace all rows,
        /// including the directory-search entry.
        /// </summary>
        private void SearchPublicContacts()
        {
            // Does nothing unless the directory service is connected. Without a directory
            // service, an error message is shown.
            if (this.contactDirectoryService == null)
            {
                System.Windows.Forms.MessageBox.Show(this, ErrorFindingDirectoryService, DirectorySearchDialogText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.contactDirectoryService.IsConnected)
            {
                //Lookup from directory service
                IList<Contact> ContactServiceList = null;
                String SearchParams = null;
                if (!String.IsNullOrEmpty(SearchText.Text))
                {

                    SearchParams = SearchText.Text.Trim().ToLower();
                }
                else
                {
                    // Text is blank
                    SearchParams = "";
                    Search.Show();
                    Search.Cursor = Cursors.IBeam;
                    SearchText.Text = "";
                    SearchResult.Controls.Clear();
                    SearchResult.Height = HMaxUserContacts;
                    SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                    this.Height = TransferResult.Height + SearchTop.Height + 2 * Border;
                    return;
                }
                if (Utils.getInstance().IsPhoneNumber(SearchParams) || Utils.getInstance().IsSIPURI(SearchParams))
                {
                    Trace.WriteLine("Do SearchByNumber");
                    ContactServiceList = contactDirectoryService.SearchByNumber(SearchParams, _MaxResult, false);
                }
                else
                {
                    Trace.WriteLine("Do SearchByName");
                    ContactServiceList = contactDirectoryService.SearchByName(SearchParams, _MaxResult, false);
                }

                // The wait cursor stays while the rows are built and is reset at the end of this
                // branch.
                this.Cursor = Cursors.WaitCursor;
                // Clearing also drops the directory-search entry, so after a lookup the list holds
                // only contacts.
                SearchResult.Controls.Clear();
                if (ContactServiceList != null)
                {
                    Contact[] sortedContacts;
                    // The sort key follows the user's name-order setting; OrderBy is stable, so
                    // contacts with equal keys keep the service's order.
                    if (Siemens.OptiClient.Base.Contacts.ContactManager.SortOrderSetting == Siemens.OptiClient.Base.Contacts.ContactManager.SortOrder.FirstNameLastName)
                    {
                        sortedContacts = ContactServiceList.OrderBy(x => x.FirstName).ToArray();
                    }
                    else
                    {
                        sortedContacts = ContactServiceList.OrderBy(x => x.LastName).ToArray();
                    }
                    foreach (Contact contact in sortedContacts)
                    {
                        // Each hit gets its own row at the next 26-pixel slot; a dial click on it
                        // goes through OnAddClickEvent into the transfer.
                        UserContact userbuton = new UserContact(new Participant(contact), this, false);
                        userbuton.Location = new Point(Border, HMaxUserContacts * SearchResult.Controls.Count);
                        userbuton.ClickEvent += new SearchEventHandler(OnAddClickEvent);
                        userbuton.TabStop = false;
                        SearchResult.Controls.Add(userbuton);
                    }
                }

                // With no hits the height is left as it was; with 25 hits and m_CountMax 10 the
                // panel is 260 pixels high and scrolls.
                if (SearchResult.Controls.Count > m_CountMax)
                    SearchResult.Height = HMaxUserContacts * m_CountMax;
                else if (SearchResult.Controls.Count > 0)
                    SearchResult.Height = HMaxUserContacts * SearchResult.Controls.Count;
                SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;

                SearchResultResizeUserButton();
                SearchResult.Show();

                // A fresh thread per search, since a started Thread cannot be started again.
                _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
                _threadUpdatePublicContacts.Name = "UpdateTransferFusionImage";
                _threadUpdatePublicContacts.Start();
                this.Cursor = Cursors.Default;
            }
        }

        #region Utility Functions

        /// <summary>
        /// Maps null to String.Empty and returns any other value unchanged.
        /// </summary>
        private static string GetString(string sIn)
        {
            if (sIn == null)
            {
                return (String.Empty);
            }
            return (sIn);
        }



        #endregion

        #region Events

        /// <summary>
        /// Moves focus to the result panel so wheel input scrolls its auto-scroll area.
        /// </summary>
        private void TransferFusion_MouseWheel(object sender, MouseEventArgs e)
        {
            SearchResult.Focus();
        }

        /// <summary>
        /// Setting Text to empty raises SearchText_TextChanged, which hides the placeholder label;
        /// the Search.Show that follows brings it back, and the last call takes the empty-text
        /// branch of SearchPrivateContacts.
        /// </summary>
        private void SearchClean_Click(object sender, EventArgs e)
        {
            SearchText.Text = "";
            SearchResult.Controls.Clear();
            Search.Show();
            Search.Cursor = Cursors.IBeam;
            SearchPrivateContacts();
        }

        /// <summary>
        /// Search public contacts when the directory search entry is clicked.
        /// </summary>
        private void SearchPublicContacts_Click(object sender, EventArgs e)
        {
            SearchPublicContacts();
        }

        /// <summary>
        /// Each edit rebuilds the result list and mirrors the text into newCallTextbox, the field
        /// TransferToButton_Click reads; the empty-text branch re-shows the placeholder hidden
        /// here.
        /// </summary>
        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            Search.Hide();
            SearchPrivateContacts();
            this.newCallTextbox.Text = SearchText.Text;
        }

        /// <summary>
        /// Enter with text that Utils treats as a phone number dials it through OnKeyEnterEvent and
        /// closes the form; other non-blank text starts a directory lookup. Escape once rebuilds
        /// the list, a second consecutive Escape clears the text.
        /// </summary>
        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) // Key 'Enter'
            {
                string SearchParams = SearchText.Text.Trim();
                if (!string.IsNullOrEmpty(SearchParams))
                {
                    Trace.WriteLine("SearchText_KeyDown - press enter");
                    if (Utils.getInstance().IsPhoneNumber(SearchParams))
                    {
                        // The untrimmed text is passed on; MakeTransfer trims it before use.
                        OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, SearchText.Text));
                        this.Close();
                    } else
                    {
                        SearchPublicContacts();
                    }
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (!pressESC)
                {
                    pressESC = true;
                    SearchPrivateContacts();
                    return;
                }
                // Clearing the text raises TextChanged, which collapses the list; execution then
                // falls through and resets pressESC.
                SearchText.Text = "";
            }
            pressESC = false;
        }


        /// <summary>
        /// Shows the handover window.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="formParent">The form parent.</param>
        /// <param name="popupFormStartPosition">The popup form start position.</param>
        public void ShowPopup(System.Windows.Forms.Control owner, Form formParent, PopupFormStartPositon popupFormStartPosition)
        {
            // Only one popup can exist at a time; a call while one is showing, or with a null
            // owner or parent, does nothing.
            if (m_popupWindow != null)
            {
                return;
            }
            if (owner == null)
                return;
            if (formParent == null)
                return;

            if (m_popupWindow == null)
            {
                m_popupWindow = new ShowPopupWindow(formParent);
                // The popup hides on focus loss or a mouse press, which raises WindowHide and
                // leads to Popupwindow_WindowHide closing this form.
                m_popupWindow.HideOption = ShowPopupWindow.HideOptions.OnFocusLost | ShowPopupWindow.HideOptions.OnMouseDown;
                m_popupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
            }

            if (m_popupWindow != null && m_popupWindow.IsShown == false)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Siemens.Diagnostics.Trace.WriteLine("Parent Location: " + formParent.Location);
                }

                // Must precede the position calculation, because LoadDevices sets this.Height,
                // which GetPopupWindowScreenLocation uses.
                LoadDevices();

                Point dest = GetPopupWindowScreenLocation(owner, popupFormStartPosition);

                m_popupWindow.Show(owner, PointToScreen(formParent.Location), this, dest);
            }
        }

        /// <summary>
        /// Computes the form's screen position relative to the owner. CenterParent returns at once
        /// with no screen adjustment; the other choices are moved up when they would cross the
        /// working area's bottom, shifted left past its right edge and clamped at its left edge.
        /// </summary>
        private System.Drawing.Point GetPopupWindowScreenLocation(Control owner, PopupFormStartPositon popupFormStartPosition)
        {
            System.Drawing.Point dest = owner.PointToScreen(new Point(0, 0));

            if (popupFormStartPosition == PopupFormStartPositon.CenterParent)
            {
                return owner.PointToScreen(new Point(owner.Width / 2 - this.Width / 2, owner.Height / 2 - this.Height / 2));
            }
            else if (popupFormStartPosition == PopupFormStartPositon.Below)
            {
                dest.Offset(0, owner.Height);
            }
            else if (popupFormStartPosition == PopupFormStartPositon.Above)
            {
                dest.Offset(0, -this.Height);
                dest.Offset(0, -owner.Height);
            }
            Screen scr = Screen.FromControl(owner);

            // Example: owner at screen (100, 700), 30 pixels high, form 300 pixels high, Below
            // gives (100, 730); with the working area ending at 1000, 1030 overflows, so the form
            // moves up by 330 to (100, 400).
            if (dest.Y + this.Height > scr.WorkingArea.Bottom)
            {
                dest.Offset(0, -owner.Height);
                dest.Offset(0, -this.Height);
            }

            if (dest.X + this.Width > scr.WorkingArea.Right)
            {
                // Shifts left by exactly the overflow: at X 900 with a 262-pixel form and a right
                // edge of 1080, the offset is -82 and X becomes 818.
                int offsetX = (scr.WorkingArea.Right - dest.X - this.Width);
                dest.Offset(offsetX, 0);
            }

            if (dest.X < scr.WorkingArea.Left)
            {
                dest.X = scr.WorkingArea.Left;
            }
            return dest;
        }

        /// <summary>
        /// Eventhandler when Popup window should close
        /// </summary>
        void Popupwindow_WindowHide(Form window)
        {
            // Unhooking and clearing the field lets ShowPopup create a new popup; the form itself
            // is closed either way.
            if (m_popupWindow != null)
            {
                m_popupWindow.WindowHide -= new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
                m_popupWindow = null;
            }
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine("Popupwindow_WindowHide");
            }
            Close();
        }

        /// <summary>
        /// Re-posts itself to the UI thread when needed; the form closes only when this call is
        /// disconnected and no audio connection remains at all.
        /// </summary>
        private void m_call_StateChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(m_call_StateChanged), sender, e);
            }
            else
            {
                if (this != null && this.IsDisposed == false && this.m_call.State == ConnectionState.Disconnected && AudioConnectionManager.AudioConnections.Length == 0)
                {
                    Close();
                }
            }
        }


        /// <summary>
        /// Adding handover result to list
        /// </summary>
        private void addHandoverResult(string name, string phone)
        {
            // Adds one device button to TransferResult: an empty name falls back to the address,
            // an empty address adds nothing, and a device whose name or address equals the user's
            // own device is skipped.
            Trace.WriteLine("addHandoverResult", name, phone);
            if (string.IsNullOrEmpty(name))
                name = phone;
            if(string.IsNullOrEmpty(phone))
                return;

            string newMyDevice = "";
            // An own device starting like a phone number is reduced with E164AdressTranslator
            // before the comparison; any other value is compared as it stands.
            bool isPhoneNumberMyDevice = IsPhoneNumber(Siemens.OptiClient.Base.Contacts.ContactManager.MyOwn.MyDevice);

            if (isPhoneNumberMyDevice)
            {
                newMyDevice = Siemens.Communication.E164AdressTranslator.Reduce(Siemens.OptiClient.Base.Contacts.ContactManager.MyOwn.MyDevice, true, true);
            }else
            {
                newMyDevice = Siemens.OptiClient.Base.Contacts.ContactManager.MyOwn.MyDevice;
            }

            Trace.WriteLine("addHandover - Result Device Name: " + name + " DeviceAddress: " + phone);
            Trace.WriteLine("addHandover - myDevice" + newMyDevice);

            // String.Equals is ordinal and case-sensitive, so only an exact match removes the
            // device.
            if (newMyDevice.Equals(name) || newMyDevice.Equals(phone))
            {
                Trace.WriteLine("addHandover - Same number myDevice" + newMyDevice + "phone: " + phone);
                return;
            }

            SearchActionButton button = new SearchActionButton(SearchAction.dial, name, phone);
            button.Width = SearchResult.Width;
            // Buttons stack 29 pixels apart in insertion order: the third one sits at Y 58.
            button.Location = new Point(0, HMaxTransfer * TransferResult.Controls.Count);
            // A click hands the call over through HandoverDevice_Click; leaving a button starts
            // the close timer like leaving the form.
            button.ClickEvent += new SearchEventHandler(HandoverDevice_Click);
            button.MouseLeave += new EventHandler(TransferFusion_MouseLeave);
            button.TabStop = false;
            TransferResult.Controls.Add(button);
        }

        /// <summary>
        /// Check whether the text is phone number.
        /// </summary>
        /// <param name="sText">Text waiting to be checked.</param>
        /// <returns>True if the Text is a phone number else false.</returns>
        private bool IsPhoneNumber(string sText)
        {
            // Only the first character after trimming decides: "+49 123" and "*55" count as
            // numbers, "abc" does not; a null argument throws at Trim.
            sText = sText.Trim();
            if (string.IsNullOrEmpty(sText))
                return false;
            switch (sText[0].ToString())
            {
                case "*":
                case "#":
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case "+":
                    return true;
                default:
                    return false;
            }
        }
        
        private void addActionResult(string name, string action)
        {
            Trace.WriteLine("addActionResult", name, action);
            if (string.IsNullOrEmpty(name))
                name = action;
            if (string.IsNullOrEmpty(action))
                return;
        }

        #endregion 

        /// <summary>
        /// Adds autopilot, office, mobile-cellular and mobile devices in that group order, each
        /// group in the order the input holds them; names go through untruncated here, unlike the
        /// 26-character cut in LoadDevices.
        /// </summary>
        private void AddSpecialDevices(DeviceInfo[] devices)
        {
            List<DeviceInfo> deviceinfos = new List<DeviceInfo>();
            foreach (DeviceInfo device in devices.ToList())
            {
                if (device.SubType == DEVICE_SUBTYPE_AUTOPILOT.ToString() 
                    || device.SubType == DEVICE_SUBTYPE_OFFICE.ToString()
                    || device.SubType == DEVICE_SUBTYPE_MOBILECELLULAR.ToString()
                    || device.SubType == DEVICE_SUBTYPE_MOBILE.ToString())
                { 
                    deviceinfos.Add(device);
                }
            }
            
            foreach (DeviceInfo device in deviceinfos.ToList())
            {
                if (device.SubType == DEVICE_SUBTYPE_AUTOPILOT.ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }
            foreach (DeviceInfo device in deviceinfos.ToList())
            {
                if (device.SubType == DEVICE_SUBTYPE_OFFICE.ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }
            foreach (DeviceInfo device in deviceinfos.ToList())
            {
                if (device.SubType == DEVICE_SUBTYPE_MOBILECELLULAR.ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }

            foreach (DeviceInfo device in deviceinfos.ToList())
            {
                if (device.SubType == DEVICE_SUBTYPE_MOBILE.ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }
        }

        /// <summary>
        /// Fills TransferResult with the user's devices and sizes the form to that panel; HAction
        /// and HLastActionSpace add one pixel below the rows, so three buttons give a panel of 3 ×
        /// 29 + 1 = 88 pixels and a form of 90.
        /// </summary>
        private void LoadDevices()
        {
            int HAction = 1, HLastActionSpace = 0;
            Trace.WriteLine("LoadDevices");
            DeviceInfo[] devicesInfo = null;
            TransferResult.Location = new Point(Border, Border);
            // Without the device service, devicesInfo stays null and the panel ends up empty and
            // hidden.
            if (this.UserDeviceService != null)
            {
                devicesInfo = this.UserDeviceService.GetAllDevices();
            }

            if (devicesInfo != null)
            {
                // This runs before the name-sorted loop so that autopilot, office, then mobile-cellular, then
                // mobile devices sit at the top of the list. Each group keeps the order
                // GetAllDevices returned. It looks at every device regardless of Type, while the
                // loop below only admits Type "0", "2" and "7".
                AddSpecialDevices(devicesInfo);
                foreach (DeviceInfo Device in devicesInfo.ToList().OrderBy(x => x.Name))
                {
                    if (Device.Type != "0" && Device.Type != "2" && Device.Type != "7")
                        continue;
                    // These subtypes are left to AddSpecialDevices, and skipping them here keeps
                    // each one from being listed twice.
                    if (Device.SubType == DEVICE_SUBTYPE_AUTOPILOT.ToString()
                        || Device.SubType == DEVICE_SUBTYPE_OFFICE.ToString()
                        || Device.SubType == DEVICE_SUBTYPE_MOBILECELLULAR.ToString()
                        || Device.SubType == DEVICE_SUBTYPE_MOBILE.ToString())
                    {
                        continue;
                    }
                    string DeviceName = Device.Name;

                    // Names of 26 or more characters are cut to their first 23 plus "...": a
                    // 30-character name becomes 26 characters, a 25-character one stays as it is.
                    if (DeviceName.Length >= 26)
                    {
                        DeviceName = Device.Name.Substring(0, 23) + "...";
                    }
                    else
                    {
                        DeviceName = Device.Name;
                    }
                    Trace.WriteLine("Device Name: " + DeviceName + " DeviceAddress: " + Device.Address);
                    addHandoverResult(DeviceName, Device.Address);
                }
            }

            TransferResult.Height = HMaxTransfer * TransferResult.Controls.Count;

            if (TransferResult.Controls.Count == 0)
                TransferResult.Hide();
            else
                TransferResult.Height = TransferResult.Height + HAction + HLastActionSpace;

            this.Height = TransferResult.Height + Border * 2;
            // Utils adjusts the form location after its height changed.
            Utils.getInstance().fixFormLocation(this, true);
        }

        /// <summary>
        /// The title depends on whether the call offers a "TransferTo" command; without one the
        /// handover text is used. It runs from the form's Load event.
        /// </summary>
        public void InitializeDialog()
        {
            if (m_call != null)
            {
                if (m_call.CommandManager.GetCommand("TransferTo") == null)
                {
                    this.Text = HANDOVER_DIALOG_TEXT;
                }
                else
                {
                    this.Text = TransferFusionTitle;
                }
            }
        }

        /// <summary>
        /// Only the dial action is handled: when the user profile enables the handover warning, the
        /// event goes on to ClickEvent subscribers and nothing is handed over here; otherwise the
        /// clicked address is handed over at once.
        /// </summary>
        void HandoverDevice_Click(SearchEventArgs e)
        {
            Trace.WriteLine("receive HandoverDevice_Click");
            
            if (e.Action == SearchAction.dial)
            {
                if (UserProfiles.AllowHandoverWarning)
                {
                    OnClickEvent(e);
                }
                else
                {
                    ExecuteHandover(e.ActionValue);
                }
                return;
            }
        }

        void Transfer_Click(SearchEventArgs e)
        {
            Trace.WriteLine("receive Transfer_Click");

            ExecuteTransfer();
        }

        void Conference_Click(SearchEventArgs e)
        {
            Trace.WriteLine("receive Conference_Click");

            ExecuteConference();
        }

        /// <summary>
        /// Resolved lazily; the explicit cast throws when the registered service has another type,
        /// while a null result passes through and is asked for again next time.
        /// </summary>
        private UserDeviceService UserDeviceService
        {
            get
            {
                if (m_userDeviceService == null)
                {
                    m_userDeviceService = (UserDeviceService)PluginManager.GetService(typeof(UserDeviceService));
                }
                return m_userDeviceService;
            }
        }

        /// <summary>
        /// Looks the text up as an external id in the local contact list, returning null when
        /// nothing matches.
        /// </summary>
        private Contact GetLocalContact(string callID)
        {
            Contact result = null;
            result = ContactManager.Contacts.GetItemByExternalId(callID);
            return result;
        }
        #region Utility Reference

        private bool IsNumber(String sText)
        {
            // Like IsPhoneNumber but without "*" and "#": "*55" is false here and true there; a
            // null argument throws at Trim.
            sText = sText.Trim();
            if (string.IsNullOrEmpty(sText))
                return false;
            switch (sText[0].ToString())
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case "+":
                    return true;
                default:
                    return false;
            }
        }


        #endregion


        /// <summary>
        /// Resolution order: a non-empty SymUserId field gives "user:" + id; else one selected
        /// address is used when it is "tel", or "sip" that can start an audio connection; else
        /// AutoSelectPhoneNumber; else the display name.
        /// </summary>
        public static String GetActualNumber(Contact contact, CommAddr[] selectedAddrs)
        {
            if (contact == null)
            {
                return null;
            }

            if (contact.CustomFields != null)
            {
                String m_sUserID = contact.CustomFields[SYM_USER_ID_INDEX];
                if (!String.IsNullOrEmpty(m_sUserID))
                {
                    return "user:" + m_sUserID;
                }
            }

            // Only a single selected address counts; two or more selections fall through to
            // automatic selection.
            if (selectedAddrs != null && selectedAddrs.Length == 1)
            {
                if (selectedAddrs[0].Format.Equals("tel") || (selectedAddrs[0].Format.Equals("sip") && ConnectionServiceManager.CanInitConnection(MediaTypes.Audio, selectedAddrs[0].Address)))
                {
                    return selectedAddrs[0].Address;
                }
            }

            CommAddr newNumber = AutoSelectPhoneNumber(contact.CommAddrs);
            return newNumber != null ? newNumber.Address : contact.DisplayName;
        }

        /// <summary>
        /// Applies the same single-selection rule as GetActualNumber; any exception is traced and
        /// yields null, as does a selection that fails the rule.
        /// </summary>
        public static string GetNumberByCommAddr(CommAddr[] selectedAddrs)
        {
            try
            {
                // Get number by CommAddr
                if (selectedAddrs != null && selectedAddrs.Length == 1)
                {
                    if (selectedAddrs[0].Format.Equals("tel") || (selectedAddrs[0].Format.Equals("sip") && ConnectionServiceManager.CanInitConnection(MediaTypes.Audio, selectedAddrs[0].Address)))
                    {
                        return selectedAddrs[0].Address;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetNumberByCommAddr", "Exception:" + e.Message + " StackTrace:" + e.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Skips the user-id field and the selection and uses only AutoSelectPhoneNumber, falling
        /// back to the display name; a null contact or an exception gives null.
        /// </summary>
        public static string GetActualNumberByContact(Contact contact)
        {
            try
            {
                if (contact == null)
                {
                    return null;
                }
                CommAddr num = AutoSelectPhoneNumber(contact.CommAddrs);
                return num != null ? num.Address : contact.DisplayName;
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetNumberByCommAddr", "Exception:" + e.Message + " StackTrace:" + e.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Considers only "tel" and "sip" addresses that can start an audio connection. The first
        /// "business" address wins at once; otherwise the priority is business2, mobile, home, then
        /// other, where each later business2, mobile or home entry replaces an earlier one and
        /// "other" keeps the first seen.
        /// </summary>
        private static CommAddr AutoSelectPhoneNumber(CommAddr[] CommAddrs)
        {
            CommAddr b2 = null;//Business2
            CommAddr m = null;//Mobile
            CommAddr h = null;//Home
            CommAddr o = null;//Other
            CommAddr selected = null;
            if (CommAddrs == null)
            {
                return null;
            }

            foreach (CommAddr commAddr in CommAddrs)
            {
                if (!commAddr.Format.Equals("tel") && !commAddr.Format.Equals("sip"))
                {
                    continue;
                }
                if (!ConnectionServiceManager.CanInitConnection(MediaTypes.Audio, commAddr.Address))
                {
                    continue;
                    
                }


                if (commAddr.Usage.ToLower().Equals("business"))
                {
                    return commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("business2"))
                {
                    b2 = commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("mobile"))
                {
                    m = commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("home"))
                {
                    h = commAddr;
                }
                else
                {
                    if (o == null)
                    {
                        o = commAddr;
                    }
                }
            }

            // Example: home A, mobile B, mobile C, with no business or business2, selects C.
            if (b2 != null)
            {
                selected = b2;
            }
            else if (m != null)
            {
                selected = m;
            }
            else if (h != null)
            {
                selected = h;
            }
            else if (o != null)
            {
                selected = o;
            }
            return selected;
        }

        /// <summary>
        /// Closes the form first; if the call is held it toggles calls and blocks the calling
        /// thread for 3 seconds before creating the conference. Without a "ConferenceCreate"
        /// command nothing happens and the form stays open.
        /// </summary>
        private void ExecuteConference()
        {
            Trace.WriteLine("ExecuteConference (E)");
            Command cmdConferenceCreate = m_call.CommandManager.GetCommand("ConferenceCreate");
            if (cmdConferenceCreate != null)
            {
                this.Close();
                if (m_call.State == ConnectionState.Held)
                {
                    Command cmdToggle = m_call.CommandManager.GetCommand("Toggle");
                    if (cmdToggle != null)
                    {
                        cmdToggle.Invoke();
                        Thread.Sleep(3000);
                    }
                }
                cmdConferenceCreate.Invoke();
            }
            Trace.WriteLine("ExecuteConference (L)");
        }

        /// <summary>
        /// Puts the target into the command's first parameter before invoking it; without a
        /// "Handover" command the form stays open.
        /// </summary>
        private void ExecuteHandover(String number)
        {
            Trace.WriteLine("ExecuteHandover (E)");
            Command cmdHandover = m_call.CommandManager.GetCommand("Handover");
            if (cmdHandover != null)
            {
                cmdHandover.Params[0].Value = number;
                cmdHandover.Invoke();
                this.Close();
            }
            Trace.WriteLine("ExecuteHandover (L)");
        }

        /// <summary>
        /// Invokes the call's "Transfer" command and closes the form; without the command the form
        /// stays open.
        /// </summary>
        private void ExecuteTransfer()
        {
            Trace.WriteLine("ExecuteTransfer (E)");
            Command cmdTransferTo = m_call.CommandManager.GetCommand("Transfer");
            if (cmdTransferTo != null)
            {
                cmdTransferTo.Invoke();
                this.Close();
            }
            Trace.WriteLine("ExecuteTransfer (L)");
        }

        /// <summary>
        /// A non-blank number, trimmed, is transferred to directly; otherwise the address comes
        /// from m_contactLastSelectedContact, and a null contact yields a null address that is
        /// still passed to the command. Either way the form closes.
        /// </summary>
        private void MakeTransfer(String number)
        {
            string sAddress = null;
            number = number != null ? number.Trim() : null;

            if (!String.IsNullOrEmpty(number))
            {
                m_commandTransferCommand.Params[0].Value = number;
                m_commandTransferCommand.Invoke();
                this.Close();
            }
            else
            {

                Trace.WriteLine("TransferFusion.MakeTransfer", "Is a contact");
                sAddress = GetActualNumberByContact(this.m_contactLastSelectedContact);
                Trace.WriteLine("TransferFusion.MakeTransfer", "Transfering call to ", sAddress);
                m_commandTransferCommand.Params[0].Value = sAddress;
                m_commandTransferCommand.Invoke();
                this.Close();
            }
        }

        /// <summary>
        /// Resolves the target from newCallTextbox. Text ending in a bracketed predefined usage
        /// description uses m_sLastSelectedContactNumber; other text not starting like a number is
        /// replaced by that number when set. With no last selection, a local contact whose external
        /// id equals the text supplies its auto-selected number; otherwise the text is transferred
        /// to as typed.
        /// </summary>
        void TransferToButton_Click(Object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(newCallTextbox.Text))
            {
                m_sNewNumber = newCallTextbox.Text;

                string sText = newCallTextbox.Text.Trim();
                if (IsPhoneDescription(sText))
                {
                    MakeTransfer(m_sLastSelectedContactNumber);
                    return;
                }

                if (!IsNumber(sText))
                {
                    if (!String.IsNullOrEmpty(m_sLastSelectedContactNumber))
                    {
                        m_sNewNumber = m_sLastSelectedContactNumber;
                    }
                }

                // Example: "12345" with no last selection looks up external id "12345"; without a
                // match, MakeTransfer receives "12345".
                Contact tmpContact = GetLocalContact(m_sNewNumber);
                if (String.IsNullOrEmpty(m_sLastSelectedContactNumber) && tmpContact != null)
                {
                    m_sNewNumber = GetActualNumberByContact(tmpContact);
                }
                MakeTransfer(m_sNewNumber);
            }
        }

        /// <summary>
        /// Takes the text between the last "[" and the last "]" and compares it, case-sensitively,
        /// with each predefined usage description: for "Jane [X]" only "X" is compared.
        /// </summary>
        private bool IsPhoneDescription(string sText)
        {
            if (sText.LastIndexOf("[") == -1 || sText.LastIndexOf("]") == -1)
                return false;
            int iStart = sText.LastIndexOf("[") + 1;
            int iLength = sText.LastIndexOf("]") - iStart;
            String sUsage = sText.Substring(iStart, iLength);
            foreach (CommAddr.PredefinedUsages val in Enum.GetValues(typeof(CommAddr.PredefinedUsages)))
            {
                string s = CommAddr.GetPredefinedDescription(val);
                if (sUsage.Equals(s))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 和外部连接的 Call.
        /// </summary>
        public AudioConnection Call
        {
            get { return this.m_call; }
            set { this.m_call = value; }
        }


        public Command TransferCommand
        {
            get { return this.m_commandTransferCommand; }
            set { this.m_commandTransferCommand = value; }
        }

        /// <summary>
        /// Hides the popup when one exists; without one it does nothing.
        /// </summary>
        public void CloseDialog()
        {
            if (m_popupWindow != null)
            {
                m_popupWindow.Hide();
            }
        }

        #region Dispose

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        void TransferFusion_Paint(object sender, PaintEventArgs e)
        {
            drawBorder();
        }

        /// <summary>
        /// Paints a one-pixel light gray outline in the padding; Width - 1 and Height - 1 keep the
        /// outline's right and bottom edges inside the form.
        /// </summary>
        private void drawBorder()
        {
            using (Pen p = new Pen(System.Drawing.Color.LightGray))
            {
                using (Graphics g = this.CreateGraphics())
                {
                    g.DrawRectangle(p, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
        }


        /// <summary>
        /// Sets the window title once the form loads.
        /// </summary>
        private void TransferFusion_Load(object sender, EventArgs e)
        {
            InitializeDialog();
        }

        private void SearchClean_MouseEnter(object sender, EventArgs e)
        {
            SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close_Hover;
        }

        private void SearchClean_MouseLeave(object sender, EventArgs e)
        {
            SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            // Leaving the clear icon also starts the close timer, like every other control's
            // MouseLeave.
            TransferFusion_MouseLeave(sender, e);
        }
        /// <summary>
        /// Runs on the UI thread: if the cursor is still inside the form's display area, a move
        /// onto a child control raised the MouseLeave and the form stays open; otherwise the
        /// MouseLeave handler is removed and the form closes.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
           if (this.InvokeRequired)
            {
                this.BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), sender, e);
            }
            else
            {
                lock (_lockBeforeClose)
                {
                    if (this != null && this.IsDisposed == false && this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position) == false)
                    {
                        this.MouseLeave -= new EventHandler(TransferFusion_MouseLeave);
                        this.Close();
                    }
                    _mouseLeaveTimerToClose.Stop();
                }
            }
        }

        /// <summary>
        /// Each MouseLeave, from the form or from any child, starts the one-shot close check.
        /// </summary>
        private void TransferFusion_MouseLeave(object sender, EventArgs e)
        {
            _mouseLeaveTimerToClose.Start();
        }

        /// <summary>
        /// Creates the controls: the device panel at the top, the result list from Y 120, and the
        /// search area with its placeholder, text box, clear icon, title and hidden read-only
        /// newCallTextbox; each control's MouseLeave feeds the close timer.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HandoverFusion));
            this.SearchResult = new Siemens.OptiClient.Forms.Panel();
            this.TransferResult = new System.Windows.Forms.Panel();
            this.Title = new System.Windows.Forms.Label();
            this.SearchClean = new System.Windows.Forms.PictureBox();
            this.SearchText = new System.Windows.Forms.TextBox();
            this.newCallTextbox = new Siemens.OptiClient.Forms.Textbox();
            this.Search = new System.Windows.Forms.Label();
            this.SearchTop = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).BeginInit();
            this.SearchTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // SearchResult
            // 
            this.SearchResult.AutoScroll = true;
            this.SearchResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.SearchResult.Location = new System.Drawing.Point(1, 120);
            this.SearchResult.Margin = new System.Windows.Forms.Padding(0);
            this.SearchResult.MaximumSize = new System.Drawing.Size(260, 300);
            this.SearchResult.Name = "SearchResult";
            this.SearchResult.Size = new System.Drawing.Size(260, 92);
            this.SearchResult.TabIndex = 15;
            this.SearchResult.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // TransferResult
            // 
            this.TransferResult.BackColor = System.Drawing.Color.Gainsboro;
            this.TransferResult.Location = new System.Drawing.Point(1, 1);
            this.TransferResult.Margin = new System.Windows.Forms.Padding(0);
            this.TransferResult.Name = "TransferResult";
            this.TransferResult.Size = new System.Drawing.Size(260, 49);
            this.TransferResult.TabIndex = 17;
            this.TransferResult.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // Title
            // 
            this.Title.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Title.AutoSize = true;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.Enabled = false;
            this.Title.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Title.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Title.Location = new System.Drawing.Point(5, 13);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(145, 13);
            this.Title.TabIndex = 3;
            this.Title.Text = "Transfer to another person";
            this.Title.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // SearchClean
            // 
            this.SearchClean.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SearchClean.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            this.SearchClean.Location = new System.Drawing.Point(236, 46);
            this.SearchClean.Name = "SearchClean";
            this.SearchClean.Size = new System.Drawing.Size(14, 14);
            this.SearchClean.TabIndex = 4;
            this.SearchClean.TabStop = false;
            this.SearchClean.Click += new System.EventHandler(this.SearchClean_Click);
            this.SearchClean.MouseEnter += new System.EventHandler(this.SearchClean_MouseEnter);
            this.SearchClean.MouseLeave += new System.EventHandler(this.SearchClean_MouseLeave);
            this.SearchClean.MouseHover += new System.EventHandler(this.SearchClean_MouseEnter);
            // 
            // SearchText
            // 
            this.SearchText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SearchText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SearchText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.SearchText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SearchText.Location = new System.Drawing.Point(13, 45);
            this.SearchText.Margin = new System.Windows.Forms.Padding(0);
            this.SearchText.MaximumSize = new System.Drawing.Size(217, 18);
            this.SearchText.MinimumSize = new System.Drawing.Size(217, 18);
            this.SearchText.Multiline = true;
            this.SearchText.Name = "SearchText";
            this.SearchText.Size = new System.Drawing.Size(217, 18);
            this.SearchText.TabIndex = 0;
            this.SearchText.Text = "Search";
            this.SearchText.WordWrap = false;
            this.SearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            this.SearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchText_KeyDown);
            this.SearchText.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // newCallTextbox
            // 
            this.newCallTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newCallTextbox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.newCallTextbox.Location = new System.Drawing.Point(164, 8);
            this.newCallTextbox.MaximumSize = new System.Drawing.Size(300, 21);
            this.newCallTextbox.MaxLength = 40;
            this.newCallTextbox.Name = "newCallTextbox";
            this.newCallTextbox.ReadOnly = true;
            this.newCallTextbox.Size = new System.Drawing.Size(86, 20);
            this.newCallTextbox.TabIndex = 3;
            this.newCallTextbox.TabStop = false;
            this.newCallTextbox.Visible = false;
            this.newCallTextbox.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // Search
            // 
            this.Search.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Search.AutoSize = true;
            this.Search.BackColor = System.Drawing.Color.Transparent;
            this.Search.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Search.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Search.Location = new System.Drawing.Point(14, 46);
            this.Search.Margin = new System.Windows.Forms.Padding(0);
            this.Search.Name = "Search";
            this.Search.Size = new System.Drawing.Size(41, 13);
            this.Search.TabIndex = 6;
            this.Search.Text = "Search";
            this.Search.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Search.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // SearchTop
            // 
            this.SearchTop.AutoScroll = true;
            this.SearchTop.BackColor = System.Drawing.Color.White;
            this.SearchTop.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.SearchBackGround;
            this.SearchTop.Controls.Add(this.Search);
            this.SearchTop.Controls.Add(this.newCallTextbox);
            this.SearchTop.Controls.Add(this.SearchText);
            this.SearchTop.Controls.Add(this.SearchClean);
            this.SearchTop.Controls.Add(this.Title);
            this.SearchTop.Location = new System.Drawing.Point(1, 50);
            this.SearchTop.Margin = new System.Windows.Forms.Padding(0);
            this.SearchTop.Name = "SearchTop";
            this.SearchTop.Size = new System.Drawing.Size(260, 70);
            this.SearchTop.TabIndex = 16;
            this.SearchTop.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // HandoverFusion
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(262, 213);
            this.Controls.Add(this.TransferResult);
            this.Controls.Add(this.SearchResult);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HandoverFusion";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TransferFusion";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TransferFusion_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferFusion_Paint);
            this.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).EndInit();
            this.SearchTop.ResumeLayout(false);
            this.SearchTop.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the directory-search entry and the UserContact result rows, stacked 26 pixels
        /// apart.
        /// </summary>
        private Siemens.OptiClient.Forms.Panel SearchResult;
        /// <summary>
        /// Holds one SearchActionButton per device, filled only by LoadDevices.
        /// </summary>
        private System.Windows.Forms.Panel TransferResult;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox SearchClean;
        private System.Windows.Forms.TextBox SearchText;
        /// <summary>
        /// Hidden, read-only carrier of the transfer target that TransferToButton_Click reads.
        /// </summary>
        private Siemens.OptiClient.Forms.Textbox newCallTextbox;
        /// <summary>
        /// Placeholder label over the search box, hidden while text is present.
        /// </summary>
        private System.Windows.Forms.Label Search;
        private System.Windows.Forms.Panel SearchTop;

        #endregion
    }
}
