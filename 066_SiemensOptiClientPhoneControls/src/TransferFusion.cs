using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Windows.Forms;
using Siemens.Diagnostics;
using String = System.String;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// Must be built with a non-null connection. The constructor lays out the search area, Load
    /// then calls InitializeDialog to build the action panel, and ShowPopup places the form next to
    /// an owner control. Closing by any route runs TransferFusion_FormClosing, which releases the
    /// connection subscription and every result control.
    /// </summary>
    public class TransferFusion : Siemens.Windows.Forms.Form
    {

        #region private members and operations
        /// <summary>
        /// Worker started by each directory search to walk the current result rows and reassign
        /// their ContactInfo; SearchPrivateContacts only signals it through _isStopThread and never
        /// waits for it.
        /// </summary>
        private System.Threading.Thread _threadUpdatePublicContacts;
        /// <summary>
        /// Stop request shared with the worker thread: SearchPrivateContacts sets it while the
        /// worker is alive, and the worker checks it before each row. The worker clears it again
        /// when its loop ends or the form's handle is gone, so the next worker starts unflagged.
        /// </summary>
        private bool _isStopThread = false;
        /// <summary>
        /// Single-shot close delay: every MouseLeave handler starts it, and when it fires the form
        /// closes only if the cursor is no longer over it, so moving from the form onto one of its
        /// own child controls does not close it.
        /// </summary>
        private readonly System.Timers.Timer _mouseLeaveTimerToClose;
        /// <summary>
        /// One shared comparer instance reused by every GetControlWithLowestTabIndex call,
        /// including the recursive ones.
        /// </summary>
        private readonly TabIndexComparer _tabIndexComparer = new TabIndexComparer();
        /// <summary>
        /// Orders controls ascending by TabIndex for GetControlWithLowestTabIndex; entries that are
        /// null or not a Control sort after all real controls.
        /// </summary>
        private class TabIndexComparer : IComparer
        {

            //Main entry
            public int Compare(Object x, Object y)
            {
                // The as-casts turn any non-Control argument into null, so it falls into the null
                // rules below instead of throwing.
                return Compare(x as Control, y as Control);
            }
            //Compare y with x
            private int Compare(Control controlx, Control controly)
            {
                //EXEPTION case
                if (controlx == null && controly == null)
                {
                    return 0;
                }
                else if (controlx == null)
                {
                    // A null x against a real y reports x as greater, pushing nulls to the end;
                    // with y null the result is -1 for the same reason, and two nulls tie.
                    return 1;
                }
                else if (controly == null)
                {
                    return -1;
                }

                // Plain ascending TabIndex, e.g. 15 before 16; equal indexes return 0 and
                // ArrayList.Sort is not stable, so tied controls keep no guaranteed order.
                return controlx.TabIndex.CompareTo(controly.TabIndex);
            }
        }
        #endregion//private members and operations

        #region controls
        /// <summary>
        /// Container disposed by Dispose(bool) when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Siemens.OptiClient.Forms.ContextMenu deviceDialedNumbersListContextMenu;
        /// <summary>
        /// Command run by MakeTransfer; its first parameter is overwritten with the target number
        /// or contact address right before each Invoke, and the TransferCommand property can
        /// replace it.
        /// </summary>
        private Siemens.OptiClient.Common.Commands.Command m_commandTransferCommand;
        /// <summary>
        /// Hidden, read-only mirror of the target. SearchText_TextChanged copies the typed text
        /// into it, and OnAddClickEvent and OnKeyEnterEvent put a clicked row's ActionValue there.
        /// DialToButton_Click and TransferToButton_Click read their number only from this box.
        /// </summary>
        private Siemens.OptiClient.Forms.Textbox newCallTextbox;
        /// <summary>
        /// Scrolling panel that holds the UserContact rows, the second-source header and the
        /// no-results label; its height is a number of rows times _HMaxUserContacts.
        /// </summary>
        private Siemens.OptiClient.Forms.Panel SearchResult;
        private System.Windows.Forms.TextBox SearchText;
        private System.Windows.Forms.PictureBox SearchClean;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.Panel SearchTop;
        private System.Windows.Forms.Label SearchLabel;
        private System.Windows.Forms.PictureBox makeCallButton;
        private System.Windows.Forms.PictureBox makeTransferButton;
        /// <summary>
        /// Top panel for action buttons (transfer to waiting call, show search, handover to a
        /// device), stacked at _HMaxTransfer pixel steps; LoadDevices sizes it and ShowSearchPanel
        /// collapses it to zero height.
        /// </summary>
        private System.Windows.Forms.Panel TransferResult;
        /// <summary>
        /// Directory search button, visible and enabled only while SearchText holds at least two
        /// characters.
        /// </summary>
        private Siemens.Windows.Forms.NewButton pictureBoxSearch;
        #endregion

        /// <summary>
        /// Looks the directory service up on first use and caches it; if the lookup yields null,
        /// the field stays null and the next access asks PluginManager again.
        /// </summary>
        internal DirectoryService.DirectoryService contactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }
        /// <summary>
        /// Same lazy lookup as above, but with a direct cast, which throws InvalidCastException if
        /// the returned service is not an IUserProfiles; a null result stays uncached and is
        /// retried.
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
        /// <summary>
        /// Local contacts are read from ContactManager once per form and kept, so contacts added to
        /// the manager later are not seen by this form's searches. A null list is not cached and is
        /// fetched again on every access.
        /// </summary>
        internal Contact[] privateContactArray
        {
            get
            {
                if (_privateContactArray == null)
                {
                    _privateContactArray = ContactManager.Contacts.Items;

                    // Order the contact list alphabetically
                    if (_privateContactArray != null && _privateContactArray.Length > 1)
                        _privateContactArray = _privateContactArray.OrderBy(x => x.DisplayName).ToArray();
                }
                return _privateContactArray;
            }
        }
        #region private members - BackGround Thread

        /// <summary>
        /// With this debounce, keystrokes at 0, 300 and 600 ms produce one search at about 1100 ms,
        /// because each change restarts the countdown in UpdatePrivateSearchResultTimer.
        /// </summary>
        private const int SEARCH_RESULT_UPDATE_DELAY = 500; // 500 milliseconds delay
        /// <summary>
        /// Created in the constructor with AutoReset off, so it fires once per restart; its Elapsed
        /// event arrives on a thread-pool thread, which is why SearchPrivateContacts re-posts
        /// itself to the UI thread.
        /// </summary>
        private System.Timers.Timer m_updatePrivateSearchResultTimer = null;
        #endregion//private members - BackGround Thread

        #region private members

        /// <summary>
        /// Rows of the current local or directory search keyed by contact ExternalId, so a contact
        /// matched twice gets one row; its Count gives the next row's Y position and is checked
        /// against _MaxResult in the local search.
        /// </summary>
        private readonly Dictionary<string, UserContact> _dictDisplayUserContactEx = new Dictionary<string, UserContact>();
        /// <summary>
        /// Rows from the asynchronous second-source search, same key; they are laid out below the
        /// header label that follows the rows of the dictionary above.
        /// </summary>
        private readonly Dictionary<string, UserContact> _dictDisplayOutlookUserContactEx = new Dictionary<string, UserContact>();
        /// <summary>
        /// Rows removed from both dictionaries but possibly still parented to SearchResult; they
        /// are only disposed after SearchResult.Controls.Clear has detached them, in
        /// PopulateSearchResult or the closing handler.
        /// </summary>
        private readonly List<UserContact> _listUserContactExToBeReleased = new List<UserContact>();
        private DirectoryService.DirectoryService _contactDirectoryService = null;
        private Siemens.OptiClient.Base.UserProfiles.IUserProfiles _userProfiles = null;
        private Contact[] _privateContactArray = null;
        /// <summary>
        /// Non-null while the popup host is in use: ShowPopup creates it once and refuses to run
        /// again until Popupwindow_WindowHide sets it back to null.
        /// </summary>
        private Siemens.Windows.Forms.ShowPopupWindow m_popupWindow = null;
        /// <summary>
        /// Added to SearchResult by PopulateSearchResult only when no row was found and the search
        /// box is not empty.
        /// </summary>
        private System.Windows.Forms.Label _noResultsFoundText = new System.Windows.Forms.Label();
        /// <summary>
        /// Header placed between the local rows and the second-source rows; its 30 px height shifts
        /// every second-source row down.
        /// </summary>
        private System.Windows.Forms.Label lbOutlookContactsText = new System.Windows.Forms.Label();
        private System.Windows.Forms.Panel panelOutlookContactsHorizontalLine = new System.Windows.Forms.Panel();
        /// <summary>
        /// Taken while the close-timer callback decides whether to close the form.
        /// </summary>
        private readonly object _lockBeforeClose = new object();
        #endregion

        private const int MAX_LAST_DIALED_LIST = 20;
        /// <summary>
        /// Device subtypes are compared as decimal strings against DeviceInfo.SubType, e.g.
        /// DEVICE_SUBTYPE_OFFICE matches a SubType of "3".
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
        /// <summary>
        /// Key into Contact.CustomFields; when that field holds a value, GetActualNumber returns
        /// "user:" followed by it instead of a phone number, e.g. a value of 42 gives "user:42".
        /// </summary>
        static string SYM_USER_ID_INDEX = "SymUserId";
        #region private LNG
        /// <summary>
        /// Topic for Lng.GetString; each text below pairs a key with an English fallback and is
        /// read once, when the class is first used.
        /// </summary>
        private static readonly string lng_topic = "TransferFusion";
        private static readonly string SearchForNumberOrContact = Lng.GetString(lng_topic, "SearchForNumberOrContact.Text", "Search for contact or number");
        private static readonly string CallOrTransferText = Lng.GetString(lng_topic, "CallOrTransfer.Text", "Call or Transfer");
        private static readonly string TransferToAnotherPersonText = Lng.GetString(lng_topic, "TransferToAnotherPerson.Text", "Transfer to another person");
        private static readonly string MergeCallsText = Lng.GetString(lng_topic, "MergeCalls.Text", "Merge calls together");
        private static readonly string TransferToCallWaitingText = Lng.GetString(lng_topic, "TransferToCallWaiting.Text", "Transfer to call waiting");
        private static readonly string TransferToWaitingCallText = Lng.GetString(lng_topic, "TransferToWaitingCall.Text", "Transfer to waiting call");
        private static readonly string DirectorySearchDialogText = Lng.GetString(lng_topic, "DirectorySearchDialog.Text", "Directory Search");
        private static readonly string l_stoolTipSearchInDirectoryText = Lng.GetString(lng_topic, "toolTipSearchInDirectory.Text", "Search for more contacts");
        private static readonly string ErrorFindingDirectoryService = Lng.GetString(lng_topic, "MsgBoxDirectoryServiceNotAvailableErrorMessage", "Directory Service is not configured for your client. Refer to help to fix it.");
        private static readonly string TransferFusionText = Lng.GetString(lng_topic, "TransferFusion", "Transfer the Connection");
        private static readonly string TransferFusionTitle = Lng.GetString(lng_topic, "TransferFusion.Text", "Transfer Call");
        private static readonly string TransferToButtonText = Lng.GetString(lng_topic, "TransferToButton.Text", "Transfer Call To");
        private static readonly string HandoverToDeviceButtonText = Lng.GetString(lng_topic, "HandoverToDeviceButton.Text", "Handover call to device");
        private static readonly string SelectDeviceOrUserNameLabelText = Lng.GetString(lng_topic, "SelectDeviceOrUserNameLabel.Text", "Select or type a number or contact name:");
        private static readonly string HANDOVER_DIALOG_TEXT = Lng.GetString(lng_topic, "UserTextHandoverDialogText721", "Handover to device:");
        private static readonly string toolTipMakeCallText = Lng.GetString(lng_topic, "toolTipMakeCallSearch.Text", "Call");
        private static readonly string toolTipClearText = Lng.GetString(lng_topic, "toolTipClearSearch.Text", "Clear search criteria");
        private static readonly string l_slNoResultsFoundText = Lng.GetString(lng_topic, "labelNoResultsFound.Text", "The search didn't return any results.");
        private static readonly string l_slOutlookContactsText = Lng.GetString(lng_topic, "labelOutlookContacts.Text", "My Outlook Contacts");
        #endregion
        public string m_sCommand = "cancel";
        /// <summary>
        /// Set from the constructor argument or forced on by a registry value. It selects the
        /// title, whether a clicked row dials or transfers, the SearchTop width, and what Enter
        /// does with a number.
        /// </summary>
        private bool _isShowDialButton = false;
        /// <summary>
        /// Read only by LoadDevices, where in the compact waiting-call layout it suppresses the
        /// "Transfer to another person" action.
        /// </summary>
        private bool _isAlerting = false;
        private string m_sNewNumber = "";
        /// <summary>
        /// When this is empty, MakeDial and TransferToButton_Click treat text equal to a local
        /// contact's ExternalId as that contact and resolve its number.
        /// </summary>
        private string m_sLastSelectedContactNumber = null;        // Phone number of last selected contact.
        /// <summary>
        /// Height in pixels of one action button in TransferResult; button n, counted from 0, sits
        /// at 29 * n, so three buttons occupy 87 px.
        /// </summary>
        private int _HMaxTransfer = 29;
        /// <summary>
        /// Result cap: passed as the limit to directory searches, and the local search loop stops
        /// once the dictionary holds 101 rows.
        /// </summary>
        private int _MaxResult = 101;
        /// <summary>
        /// One-pixel inset on every side; form heights add 2 * Border for the top and bottom edges.
        /// </summary>
        private int Border = 1;
        /// <summary>
        /// Used by MakeTransfer when it receives an empty number.
        /// </summary>
        private Siemens.OptiClient.Base.Contacts.Contact m_contactLastSelectedContact = null;
        private Siemens.OptiClient.UserDeviceService.UserDeviceService m_userDeviceService = null;
        /// <summary>
        /// When true, SearchResult always keeps the height of m_CountMax rows, even with nothing
        /// found; when false it grows with the rows and is hidden when the search box is empty.
        /// </summary>
        private bool _isFixSize = false;
        private Siemens.OptiClient.Audio.AudioConnection m_call = null;
        private bool pressESC = false;
        private bool _transferToCallWaitAdded = false;
        /// <summary>
        /// Height of one UserContact row, measured once in the constructor; every row's Y position
        /// and every result panel height is a multiple of it.
        /// </summary>
        private int _HMaxUserContacts;
        /// <summary>
        /// Number of rows shown before SearchResult needs a scrollbar; defaults to 10 from the
        /// constructor.
        /// </summary>
        private int m_CountMax;
        /// <summary>
        /// These tooltips are created on first hover and reused, so each control gets one ToolTip
        /// instance.
        /// </summary>
        private ToolTip _tooltip = null;
        private ToolTip _tooltipMakeCall = null;
        private ToolTip _tooltipTransfer = null;
        private ToolTip _tooltipSearchClean = null;
 
        /// <summary>
        /// The handler for ClickEvent
        /// </summary>
        /// <param name="e">The information about the event</param>
        protected virtual void OnAddClickEvent(SearchEventArgs e)
        {
            // The value goes into newCallTextbox because both button handlers take their target
            // from there. With dial buttons shown, a transfer action transfers and any other
            // action dials. Without them, both transfer and dial actions transfer and any other
            // action only updates the box.
            newCallTextbox.Text = e.ActionValue;

            if (_isShowDialButton == true)
            {
                if (e.Action == SearchAction.transfer)
                {
                    TransferToButton_Click(this, e);
                }
                else
                {
                    DialToButton_Click(this, e);
                }
            }
            else
            {
                if (e.Action == SearchAction.transfer || e.Action == SearchAction.dial)
                {
                    TransferToButton_Click(this, e);
                }
            }
        }

        /// <summary>
        /// Only the dial action does anything; SearchText_KeyDown raises it for a typed number or
        /// SIP address when dial buttons are shown, and it routes through newCallTextbox like a
        /// clicked row.
        /// </summary>
        protected virtual void OnKeyEnterEvent(SearchEventArgs e)
        {
            {
                SearchEventArgs searchEventArg = e;
                // Fire ClickEvent with busy line as action value
                if (searchEventArg.Action == SearchAction.dial)
                {
                    newCallTextbox.Text = searchEventArg.ActionValue;
                    DialToButton_Click(this, e);
                }
            }
        }

        /// <summary>
        /// add a contact to the search result list the result list
        /// </summary>
        /// <param name="contact"></param>
        private void addSearchResult(Contact contact)
        {
            //If index didn't found in dictionary and searching results not up to mac of contacts
            if (contact != null && !string.IsNullOrEmpty(contact.ExternalId) && !_dictDisplayUserContactEx.ContainsKey(contact.ExternalId))  
            {
                // Creates a row for a contact unless it is null, has no ExternalId or already has
                // a row. The row goes below the existing ones: with 40 px rows and three rows
                // present it lands at y = 120. It is only stored in the dictionary here;
                // PopulateSearchResult adds it to the panel.
                Participant ContactInfo = new Participant(contact);

                // Create the control to display contact
                UserContact ctrlUserContact = new UserContact(ContactInfo, this, _isShowDialButton);
                ctrlUserContact.Location = new Point(Border, _HMaxUserContacts * _dictDisplayUserContactEx.Count);
                // This subscription is removed again when the row is disposed from the release
                // list.
                ctrlUserContact.ClickEvent += new SearchEventHandler(OnAddClickEvent);
                ctrlUserContact.TabStop = true;

                _dictDisplayUserContactEx.Add(contact.ExternalId, ctrlUserContact);
            }
        }

        /// <summary>
        /// Thread worker method for the public contact image update
        /// </summary>
        private void threadUpdatePublicContactStart()
        {
            // Worker body for the directory-search thread. Control collections belong to the UI
            // thread, so the rows are copied on it and each row's ContactInfo is reassigned back
            // through Invoke. The loop ends early when _isStopThread is set. Control.Invoke throws
            // InvalidOperationException once the form has no window handle, which is treated as a
            // normal end.
            try
            {
                Trace.WriteLine("TransferFusion, threadUpdatePublicContact starts");
                //Set image for all controls in current search results
                Control[] controls = null;
                // Invoke blocks until the UI thread has made the copy, so the loop below walks a
                // fixed array that later Controls.Clear calls do not change.
                Invoke((MethodInvoker)delegate
                {
                    controls = SearchResult.Controls.Cast<Control>().ToArray();
                });
                foreach (Control ctl in controls)
                {
                    if (_isStopThread == true)
                    {
                        break;
                    }
                    if (ctl is UserContact)
                    {
                        safeChangeContactImage((UserContact)ctl);
                    }
                }
                Trace.WriteLine("TransferFusion, threadUpdatePublicContact ends");
                // Cleared on exit, also after an early break, so the next worker is not stopped at
                // once.
                _isStopThread = false;
            }
            catch (ThreadAbortException)
            {
                Trace.WriteLine("TransferFusion, threadUpdatePublicContact aborted by user");
            }
            catch (InvalidOperationException)
            {
                // The form was closed while the thread ran.
                Trace.WriteLine("TransferFusion, threadUpdatePublicContact ended, form closed");
                _isStopThread = false;
            }
        }

        /// <summary>
        /// Reads the row's ContactInfo and assigns the same object back on the UI thread, so the
        /// UserContact setter runs again there; called from the worker thread, where InvokeRequired
        /// is true.
        /// </summary>
        private void safeChangeContactImage(UserContact userbuton)
        {
            Participant ContactInfo = userbuton.ContactInfo;
            if (this.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    userbuton.ContactInfo = ContactInfo;
                });
            }
            else
            {
                
                userbuton.ContactInfo = ContactInfo;
            }
        }

        /// <summary>
        /// Null rows are ignored; the list is locked because it is also drained under the same lock
        /// in PopulateSearchResult and the closing handler.
        /// </summary>
        private void AddUserContactExToReleaseList(UserContact userContact)
        {
            if (userContact != null)
            {
                lock (_listUserContactExToBeReleased)
                {
                    _listUserContactExToBeReleased.Add(userContact);
                }
            }
        }

        /// <summary>
        /// Moves every row of both dictionaries into the release list and empties them. Called
        /// before each new search so row positions restart at y = 0 and the same ExternalIds can be
        /// added again. The controls themselves stay in SearchResult until the next Controls.Clear.
        /// </summary>
        private void ClearDictDisplayUserContactEx()
        {
            Trace.WriteLine("TransferFusion, ClearDictDisplayUserContactEx - add in exclude list " + _dictDisplayUserContactEx.Count + " contacts");
            lock (_dictDisplayUserContactEx)
            {
                foreach (UserContact it in _dictDisplayUserContactEx.Values)
                {
                    AddUserContactExToReleaseList(it);
                }
                //_dictDisplayUserContactEx.Values to be released
                _dictDisplayUserContactEx.Clear();
            }

            lock (_dictDisplayOutlookUserContactEx)
            {
                foreach (UserContact it in _dictDisplayOutlookUserContactEx.Values)
                {
                    AddUserContactExToReleaseList(it);
                }
                //_dictDisplayOutlookUserContactEx.Values to be released
                _dictDisplayOutlookUserContactEx.Clear();
            }
        }
        /// <summary>
        /// Shows the wait cursor, marshalled when called off the UI thread, and restarts the
        /// debounce. Setting Interval on a running System.Timers.Timer resets its countdown, so
        /// each call pushes the search 500 ms past the latest change.
        /// </summary>
        private void UpdatePrivateSearchResultTimer()
        {
            Trace.WriteLine("TransferFusion, UpdatePrivateSearchResultTimer()");
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    if (this.Cursor != Cursors.WaitCursor)
                    {
                        this.Cursor = Cursors.WaitCursor;
                    }
                });

            }
            else
            {
                if (this.Cursor != Cursors.WaitCursor)
                    this.Cursor = Cursors.WaitCursor;
            }
            m_updatePrivateSearchResultTimer.Start();
            m_updatePrivateSearchResultTimer.Interval = SEARCH_RESULT_UPDATE_DELAY; //in milliseconds
        }

        /// <summary>
        /// Runs on a thread-pool thread when the debounce expires; the search itself re-posts to
        /// the UI thread.
        /// </summary>
        private void UpdatePrivateSearchResultTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Trace.WriteLine("TransferFusion, UpdatePrivateSearchResultTimer_Elapsed()");
            SearchPrivateContacts();
        }

        private delegate void SearchPrivateContactsDelegate();

        /// <summary>
        /// Local contact search, always executed on the UI thread. An empty box resets the
        /// placeholder and, unless the size is fixed, hides and empties the results and stops.
        /// Otherwise it matches every cached contact by word prefix, collects up to 101 rows, asks
        /// the second source for more and populates the panel.
        /// </summary>
        private void SearchPrivateContacts()
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the timer thread does not
                // wait for the search.
                this.BeginInvoke(new SearchPrivateContactsDelegate(SearchPrivateContacts));
            }
            else
            {
                //stop threadUpdatePublicContacts if it is execing
                if (_threadUpdatePublicContacts != null)
                {
                    if (_threadUpdatePublicContacts.IsAlive)
                    {
                        // Only signals the running worker; it keeps running until it next checks
                        // the flag.
                        _isStopThread = true;
                    }
                }

                string searchText = null;
                // The term is trimmed and lowercased, e.g. "  Ann " becomes "ann".
                if (!string.IsNullOrEmpty(SearchText.Text.Trim()))
                {
                    searchText = (SearchText.Text.Trim().ToLower());
                    SearchClean.Show();
                    SearchClean.Cursor = Cursors.Hand;
                }
                else
                {
                    searchText = "";
                    SearchLabel.Show();
                    SearchLabel.Cursor = Cursors.IBeam;
                    SearchText.Text = "";
                    this.Cursor = Cursors.Default;
                    // SearchResult is placed directly below SearchTop before either height rule
                    // below.
                    SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                    if (_isFixSize == true)
                    {
                        // Fixed size keeps the full m_CountMax-row area and carries on with an
                        // empty term. The bare pattern \b then matches any name containing a
                        // letter, digit or underscore, so the first 101 such contacts in
                        // display-name order are listed.
                        SearchResult.Height = _HMaxUserContacts * m_CountMax;
                        this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;
                        SearchText.Focus();
                    }
                    else
                    {
                        // Non-fixed size collapses the form to the action panel and search bar;
                        // the old rows are detached here and only queued for release, to be
                        // disposed on the next populate or on close.
                        SearchResult.Hide();
                        SearchResult.Height = _HMaxUserContacts;
                        this.Height = TransferResult.Height + SearchTop.Height + 2 * Border;
                        SearchText.Focus();
                        SearchResult.Controls.Clear();
                        ClearDictDisplayUserContactEx();
                        return;

                    }

                }

                // With dial buttons shown and a phone number typed, SearchTop narrows to 200 px so
                // the 30 px call and transfer buttons at x = 201 and x = 231 are uncovered; any
                // other text uses the full 260 px.
                if (_isShowDialButton)
                {
                    if (Utils.getInstance().IsPhoneNumber(searchText)) resizeSearchTop(true);
                    else resizeSearchTop(false);
                }
                else
                {
                    resizeSearchTop(false);
                }
                // The panel stays hidden while it is rebuilt and is shown again by
                // PopulateSearchResult.
                SearchResult.Hide();
                if (this.Cursor != Cursors.WaitCursor) this.Cursor = Cursors.WaitCursor;

                // Old rows are queued for release first, so the new search does not merge with the
                // previous results.
                ClearDictDisplayUserContactEx();

                if (privateContactArray != null)
                {
                    foreach (Contact contact in privateContactArray)
                    {
                        /// Search privateContacts
                        Regex regex = null;
                        Regex regex2 = null;
                        string searchText2 = "";
                        // \b plus the escaped term matches at the start of any word, ignoring
                        // case: "mi" matches "Anna Miller" but not "Jim". A term with umlauts also
                        // gets a second pattern built from RemoveUmlaut's output, so either
                        // spelling in the name can match.
                        if (Utils.getInstance().IsThereUmlaut(searchText.Trim()))
                        {
                            Trace.WriteLine("TransferFusion, SearchPrivateContacts - SearchString with Umlaut= '" + searchText + "'");
                            searchText2 = Utils.getInstance().RemoveUmlaut(searchText);
                            Trace.WriteLine("TransferFusion, SearchPrivateContacts - Remove Umlaut= '" + searchText2 + "'");
                            regex2 = new Regex(@"\b" + Regex.Escape(searchText2), RegexOptions.IgnoreCase);
                            regex = new Regex(@"\b" + Regex.Escape(searchText), RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            regex = new Regex(@"\b" + Regex.Escape(searchText), RegexOptions.IgnoreCase);
                        }
                        // Character word assigned
                        string displayName = contact.DisplayName;
                        // The first pattern runs on the lowercased name and the umlaut-free one on
                        // the name as stored, relying on IgnoreCase.
                        Match match_Two = regex.Match(displayName.ToLower());

                        if (Utils.getInstance().IsThereUmlaut(searchText.Trim()))
                        {
                            Match match2_Two = regex2.Match(displayName);
                            if (match2_Two.Success)
                            {
                                addSearchResult(contact);
                            }
                            // Both patterns may match the same contact; the second addSearchResult
                            // call finds the ExternalId already present and adds nothing.
                            if (match_Two.Success)
                            {
                                addSearchResult(contact);
                            }
                        }
                        else
                        {
                            if (match_Two.Success)
                            {
                                addSearchResult(contact);
                            }
                        }

                        // Checked after each contact, so the loop stops right after the 101st row
                        // is added.
                        if (this._dictDisplayUserContactEx.Count > this._MaxResult - 1)
                        {
                            Trace.WriteLine("TransferFusion, SearchPrivateContacts - to many results; show the firsts " + this._MaxResult + " contacts");
                            break;
                        }
                    }

                }

                // Search Outlook Contacts
                SearchOutlookContacts(searchText);

                // The second-source request issued above is sent only for terms longer than two
                // characters and completes later. ProcessSearchOutlookContacts appends its rows
                // after this populate has already shown the local rows.
                PopulateSearchResult();
            }
        }

        private void SearchOutlookContacts(String nameText)
        {
            // Only terms of three or more characters are sent, e.g. "ab" is not searched and "abc"
            // is; a null term is skipped too. Results and failures return through the two
            // callbacks, which may arrive off the UI thread, hence the marshalling in
            // ProcessSearchOutlookContacts.
            if (!string.IsNullOrEmpty(nameText) && nameText.Length > 2)
            {
                Trace.WriteLine("TransferFusion, SearchOutlookContacts  request outlook search:'" + nameText + "'");
                SearchOutlookContactsTask serachOutlookContactsTask = new SearchOutlookContactsTask(nameText, new System.EventHandler(OnSearchOutlookContactsSucceded), new System.EventHandler(OnSearchOutlookContactsFailed), 90 * 1000);
                serachOutlookContactsTask.run();
            }
        }

        private void OnSearchOutlookContactsSucceded(object sender, EventArgs e)
        {
            ProcessSearchOutlookContacts(e);
        }
        /// <summary>
        /// A failed search is only logged; the local rows already shown stay as they are.
        /// </summary>
        private void OnSearchOutlookContactsFailed(object sender, EventArgs e)
        {

            SearchOutlookContactsEventArgs searchOutlookContactsEventArgs = (SearchOutlookContactsEventArgs)e;
            Trace.WriteLine("TransferFusion, OnSearchOutlookContactsFailed  search:'" + searchOutlookContactsEventArgs.search + "'");
        }

        private delegate void ProcessSearchOutlookContactDelegate(EventArgs e);

        /// <summary>
        /// Handles second-source results on the UI thread, waiting there through Invoke. Results
        /// are dropped when their term no longer equals the trimmed, lowercased search box, so a
        /// slow answer for "abc" arriving after the user typed "abcd" is ignored.
        /// </summary>
        private void ProcessSearchOutlookContacts(EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProcessSearchOutlookContactDelegate(ProcessSearchOutlookContacts), new object[] { e });
            }
            else
            {
                SearchOutlookContactsEventArgs searchOutlookContactsEventArgs = (SearchOutlookContactsEventArgs)e;
                if (searchOutlookContactsEventArgs.search.ToLower().CompareTo(SearchText.Text.Trim().ToLower()) == 0)
                {
                    // An empty result adds neither the header nor rows.
                    if (searchOutlookContactsEventArgs.contacts.Length > 0)
                    {
                        Trace.WriteLine("TransferFusion, ProcessSearchOutlookContacts  search:'" + searchOutlookContactsEventArgs.search + "'");
                        lbOutlookContactsText.Visible = false;
                        // The header sits right under the local rows: three local rows of 40 px
                        // put it at y = 120.
                        lbOutlookContactsText.Top = _HMaxUserContacts * (_dictDisplayUserContactEx.Count());
                        lbOutlookContactsText.Left = 0;
                        // The header and rows are added hidden and are only made visible after
                        // their widths are set below.
                        SearchResult.Controls.Add(lbOutlookContactsText);
                        lock (_dictDisplayOutlookUserContactEx)
                        {
                            foreach (Siemens.OptiClient.Base.Contacts.Contact contact in searchOutlookContactsEventArgs.contacts)
                            {
                                AddDictDisplayOutlookUserContactEx(contact);
                            }
                            foreach (UserContact userContact in this._dictDisplayOutlookUserContactEx.Values)
                            {
                                // TabIndex is the current child count, so tabbing continues
                                // through the second-source rows after the local ones.
                                userContact.TabIndex = SearchResult.Controls.Count;
                                userContact.TabStop = true;
                                userContact.Visible = false;
                                SearchResult.Controls.Add(userContact);
                            }

                            bool isNeedVScrollBar = false;
                            // A scrollbar is needed when all rows plus the 30 px header exceed the
                            // panel: a 300 px panel with 40 px rows overflows at 7 rows, since 7 *
                            // 40 + 30 = 310.
                            if (SearchResult.Height < _HMaxUserContacts * (_dictDisplayOutlookUserContactEx.Count + _dictDisplayUserContactEx.Count) + lbOutlookContactsText.Height)
                            {
                                isNeedVScrollBar = true;
                            }
                            // Every child, including the local rows and the header, gets the same
                            // width so the rows line up.
                            foreach (Control c in SearchResult.Controls)
                            {
                                if (!c.Visible)
                                {
                                    c.Visible = true;
                                }
                                if (isNeedVScrollBar)
                                {
                                    // The vertical scrollbar's width plus one more pixel is taken
                                    // off, so rows do not extend under the scrollbar.
                                    c.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - 2 * Border;
                                }
                                else
                                {
                                    c.Width = SearchResult.Width - 2* Border;
                                }
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLine("TransferFusion, ProcessSearchOutlookContacts  search:'" + searchOutlookContactsEventArgs.search + "' results 'No contacts found'");
                    }
                }
                else
                {
                    Trace.WriteLine("TransferFusion, ProcessSearchOutlookContacts ignore for old search term:'" + searchOutlookContactsEventArgs.search + "'");
                }
            }
        }

        private void AddDictDisplayOutlookUserContactEx(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            try
            {
                // Creates a second-source row unless the contact is null, lacks an ExternalId or
                // already has one. Its Y is the combined row count times the row height plus the
                // header height. With 40 px rows, 3 local rows and none yet from this source, it
                // lands at 3 * 40 + 30 = 150, directly below the header at 120. Failures are
                // logged and the contact skipped, so one bad entry does not end the loop in
                // ProcessSearchOutlookContacts.
                if (contact != null && !string.IsNullOrEmpty(contact.ExternalId) && !_dictDisplayOutlookUserContactEx.ContainsKey(contact.ExternalId))
                {
                    Participant ContactInfo = new Participant(contact);

                    // Create the control to display contact
                    UserContact ctrlUserContact = new UserContact(ContactInfo, this, _isShowDialButton);
                    ctrlUserContact.Location = new Point(Border, _HMaxUserContacts * (_dictDisplayOutlookUserContactEx.Count + _dictDisplayUserContactEx.Count) + lbOutlookContactsText.Height);
                    ctrlUserContact.ClickEvent += new SearchEventHandler(OnAddClickEvent);
                    ctrlUserContact.TabStop = true;

                    _dictDisplayOutlookUserContactEx.Add(contact.ExternalId, ctrlUserContact);
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("TransferFusion, AddDictDisplayOutlookUserContactEx - null key" + contact.DisplayName);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("TransferFusion, AddDictDisplayOutlookUserContactEx An element with this key " + contact.DisplayName + ":" + contact.ExternalId + " already exists");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TransferFusion, AddDictDisplayOutlookUserContactEx Exception: " + ex.Message);
                Trace.WriteLine("TransferFusion, AddDictDisplayOutlookUserContactEx StackTrace: " + ex.StackTrace);
            }
        }

        private delegate void SearchPublicContactsDelegate();

        /// <summary>
        /// Directory search, run from Enter, the search button or its click handler. It clears the
        /// rows and queries by number for phone numbers and SIP addresses, or by name otherwise. It
        /// then sorts the results by the contact manager's name order, starts the row-refresh
        /// worker and populates the panel.
        /// </summary>
        private void SearchPublicContacts()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SearchPublicContactsDelegate(SearchPublicContacts));
            }
            else
            {
                // Old rows are released before the service check. A missing or disconnected
                // service therefore leaves only the no-results label when the box holds text, and
                // the second source is not queried because the term stays null.
                ClearDictDisplayUserContactEx();
                string searchText = null;

                if (contactDirectoryService != null && contactDirectoryService.IsConnected)
                {
                    if (this.Cursor != Cursors.WaitCursor) this.Cursor = Cursors.WaitCursor;
                    if (!string.IsNullOrEmpty(SearchText.Text))
                    {
                        searchText = SearchText.Text.Trim().ToLower();
                    }
                    else
                    {
                        searchText = "";
                        SearchLabel.Show();
                        SearchLabel.Cursor = Cursors.IBeam;
                        SearchText.Text = "";
                        PopulateSearchResult();
                        return;
                    }
                    // Both searches are capped at _MaxResult (101) contacts.
                    IList<Contact> contacts;
                    // If the search term contains only digits and non-digits
                    // search it as numbers, regardless of any other decision made by the calling code
                    if (Utils.getInstance().IsPhoneNumber(searchText) || Utils.getInstance().IsSIPURI(searchText))
                    {
                        Trace.WriteLine("TransferFusion, SearchPublicContacts - Do SearchByNumber");
                        contacts = contactDirectoryService.SearchByNumber(searchText, _MaxResult, false);
                    }
                    else
                    {
                        Trace.WriteLine("TransferFusion, SearchPublicContacts - Do SearchByName");
                        contacts = contactDirectoryService.SearchByName(searchText, _MaxResult, false);
                    }

                    if (contacts != null)
                    {
                        Contact[] arrSortedContacts = null;
                        // Sorted by first name when the contact manager shows first names first
                        // and by last name otherwise; rows are added in that order, so their Y
                        // positions follow it.
                        if (ContactManager.SortOrderSetting == ContactManager.SortOrder.FirstNameFirst)
                        {
                            arrSortedContacts = contacts.OrderBy(x => x.FirstName).ToArray();
                        }
                        else
                        {
                            arrSortedContacts = contacts.OrderBy(x => x.LastName).ToArray();
                        }
                        foreach (Contact contact in arrSortedContacts)
                        {
                            addSearchResult(contact);
                        }
                    }

                    // A new thread is started per search and replaces the stored reference; it
                    // refreshes the rows through Invoke on the UI thread.
                    _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
                    _threadUpdatePublicContacts.Name = "TransferFusion-UpdateTransferFusionImage";
                    _threadUpdatePublicContacts.Start();
                }
                SearchOutlookContacts(searchText);
                PopulateSearchResult();
            }

        }

        private delegate void PopulateSearchResultDelegate();

        /// <summary>
        /// Rebuilds SearchResult from _dictDisplayUserContactEx. The panel is cleared first, so the
        /// queued old rows are detached before they are disposed. Then the current rows are added,
        /// a no-results label if needed, and the panel and form heights are recomputed.
        /// </summary>
        private void PopulateSearchResult()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PopulateSearchResultDelegate(PopulateSearchResult));
            }
            else
            {
                UserContact[] searches = null;

                // ************** Populate Search Result ******************
                searches = _dictDisplayUserContactEx.Values.ToArray();
                Trace.WriteLine("TransferFusion, PopulateSearchResult - Memory Add " + _dictDisplayUserContactEx.Count + " contacts");

                SearchResult.Hide();
                // Clear also removes the second-source header and rows; a later
                // ProcessSearchOutlookContacts adds them again.
                SearchResult.Controls.Clear();

                lock (_listUserContactExToBeReleased)
                {
                    Trace.WriteLine("TransferFusion, PopulateSearchResult - Memory Release " + _listUserContactExToBeReleased.Count + " contacts");
                    foreach (UserContact userContact in _listUserContactExToBeReleased)
                    {
                        // Unsubscribing before Dispose keeps a disposed row from calling
                        // OnAddClickEvent.
                        userContact.ClickEvent -= new SearchEventHandler(OnAddClickEvent);
                        userContact.Dispose();
                    }
                    _listUserContactExToBeReleased.Clear();
                }

                bool isNeedVScrollBar = false;
                // A scrollbar is assumed once the row count reaches m_CountMax: with the default
                // of 10, ten rows already get the narrower width.
                if (!(_dictDisplayUserContactEx.Count < m_CountMax))
                    isNeedVScrollBar = true;
                foreach (UserContact each in _dictDisplayUserContactEx.Values)
                {
                    if (isNeedVScrollBar)
                        each.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - 2 * Border;
                    else
                        each.Width = SearchResult.Width - 2 * Border;
                    SearchResult.Controls.Add(each);
                }

                // The no-results label counts as one child, so the non-fixed panel below is then
                // one row high.
                if ((_dictDisplayUserContactEx.Count == 0) && (!String.IsNullOrEmpty(SearchText.Text)))
                    SearchResult.Controls.Add(_noResultsFoundText);

                if (_isFixSize == true)
                {
                    SearchResult.Height = _HMaxUserContacts * m_CountMax;
                    SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                    this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;
                }
                else
                {
                    // Non-fixed height is the child count, up to m_CountMax rows: with 40 px rows
                    // and the default of 10, 3 rows give 120 px and 15 rows give 400 px. The
                    // designer's MaximumSize of 300 px caps the panel, and the form height reads
                    // the capped value back.
                    if (!(SearchResult.Controls.Count < m_CountMax))
                        SearchResult.Height = _HMaxUserContacts * m_CountMax;
                    else
                        SearchResult.Height = _HMaxUserContacts * SearchResult.Controls.Count;
                    SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
                    this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;
                }

                SearchResult.Show();

                // InitializeFocus may move focus to a row; SearchText.Focus afterwards returns it
                // to the search box so typing continues.
                InitializeFocus();
                this.Cursor = Cursors.Default;
                SearchText.Focus();

            }
        }

        /// <summary>
        /// Turns null into an empty string; other values pass through.
        /// </summary>
        private static String GetString(string sIn)
        {
            if (sIn == null)
            {
                return "";
            }
            return sIn;
        }

        /// <summary>
        /// Stores the arguments and builds the controls first, since everything after reads them;
        /// the registry can force dial buttons on, and at design time construction stops early. It
        /// then measures the row height, sets the title, creates the close and debounce timers and
        /// styles the header label. Finally it subscribes to the connection and runs an initial
        /// empty search, which lays SearchResult out for the chosen size mode.
        /// </summary>
        public TransferFusion(Siemens.OptiClient.Audio.AudioConnection call, Siemens.OptiClient.Common.Commands.Command commandTransferCommand, int CountMax = 10, bool isFixSize = false, bool isShowDialButton = false, bool isAlerting = false)
        {
            m_CountMax = CountMax;
            m_call = call;
            m_commandTransferCommand = commandTransferCommand;
            _isFixSize = isFixSize;
            _isShowDialButton = isShowDialButton;
            _isAlerting = isAlerting;
            InitializeComponent();

            // A value of 1 forces dial buttons on whatever the argument said; a missing value
            // reads as 0 and keeps the argument.
            if (Runtime.Registry.ReadInt32("EnableConsultationCallForConnectionsOnHold", 0) == 1)
            {
                _isShowDialButton = true;
            }

            // Returning here leaves the timers, the connection subscription and the row height
            // unset, so the later methods are not usable in the designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // drag and drop the form in designtime results in an Exception. Don't initialize anything in this case.
                return;
            }

            // A throwaway UserContact is created only to read its Height, which sizes every result
            // row.
            _HMaxUserContacts = new UserContact(null, null, false).Height;
            this.MouseWheel += new MouseEventHandler(TransferFusion_MouseWheel);

            SearchLabel.Text = SearchForNumberOrContact;

            // Parenting the label to SearchText overlays it on the box as placeholder text;
            // TextChanged hides it and clearing shows it again.
            SearchLabel.Parent = SearchText;

            if (_isShowDialButton)
            {
                Title.Text = CallOrTransferText;
            }
            else
            {
                Title.Text = TransferToAnotherPersonText;
            }

            EventInspector.Register(this);

            var directoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
            deviceDialedNumbersListContextMenu = new Siemens.OptiClient.Forms.ContextMenu();

            // Created unstarted so the IsAlive check in SearchPrivateContacts has an object to
            // test; an unstarted thread reports IsAlive false, and SearchPublicContacts replaces
            // it with a started one.
            _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
            _threadUpdatePublicContacts.Name = "UpdateTransferFusionImage";

            // Overrides the designer's Multiline setting, keeping the box on one line.
            SearchText.Multiline = false;

            //This timer will be used to actually close the dialog after the mouse leaves it.
            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 500;
            // With AutoReset off the timer fires once per Start instead of repeating every 500 ms
            // after the pointer leaves.
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += new ElapsedEventHandler(MouseLeaveTimerToClose_Elapsed);

         
            // Requires a non-null call. The subscription stays on this connection even if the Call
            // property is set later, until the popup closes.
            m_call.StateChanged += new EventHandler(m_call_StateChanged);

            Utils.getInstance().EnableAccessibility(this);
            Utils.getInstance().EnableAccessibility(SearchTop);

            if (!Utils.getInstance().IsKeyBoardNavigationEnabled())
            {
                pictureBoxSearch.TabStop = true;
                pictureBoxSearch.DisableAccessibility = true;
            }

            _noResultsFoundText.Text = l_slNoResultsFoundText;
            _noResultsFoundText.Location = new Point(Border, 0);
            // Four pixels narrower than the form so the label fits inside the border.
            _noResultsFoundText.Width = Width - 4 ;


            lbOutlookContactsText.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lbOutlookContactsText.AutoSize = false;
            lbOutlookContactsText.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lbOutlookContactsText.BackColor = System.Drawing.Color.White;
            lbOutlookContactsText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            lbOutlookContactsText.Location = new System.Drawing.Point(Border + 10, 5);
            lbOutlookContactsText.Name = "outlooklabel";
            // The header is 30 px high; that height is added to the Y of every second-source row
            // and to the scrollbar test in ProcessSearchOutlookContacts.
            lbOutlookContactsText.Size = new Size(250, 30);
            lbOutlookContactsText.TabIndex = 0;
            lbOutlookContactsText.Text = l_slOutlookContactsText;
            lbOutlookContactsText.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            lbOutlookContactsText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbOutlookContactsText.Show();

            panelOutlookContactsHorizontalLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            panelOutlookContactsHorizontalLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelOutlookContactsHorizontalLine.Location = new System.Drawing.Point(0, 30);
            panelOutlookContactsHorizontalLine.Margin = new System.Windows.Forms.Padding(0);
            panelOutlookContactsHorizontalLine.Name = "panelOutlookContactsHorizontalLine";
            panelOutlookContactsHorizontalLine.Size = new System.Drawing.Size(250, 1);
            panelOutlookContactsHorizontalLine.TabIndex = 0;
            panelOutlookContactsHorizontalLine.TabStop = false;
            // Parented to the header and docked at its bottom, so the 1 px panel draws a separator
            // line under the header text.
            panelOutlookContactsHorizontalLine.Parent = lbOutlookContactsText;

            m_updatePrivateSearchResultTimer = new System.Timers.Timer();
            m_updatePrivateSearchResultTimer.AutoReset = false;
            m_updatePrivateSearchResultTimer.Interval = SEARCH_RESULT_UPDATE_DELAY; //in milliseconds
            m_updatePrivateSearchResultTimer.Elapsed += new ElapsedEventHandler(UpdatePrivateSearchResultTimer_Elapsed);
            // Runs immediately with an empty box: non-fixed forms collapse the results area, while
            // fixed-size forms list contacts right away.
            SearchPrivateContacts();

            if (!DesignMode)
            {
                InitializeFocus();
            }
        }
        /// <summary>
        /// usually called after a new call is started.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="formParent"></param>
        public void ShowPopup(Control owner, System.Windows.Forms.Form formParent, PopupFormStartPositon popupFormStartPosition)
        {
            // Only one popup host per form; a second call while it exists does nothing, as do
            // calls without an owner or parent.
            if (m_popupWindow != null)
                return;

            if (owner == null)
                return;
            if (formParent == null)
                return;



            if (m_popupWindow == null)
            {
                m_popupWindow = new ShowPopupWindow(formParent);
                // Whenever the host raises WindowHide, Popupwindow_WindowHide closes this form.
                m_popupWindow.HideOption = ShowPopupWindow.HideOptions.Auto | ShowPopupWindow.HideOptions.Forced;
                m_popupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
            }

            if (m_popupWindow != null && !m_popupWindow.IsShown)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Trace.WriteLine("TransferFusion, ShowPopup - Parent Location: " + formParent.Location);
                }

                // The position comes from the owner control and the chosen placement, kept inside
                // the owner's screen.
                Point childScreenLocation = GetPopupWindowScreenLocation(owner, popupFormStartPosition);
                m_popupWindow.Show(owner, PointToScreen(formParent.Location), this, childScreenLocation);
            }
            // Focus goes to the search box so the user can type at once.
            SearchText.Cursor = Cursors.IBeam;
            SearchText.Focus();
        }

        /// <summary>
        /// calculates the screen location for popup window. It is always under or above parent owner control
        /// </summary>
        /// <param name="owner">usually owner is call display</param>
        /// <param name="popupFormStartPosition"></param>
        /// <returns></returns>
        private Point GetPopupWindowScreenLocation(Control owner, PopupFormStartPositon popupFormStartPosition)
        {
            // Calculate position of popup
            Point locationOwner = owner.PointToScreen(new Point(0, 0));
            // Computes the form's top-left in screen coordinates from the owner's top-left. Below
            // puts it at the owner's bottom edge. Above subtracts both heights, so with the owner
            // at y = 500, 40 px high, and a 200 px form it starts at y = 260. CenterParent returns
            // at once and skips the screen checks below.
            switch (popupFormStartPosition)
            {
                case PopupFormStartPositon.CenterParent:
                    return owner.PointToScreen(new Point(owner.Width / 2 - Width / 2, owner.Height / 2 - Height / 2));

                case PopupFormStartPositon.Below:
                    locationOwner.Offset(0, owner.Height);
                    break;

                case PopupFormStartPositon.Above:
                    locationOwner.Offset(0, -this.Height);
                    locationOwner.Offset(0, -owner.Height);
                    break;
            }

            // Ensure the popup window stays inside the screen
            Screen screen = Screen.FromControl(owner);
            // A form running past the bottom of the working area moves up by the owner's height
            // and its own. Placed below an owner at y = 900 that is 40 px high, a 200 px form
            // spans 940 to 1140; on a screen whose working area ends at 1040 it moves to 700 and
            // ends at 900, the owner's top.
            if (locationOwner.Y + this.Height > screen.WorkingArea.Bottom)
            {
                locationOwner.Offset(0, -owner.Height);
                locationOwner.Offset(0, -this.Height);
            }
            if (locationOwner.X + this.Width > screen.WorkingArea.Right)
            {
                // A negative shift equal to the overflow: right edge 1920, X = 1800 and width 262
                // give -142, so X becomes 1658.
                int dY = screen.WorkingArea.Right - locationOwner.X - this.Width ;
                locationOwner.Offset(dY, 0);
            }
            // The left clamp runs last, so on a screen narrower than the form the left edge wins.
            if (locationOwner.X < screen.WorkingArea.Left)
            {
                locationOwner.X = screen.WorkingArea.Left;
            }
            return locationOwner;
        }

        /// <summary>
        /// Unsubscribes and forgets the host so a later ShowPopup can create a new one, then closes
        /// the form, which runs the FormClosing cleanup.
        /// </summary>
        private void Popupwindow_WindowHide(System.Windows.Forms.Form window)
        {
            if (m_popupWindow != null)
            {
                m_popupWindow.WindowHide -= new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
                m_popupWindow = null;
            }
            if (Siemens.Diagnostics.Trace.Active)
            {
                Trace.WriteLine("Popupwindow_WindowHide");
            }
            // Close the searchform
            this.Close();
        }

        /// <summary>
        /// If the call is terminated, close the search dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_call_StateChanged(object sender, EventArgs e)
        {
            // State events can arrive off the UI thread, so the check is re-posted. The form
            // closes only when this connection has terminated and no audio connection remains at
            // all; while another call exists the popup stays open.
            if (this.InvokeRequired)
            {
                BeginInvoke(new System.EventHandler(m_call_StateChanged), new object[] { sender, e });
                return;
            }
            if (this != null && !IsDisposed && m_call.State == ConnectionState.Terminated && AudioConnectionManager.AudioConnections.Length == 0)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Builds a handover row in TransferResult. The first call adds the "Handover call to
        /// device" header button at y = 0, and each device then stacks below at 29 px steps: the
        /// first device at 29, the second at 58.
        /// </summary>
        private void addHandoverResult(string name, string phone)
        {
            Trace.WriteLine("TransferFusion, addHandoverResult", name, phone);

            if (string.IsNullOrEmpty(name)) name = phone;
            // An empty address skips the row before the header is added; an empty name falls back
            // to the address.
            if (string.IsNullOrEmpty(phone)) return;

            if (TransferResult.Controls.Count == 0)
            {
                SearchMenuButton button = new SearchMenuButton(HandoverToDeviceButtonText);
                button.Location = new Point(0, _HMaxTransfer * TransferResult.Controls.Count);
                button.Width = SearchResult.Width;
                button.MouseLeave += this.TransferFusion_MouseLeave;
                TransferResult.Controls.Add(button);
            }

            // Clicks go to HandoverDevice_Click, which only acts on the dial action this button is
            // created with.
            SearchActionButton searchActionButton = new SearchActionButton(SearchAction.dial, name, phone, null, this, true);

            searchActionButton.Width = SearchResult.Width;
            searchActionButton.Location = new Point(0, _HMaxTransfer * TransferResult.Controls.Count);
            searchActionButton.ClickEvent += new SearchEventHandler(HandoverDevice_Click);
            // As with the designer-wired controls, leaving a button starts the close timer.
            searchActionButton.MouseLeave += this.TransferFusion_MouseLeave;
            searchActionButton.TabStop = true;
            TransferResult.Controls.Add(searchActionButton);
        }

        /// <summary>
        /// Adds one action row whose handler is chosen by the action string: "Conference" runs
        /// ExecuteConference, "Search" opens the search panel, and any other value such as
        /// "Transfer" runs ExecuteTransfer. An empty action adds nothing and an empty name falls
        /// back to the action.
        /// </summary>
        private void addActionResult(string name, string action)
        {
            if (string.IsNullOrEmpty(name)) name = action;
            if (string.IsNullOrEmpty(action)) return;


            SearchActionButton searchActionButton = new SearchActionButton(SearchAction.dial, name, action, null, this, true);
            searchActionButton.Width = SearchResult.Width;
            // Multiplication binds first, so the row sits at 29 * count + 1, e.g. y = 1 for the
            // first row and 30 for the second.
            searchActionButton.Location = new Point(0, _HMaxTransfer * TransferResult.Controls.Count + 1);

            if (action == "Conference")
            {
                searchActionButton.ClickEvent += new SearchEventHandler(Conference_Click);
            }
            else if (action == "Search")
            {
                searchActionButton.ClickEvent += new SearchEventHandler(TransferAction_SearchEvent);
            }
            else
            {
                searchActionButton.ClickEvent += new SearchEventHandler(Transfer_Click);
            }

            // Action rows are left out of tab order; the Up and Down keys in SearchText_KeyDown
            // reach TransferResult instead.
            searchActionButton.TabStop = false;
            TransferResult.Controls.Add(searchActionButton);
        }

        /// <summary>
        /// Keeps devices of four subtypes and adds handover rows grouped by subtype in a fixed
        /// order: auto-pilot, office, mobile cellular, then mobile. An input of [mobile, office]
        /// therefore yields the office row first; within a group the input order is kept.
        /// </summary>
        private void AddSpecialDevices(DeviceInfo[] devices)
        {
            List<Siemens.OptiClient.UserDeviceService.DeviceInfo> arrSpecial = new List<DeviceInfo>();
            foreach (DeviceInfo device in devices.ToList())
            {
                if (
                    device.SubType == DEVICE_SUBTYPE_AUTOPILOT.ToString()
                    || device.SubType == DEVICE_SUBTYPE_OFFICE.ToString()
                    || device.SubType == DEVICE_SUBTYPE_MOBILECELLULAR.ToString()
                    || device.SubType == DEVICE_SUBTYPE_MOBILE.ToString()
                    )
                {
                    arrSpecial.Add(device);
                }
            }
            for (int i = 0; i < arrSpecial.ToList().Count; i++)
            {
                DeviceInfo device = arrSpecial.ToList()[i];
                if (device.SubType == (DEVICE_SUBTYPE_AUTOPILOT).ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }

            for (int i = 0; i < arrSpecial.ToList().Count; i++)
            {
                DeviceInfo device = arrSpecial.ToList()[i];
                if (device.SubType == (DEVICE_SUBTYPE_OFFICE).ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }

            for (int i = 0; i < arrSpecial.ToList().Count; i++)
            {
                DeviceInfo device = arrSpecial.ToList()[i];
                if (device.SubType == (DEVICE_SUBTYPE_MOBILECELLULAR).ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }

            for (int i = 0; i < arrSpecial.ToList().Count; i++)
            {
                DeviceInfo device = arrSpecial.ToList()[i];
                if (device.SubType == (DEVICE_SUBTYPE_MOBILE).ToString())
                {
                    addHandoverResult(device.Name, device.Address);
                }
            }
        }

        /// <summary>
        /// The "Search" action row switches from the compact action list to the search layout.
        /// </summary>
        private void TransferAction_SearchEvent(SearchEventArgs e)
        {
            ShowSearchPanel();
        }
        private delegate void ShowSearchPanelDelegate();
        /// <summary>
        /// Expands the compact layout into search mode on the UI thread, with a full result area of
        /// m_CountMax rows.
        /// </summary>
        private void ShowSearchPanel()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ShowSearchPanelDelegate(ShowSearchPanel));
                return;
            }
            SearchTop.Show();
            SearchResult.Show();
            // TransferResult is set to zero height before the positions below are computed, so
            // SearchTop moves to the top of the form; the form moves up by the height it had.
            int transferResultHeight = TransferResult.Height;
            TransferResult.Height = 0;
            TransferResult.Hide();
            SearchTop.Location = new Point(Border, TransferResult.Top + TransferResult.Height);
            SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);
            SearchResult.Height = _HMaxUserContacts * m_CountMax;
            this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;
            // The form moves up by the removed panel height plus both borders: a 60 px
            // TransferResult shifts it 62 px up.
            this.Location = new Point(Location.X, Location.Y - (transferResultHeight + 2 * Border));
            Utils.getInstance().fixFormLocation(this, true);
            SearchText.Focus();
        }

        /// <summary>
        /// Builds TransferResult and lays out the rest of the form below it. A "Transfer to waiting
        /// call" row is added at most once, when the call has a TransferTo command, there are at
        /// least two audio connections, and one of the connections is audio without a TeamPickUp
        /// command. The compact layout shows only the action rows; otherwise the search bar follows
        /// them.
        /// </summary>
        private void LoadDevices()
        {
            int transferSpaceBar = 1;
            int waitingCallSpace = 0;
            Trace.WriteLine("LoadDevices");
            TransferResult.Location = new Point(Border, Border);
            _transferToCallWaitAdded = false;
            if (m_call != null)
            {
                if (m_call.CommandManager.GetCommand("TransferTo") != null)
                {
                    Trace.WriteLine("LoadDevices -  m_call.CommandManager.GetCommand('TransferTo') != null");
                    foreach (Connection connection in ConnectionManager.Connections)
                    {
                        AudioConnection audioConnection = connection as AudioConnection;
                        // _transferToCallWaitAdded keeps the loop from adding the row again for
                        // later connections.
                        if (audioConnection != null && !audioConnection.CommandManager.ContainsKey("TeamPickUp") && AudioConnectionManager.AudioConnections.Length >= 2 && !_transferToCallWaitAdded)
                        {
                            Trace.WriteLine("LoadDevices - addActionResult(TransferToWaitingCallText, 'Transfer')");
                            addActionResult(TransferToWaitingCallText, "Transfer");
                            waitingCallSpace = 1;
                            _transferToCallWaitAdded = true;
                        }
                    }
                }
            }
            Trace.WriteLine("LoadDevices - _transferToCallWaitAdded= " + _transferToCallWaitAdded + " _isShowDialButton= " + _isShowDialButton + "_isFixSize= " + _isFixSize);
            // Compact layout needs the waiting-call row, no dial buttons and fixed size together.
            if (_transferToCallWaitAdded && !_isShowDialButton && _isFixSize)
            {
                if (!_isAlerting)
                {
                    addActionResult(TransferToAnotherPersonText, "Search");
                }
                TransferResult.Height = _HMaxTransfer * TransferResult.Controls.Count;
                // Rows plus one spacer pixel and one more for the waiting-call row: two rows give
                // 58 + 1 + 1 = 60 px and a form 62 px high.
                TransferResult.Height = TransferResult.Height + transferSpaceBar + waitingCallSpace;
                // The search bar and results stay hidden until the "Search" row calls
                // ShowSearchPanel.
                SearchTop.Hide();
                SearchResult.Hide();
                this.Height = TransferResult.Height + 2 * Border;
                this.Location = new Point(this.Location.X + 10, this.Location.Y + 540);
                Utils.getInstance().fixFormLocation(this, true);
            }
            else
            {
                // Zero rows give a zero-height, hidden panel, so SearchTop starts at y = 1; one
                // waiting-call row gives 29 + 1 + 1 = 31 px and puts SearchTop at y = 32.
                TransferResult.Height = _HMaxTransfer * TransferResult.Controls.Count;
                if (TransferResult.Controls.Count == 0)
                    TransferResult.Hide();
                else
                    TransferResult.Height = TransferResult.Height + transferSpaceBar + waitingCallSpace;
                SearchTop.Location = new Point(Border, TransferResult.Top + TransferResult.Height);
                if (_isShowDialButton)
                {
                    // The call and transfer buttons follow TransferResult down so they stay beside
                    // the search box.
                    makeCallButton.Top = TransferResult.Top + TransferResult.Height + 37;
                    makeTransferButton.Top = TransferResult.Top + TransferResult.Height + 37;
                }
                SearchResult.Location = new Point(Border, SearchTop.Top + SearchTop.Height);

                // Fixed size reserves the full result area now; otherwise the results stay hidden
                // until a search fills them.
                if (_isFixSize == true)
                {
                    SearchResult.Height = _HMaxUserContacts * m_CountMax;
                    this.Height = TransferResult.Height + SearchTop.Height + SearchResult.Height + 2 * Border;
                }
                else
                {
                    SearchResult.Hide();
                    this.Height = TransferResult.Height + SearchTop.Height + 2 * Border;
                }
                this.Location = new Point(this.Location.X + 10, this.Location.Y + 40);
                Utils.getInstance().fixFormLocation(this, true);
            }
        }

        #region public operations

        public void InitializeDialog()
        {
            // Runs from Load, after the constructor. Without a TransferTo command the caption
            // names a handover, otherwise a transfer; a null call leaves the caption alone.
            LoadDevices();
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

        private void HandoverDevice_Click(SearchEventArgs e)
        {
            Trace.WriteLine("TransferFusion, receive HandoverDevice_Click");
            // Only dial actions are acted on; the action value is used as the handover target.
            if (e.Action == SearchAction.dial)
            {
                ExecuteHandover(e.ActionValue);
            }
        }

        private void Transfer_Click(SearchEventArgs e)
        {
            Trace.WriteLine("TransferFusion, receive Transfer_Click");
            ExecuteTransfer();
        }

        private void Conference_Click(SearchEventArgs e)
        {
            Trace.WriteLine("TransferFusion, receive Conference_Click");
            ExecuteConference();
        }

        private delegate void resizeSearchTopDelegate(bool showButtons);

        /// <summary>
        /// Narrow (200 px) only when dial buttons are shown and requested; otherwise the full 260
        /// px. Re-posted when called off the UI thread.
        /// </summary>
        private void resizeSearchTop(bool showButtons)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new resizeSearchTopDelegate(resizeSearchTop), new object[] { showButtons });
                return;
            }

            if (_isShowDialButton)
            {
                if (showButtons) SearchTop.Width = 200;
                else SearchTop.Width = 260;
            }
            else
            {
                if (SearchTop.Width != 260) SearchTop.Width = 260;
            }
        }

        private Siemens.OptiClient.UserDeviceService.UserDeviceService UserDeviceService
        {
            get
            {
                // Same lazy lookup as the other services, retried while null, with a direct cast.
                if (m_userDeviceService == null)
                {
                    m_userDeviceService = (Siemens.OptiClient.UserDeviceService.UserDeviceService)
                        PluginManager.GetService(typeof(Siemens.OptiClient.UserDeviceService.UserDeviceService));
                }
                return m_userDeviceService;
            }
        }

        /// <summary>
        /// get the Local (PhoneBook) Contact from CallID (Number)
        /// </summary>
        /// <param name="callID"></param>
        /// <returns></returns>
        private Contact GetLocalContact(string callID)
        {
            // Looks the text up as a contact ExternalId; returns null when no contact has that id.
            Contact contact = null;

            contact = ContactManager.Contacts.GetItemByExternalId(callID);
            return contact;
        }


        /// <summary>
        /// Picks the address to call for a contact, in order. A non-empty SYM_USER_ID_INDEX custom
        /// field gives "user:" plus that value. Exactly one selected address that is tel, or sip
        /// and callable, is used as is; two or more selected addresses are ignored entirely.
        /// Otherwise AutoSelectPhoneNumber decides, and with no usable number the display name is
        /// returned. A null contact gives null.
        /// </summary>
        public static string GetActualNumber(Siemens.OptiClient.Base.Contacts.Contact contact, CommAddr[] selectedAddrs)
        {
            if (contact == null) return null;

            if (contact.CustomFields != null
                && !string.IsNullOrEmpty(contact.CustomFields[SYM_USER_ID_INDEX])
                )
            {
                return "user:" + contact.CustomFields[SYM_USER_ID_INDEX];
            }

            //Check if a valid address is selected
            if (selectedAddrs != null && selectedAddrs.Length == 1)
            {
                // A sip address must also be callable by the audio service; tel addresses are
                // accepted without that check.
                if (selectedAddrs[0].Format.Equals("tel")
                    || (selectedAddrs[0].Format.Equals("sip") && ConnectionServiceManager.CanInitConnection(MediaTypes.Call, selectedAddrs[0].Address)))
                {
                    return selectedAddrs[0].Address;
                }
            }

            // Try to find appropriate phone number:
            CommAddr number = AutoSelectPhoneNumber(contact.CommAddrs);
            return number != null ? number.Address : contact.DisplayName;
        }

        /// <summary>
        /// Returns the single selected address under the same tel and sip rule as GetActualNumber,
        /// or null when zero or several are selected or the check throws.
        /// </summary>
        public static string GetNumberByCommAddr(CommAddr[] selectedAddrs)
        {
            try
            {
                //Check if a valid address is selected
                if (selectedAddrs != null && selectedAddrs.Length == 1)
                {
                    if (selectedAddrs[0].Format.Equals("tel")
                        || (selectedAddrs[0].Format.Equals("sip") && ConnectionServiceManager.CanInitConnection(MediaTypes.Call, selectedAddrs[0].Address)))
                    {
                        return selectedAddrs[0].Address;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetNumberByCommAddr", "Exception:" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
            return null; // Nothing found
        }

        /// <summary>
        /// Returns the auto-selected address, or the display name when no number qualifies; null
        /// for a null contact or when an exception is caught and logged.
        /// </summary>
        public static string GetActualNumberByContact(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            try
            {
                if (contact == null) return null;

                // Try to find appropriate phone number:
                CommAddr number = AutoSelectPhoneNumber(contact.CommAddrs);
                return number != null ? number.Address : contact.DisplayName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetNumberByCommAddr", "Exception:" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
            return null; // Nothing found
        }

        /// <summary>
        /// Get number for UserContact 
        /// </summary>
        /// <param name="CommAddrs"></param>
        /// <returns></returns>
        private static CommAddr AutoSelectPhoneNumber(System.Collections.Generic.IList<CommAddr> CommAddrs)
        {
            // Chooses among tel and sip addresses the audio service can call. The first with usage
            // "business" wins at once; otherwise the last "business2", then the last "mobile",
            // then the last "home", then the first address with any other usage. E.g. [home A,
            // mobile B, business2 C] gives C, and [home A, other D] gives A. A null or empty list,
            // or one with no callable address, gives null.
            CommAddr businessAddr = null;
            CommAddr business2Addr = null;
            CommAddr cellAddr = null;
            CommAddr mobileAddr = null;
            CommAddr selectedAddr = null;
            if (CommAddrs == null)
            {
                return null; // Nothing found
            }

            foreach (CommAddr commAddr in CommAddrs)
            {
                // Other formats, and addresses no service can call, are skipped before the usage
                // is looked at.
                if (!(commAddr.Format.Equals("tel") || commAddr.Format.Equals("sip")))
                {
                    continue;
                }
                if (!ConnectionServiceManager.CanInitConnection(MediaTypes.Call, commAddr.Address))
                {
                    continue;
                }
                // Usage is lowercased before comparing, so "Business" and "BUSINESS" both count.
                if (commAddr.Usage.ToLower().Equals("business"))
                {
                    return commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("business2"))
                {
                    business2Addr = commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("mobile"))
                {
                    mobileAddr = commAddr;
                }
                else if (commAddr.Usage.ToLower().Equals("home"))
                {
                    cellAddr = commAddr;
                }
                else if (selectedAddr == null)
                {
                    selectedAddr = commAddr;
                }
            }

            if (business2Addr != null)
            {
                selectedAddr = business2Addr;
            }
            else if (mobileAddr != null)
            {
                selectedAddr = mobileAddr;
            }
            else if (cellAddr != null)
            {
                selectedAddr = cellAddr;
            }
            else if (selectedAddr != null)
            {
                selectedAddr = selectedAddr;
            }

            return selectedAddr;
        }

        private void ExecuteConference()
        {
            Trace.WriteLine("TransferFusion, ExecuteConference (E)");
            // Without a ConferenceCreate command nothing happens and the form stays open.
            Command a = m_call.CommandManager.GetCommand("ConferenceCreate");
            if (a != null)
            {
                // The form is closed before the hold and the wait below, so it is gone while they
                // run.
                this.Close();

                // hold the current call if necessary
                if (m_call.State == ConnectionState.Connected)
                {
                    // A connected call is toggled first; a call in any other state goes straight
                    // to conference creation.
                    Command t = m_call.CommandManager.GetCommand("Toggle");
                    if (t != null)
                    {
                        t.Invoke();
                        // we need to sleep, otherwise the createConference is send to soon and we will got an error message!
                        System.Threading.Thread.Sleep(3000);
                    }
                }

                a.Invoke();
            }
            Trace.WriteLine("TransferFusion, ExecuteConference (L)");
        }

        private void ExecuteHandover(string number)
        {
            Trace.WriteLine("TransferFusion, ExecuteHandover (E)");
            // Sets the first parameter of the Handover command to the number before invoking it;
            // when the call offers no such command the form stays open.
            Command a = m_call.CommandManager.GetCommand("Handover");
            if (a != null)
            {
                a.Params[0].Value = number;
                a.Invoke();
                this.Close();
            }
            Trace.WriteLine("TransferFusion, ExecuteHandover (L)");
        }

        private void ExecuteTransfer()
        {
            Trace.WriteLine("TransferFusion, ExecuteTransfer (E)");
            // Parameterless transfer; the form closes only if the command exists.
            Command a = m_call.CommandManager.GetCommand("Transfer");
            if (a != null)
            {
                a.Invoke();
                this.Close();
            }
            Trace.WriteLine("TransferFusion, ExecuteTransfer (L)");
        }


        /// <summary>
        /// Transfers to the trimmed number, or, when that is empty, to the address chosen for the
        /// last selected contact. Both paths close the form after invoking.
        /// </summary>
        private void MakeTransfer(string number)
        {
            string sCallID = null;

            number = number.Trim();
            if (!string.IsNullOrEmpty(number))
            {
                // The first parameter of the shared command is overwritten on each call, replacing
                // whatever it held before.
                m_commandTransferCommand.Params[0].Value = number;
                m_commandTransferCommand.Invoke();
                this.Close();
            }
            else
            {
                Trace.WriteLine("TransferFusion.MakeTransfer", "Is a contact");
                // Currently enforced by TransferPolicy.Check
                sCallID = GetActualNumberByContact(m_contactLastSelectedContact);
                Trace.WriteLine("TransferFusion.MakeTransfer", "Transfering call to ", sCallID);
                m_commandTransferCommand.Params[0].Value = sCallID;
                m_commandTransferCommand.Invoke();
                this.Close();
            }
        }

        private void MakeDial(string number)
        {
            // If no contact number is remembered and the text is a local contact's ExternalId, the
            // contact's auto-selected number replaces it. Once a service with Id
            // "Connection.Audio" reports it can call the number,
            // ConnectionServiceManager.InitConnection gets it with ";normalize=false" appended, so
            // "1234" is sent as "1234;normalize=false". The form closes whether or not a call
            // started.
            m_sNewNumber = number;
            string callDisplayText = (newCallTextbox.Text).Trim();
            Contact tempconreckorcontact = GetLocalContact(m_sNewNumber);
            if (string.IsNullOrEmpty(m_sLastSelectedContactNumber) && tempconreckorcontact != null)
            {
                m_sNewNumber = GetActualNumberByContact(tempconreckorcontact);
            }
            foreach (ConnectionService service in PluginManager.GetServices<ConnectionService>())
            {
                if (service.Id.Equals("Connection.Audio"))
                {
                    if (service.CanInitConnection(MediaTypes.Call, m_sNewNumber))
                    {
                        Trace.WriteLine("CanInitConnection: Return = true - ConnectionServiceId = '" + service.Id + "'");
                        if (!ConnectionServiceManager.InitConnection(MediaTypes.Call, m_sNewNumber + ";normalize=false"))
                        {
                            Trace.WriteLine("Unable to initialize a call connection");
                        }
                        break;
                    }
                    else
                    {
                        Trace.WriteLine("Found a service responsible Audio connection, but not able to init connections, " + service.Id);
                    }
                }
            }
            this.Close();
        }

        private void DialToButton_Click(object sender, EventArgs e)
        {
            // Nothing happens when the target box is empty.
            if (!string.IsNullOrEmpty(newCallTextbox.Text))
            {
                MakeDial(newCallTextbox.Text);
            }
        }
        private void TransferToButton_Click(object sender, EventArgs e)
        {
            // Transfers to the target box content. Text ending in a bracketed predefined usage
            // description is treated as a contact entry and sends the remembered number. Other
            // text that is not a number is replaced by the remembered number when one exists. Then
            // a value matching a local contact's ExternalId is resolved to that contact's number.
            if (!string.IsNullOrEmpty(newCallTextbox.Text))
            {
                m_sNewNumber = newCallTextbox.Text;
                string callDisplayText = (newCallTextbox.Text).Trim();
                if (IsPhoneDescription(callDisplayText))
                {
                    // A null remembered number becomes "", which MakeTransfer treats as "use the
                    // last selected contact".
                    MakeTransfer(GetString(m_sLastSelectedContactNumber));
                }
                else
                {
                    if (!Utils.getInstance().IsPhoneNumber(callDisplayText))
                    {
                        if (!string.IsNullOrEmpty(m_sLastSelectedContactNumber))
                        {
                            m_sNewNumber = m_sLastSelectedContactNumber;
                        }
                    }
                    Contact tempconreckorcontact = GetLocalContact(m_sNewNumber);
                    if (string.IsNullOrEmpty(m_sLastSelectedContactNumber) && tempconreckorcontact != null)
                    {
                        m_sNewNumber = GetActualNumberByContact(tempconreckorcontact);
                    }
                    MakeTransfer(m_sNewNumber);
                }
            }
        }


        /// <summary>
        /// Uses the last '[' and the last ']', so "A [b] [c]" tests "c"; text missing either
        /// bracket returns false. True only when the bracketed text equals, including case, the
        /// description of one of the predefined CommAddr usages.
        /// </summary>
        private bool IsPhoneDescription(string sText)
        {
            if (sText.LastIndexOf("[") == -1 || sText.LastIndexOf("]") == -1)
            {
                return false;
            }

            // The start index skips the '[' itself: "Ann [x]" gives start index 5 and length 6 - 5
            // = 1, i.e. "x".
            int startIndex = sText.LastIndexOf("[") + 1;
            int length = sText.LastIndexOf("]") - startIndex;

            string sValue = sText.Substring(startIndex, length);

            foreach (CommAddr.PredefinedUsages modeVal in Enum.GetValues(typeof(CommAddr.PredefinedUsages)))
            {
                string description = CommAddr.GetPredefinedDescription(modeVal);

                if (sValue.Equals(description))
                {
                    return true;
                }
            }
            return false;
        }


        public AudioConnection Call
        {
            get { return m_call; }
            set { m_call = value; }
        }

        /// <summary>
        /// A replaced command is used by the next MakeTransfer.
        /// </summary>
        public Command TransferCommand
        {
            get { return m_commandTransferCommand; }
            set { m_commandTransferCommand = value; }
        }

        public void CloseDialog()
        {
            // Hides the popup host if one exists; does nothing otherwise.
            if (m_popupWindow != null)
            {
                m_popupWindow.Hide();
            }
        }

        private void TransferFusion_Paint(object sender, PaintEventArgs e)
        {
            drawBorder();
        }

        /// <summary>
        /// Draws a light-gray 1 px frame; the rectangle is one pixel smaller than the form so its
        /// right and bottom lines fall on the last visible column and row, e.g. x = 261 on a 262 px
        /// form.
        /// </summary>
        private void drawBorder()
        {
            using (Pen pen = new Pen(Color.LightGray))
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                    graphics.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
        }       

        /// <summary>
        /// Runs InitializeDialog once, when the form is first loaded, after the constructor's
        /// initial search.
        /// </summary>
        private void TransferFusion_Load(object sender, EventArgs e)
        {
            InitializeDialog();
        }

        #endregion

        #region form Events

        #region searchTop events

        private void SearchClean_Click(object sender, EventArgs e)
        {
            // Emptying the box raises TextChanged, which hides the placeholder; it is shown again
            // afterwards, and the debounce restarts so the empty-box branch of
            // SearchPrivateContacts runs.
            SearchText.Text = "";
            SearchLabel.Show();
            SearchLabel.Cursor = Cursors.IBeam;
            this.UpdatePrivateSearchResultTimer();
        }

        private void SearchPublicContacts_Click(object sender, EventArgs e)
        {
            SearchPublicContacts();
        }

        /// <summary>
        /// Wired to both MouseEnter and MouseHover; the tooltip is created on the first of them.
        /// </summary>
        private void SearchClean_MouseEnter(object sender, EventArgs e)
        {
            if (_tooltipSearchClean == null)
            {
                _tooltipSearchClean = new ToolTip();
                _tooltipSearchClean.SetToolTip(SearchClean, toolTipClearText);
            }
            SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close_Hover;
        }

        /// <summary>
        /// Leaving the clear icon also starts the close timer, as leaving any other part of the
        /// form does.
        /// </summary>
        private void SearchClean_MouseLeave(object sender, EventArgs e)
        {
            SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            this.TransferFusion_MouseLeave(sender, e);
        }

        private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);
        /// <summary>
        /// Timer callback, re-posted to the UI thread. The form closes only if the cursor lies
        /// outside its display rectangle in screen coordinates, and its own MouseLeave handler is
        /// removed before Close.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), new object[] { sender, e });
                return;
            }

            lock (_lockBeforeClose)
            {
                //we double check if the mouse is not over the control. The timer is to provide
                //a small delay to close the form so that we won't close it when there is a temporary overlay
                //from this dialog.
                if (this != null && !IsDisposed && !this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                {
                    this.MouseLeave -= this.TransferFusion_MouseLeave;
                    this.Close();
                }
                //probably not needed since we set auto-reset to false, but just in case we do this.
                _mouseLeaveTimerToClose.Stop();
            }
        }

        /// <summary>
        /// Every MouseLeave of the form or a child starts the single-shot timer; the close decision
        /// is made in MouseLeaveTimerToClose_Elapsed.
        /// </summary>
        private void TransferFusion_MouseLeave(object sender, EventArgs e)
        {
            //small delay to provide a cushion to avoid the dialog closing temporarily.
            _mouseLeaveTimerToClose.Start();
        }

        #endregion

        private void makeCallButton_Click(object sender, EventArgs e)
        {
            // Dials the typed text directly rather than the target box.
            MakeDial(SearchText.Text);
        }

        private void makeTransferButton_Click(object sender, EventArgs e)
        {
            // An empty box transfers to the last selected contact, as MakeTransfer defines.
            MakeTransfer(SearchText.Text);
        }

        /// <summary>
        /// Shared by both buttons: both tooltips are created on the first hover over either, and
        /// hover images are swapped only when dial buttons are shown.
        /// </summary>
        private void makeButton_MouseEnter(object sender, EventArgs e)
        {
            if (_tooltipMakeCall == null)
            {
                _tooltipMakeCall = new ToolTip();
                _tooltipMakeCall.SetToolTip(makeCallButton, toolTipMakeCallText);
            }

            if (_tooltipTransfer == null)
            {
                _tooltipTransfer = new ToolTip();
                _tooltipTransfer.SetToolTip(makeTransferButton, TransferFusionTitle);
            }

            if (_isShowDialButton)
            {
                if (sender.Equals(makeCallButton))
                    makeCallButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCallHover;
                if (sender.Equals(makeTransferButton))
                    makeTransferButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeTransferHover;
            }
        }

        private void makeButton_MouseLeave(object sender, EventArgs e)
        {
            if (_isShowDialButton)
            {
                if (sender.Equals(makeCallButton))
                    makeCallButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;
                if (sender.Equals(makeTransferButton))
                    makeTransferButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeTransfer;
            }
        }

        #region searchTop events

        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            // From two characters on, the directory search button appears at the right end of the
            // box, e.g. at x = 157 for a 157 px box.
            if (SearchText.Text.Length >= 2)
            {
                pictureBoxSearch.Enabled = true;
                pictureBoxSearch.Visible = true;
                pictureBoxSearch.Left = SearchText.Width;
            }
            else
            {
                pictureBoxSearch.Enabled = false;
                pictureBoxSearch.Visible = false;
            }

            SearchLabel.Hide();

            // Restarts the debounce so the local search runs 500 ms after the last change.
            UpdatePrivateSearchResultTimer();
            // Keeps the hidden target box in step with the typed text.
            newCallTextbox.Text = SearchText.Text;
        }

        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            string callDisplayText = (SearchText.Text).Trim();
            // Enter with a number or SIP address dials it when dial buttons are shown, or
            // transfers it otherwise, then closes. Other trimmed text of two or more characters
            // starts a directory search, unless the user profile disables Enter.
            if (e.KeyCode == Keys.Return)
            {
                if (!string.IsNullOrEmpty(callDisplayText))
                {
                    bool disableEnterKey = userProfiles.DisableEnterKey;
                    if (Utils.getInstance().IsPhoneNumber(callDisplayText) || Utils.getInstance().IsSIPURI(callDisplayText))
                    {
                        if (_isShowDialButton)
                        {
                            this.OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, SearchText.Text));
                        }
                        else
                        {
                            MakeTransfer(SearchText.Text);
                        }
                        // The IsDisposed check skips a second Close once the first one has
                        // disposed the form.
                        if (this != null && !IsDisposed)
                        {
                            this.Close();
                        }
                    }
                    else if (!disableEnterKey && !string.IsNullOrEmpty(callDisplayText) && callDisplayText.Count() >= 2)
                    {
                        Trace.WriteLine("TransferFusion, SearchText_KeyDown - enter pressed for public contacts");
                        SearchPublicContacts_Click(sender, new EventArgs());
                    }
                }
            }

            // The first Escape before any other key only restarts the search; later ones clear the
            // box. Since the flag is set after every key, Escape right after typing "a" already
            // clears.
            if (e.KeyCode == Keys.Escape) //press ESC key
            {
                if (!pressESC)
                {
                    pressESC = true;
                    UpdatePrivateSearchResultTimer();
                    return;
                }
                else
                {
                    SearchText.Text = "";
                }

            }
            else if (e.KeyCode == Keys.OemBackslash)
            {
                // Backslash keys are swallowed and never reach the box.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Down and Up jump to the first or last control in TransferResult when that panel
                // is shown and not empty; otherwise focus stays in the box.
                if (TransferResult.Controls.Count > 0 && TransferResult.Visible == true)
                {
                    TransferResult.Controls[0].Focus();
                    TransferResult.Controls[0].Select();
                } 
                else if (SearchText != null)
                {
                    SearchText.Focus();
                    SearchText.Select();
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (TransferResult.Controls.Count > 0 && TransferResult.Visible == true)
                {
                    TransferResult.Controls[TransferResult.Controls.Count-1].Focus();
                    TransferResult.Controls[TransferResult.Controls.Count-1].Select();
                }
                else if (SearchText != null)
                {
                    SearchText.Focus();
                    SearchText.Select();
                }
            }
            pressESC = true;
            
        }

        #endregion

        #region sponsored serach button evnets

        /// <summary>
        /// Same directory search as Enter on a name.
        /// </summary>
        private void pictureBoxSearch_Click(object sender, EventArgs e)
        {
            SearchPublicContacts();
        }

        private void pictureBoxSearch_MouseHover(object sender, EventArgs e)
        {
            pictureBoxSearch.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.searchHover;
            if (_tooltip == null)
            {
                _tooltip = new ToolTip();
                _tooltip.ShowAlways = true;
                _tooltip.SetToolTip(pictureBoxSearch, l_stoolTipSearchInDirectoryText);
            }
        }
        private void pictureBoxSearch_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxSearch.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.search;
        }
        #endregion


        private void TransferFusion_MouseWheel(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Unhooks the connection and queues every row for release. It then detaches the rows from
        /// SearchResult on the UI thread and only afterwards disposes them, with their click
        /// handlers removed.
        /// </summary>
        private void TransferFusion_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A closed popup no longer follows the call.
            m_call.StateChanged -= new EventHandler(m_call_StateChanged);

            ClearDictDisplayUserContactEx();

            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    this.SearchResult.Controls.Clear();
                });

            }
            else
            {
                SearchResult.Controls.Clear();
            }

            lock (_listUserContactExToBeReleased)
            {
                Trace.WriteLine("TransferFusion, PopulateSearchResult - Memory Release " + _listUserContactExToBeReleased.Count + " contacts");
                foreach (UserContact userContact in _listUserContactExToBeReleased)
                {
                    userContact.ClickEvent -= new SearchEventHandler(OnAddClickEvent);
                    userContact.Dispose();
                }
                _listUserContactExToBeReleased.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Focus operation
        /// </summary>
        internal void SetFocusOntbSearchText_fromTransferResult()
        {
            // Moves focus back to the search box when the last control in TransferResult has
            // focus, or whenever TransferResult is empty or hidden; with focus on any other action
            // control nothing changes.
            if (TransferResult.Controls.Count > 0 && TransferResult.Visible == true)
            {
                if (TransferResult.Controls[TransferResult.Controls.Count - 1].Focused)
                {
                    if (SearchText != null)
                    {
                        SearchText.Focus();
                        SearchText.Select();
                    }
                }
            }
            else if (SearchText != null)
            {
                SearchText.Focus();
                SearchText.Select();
            }
           
        }

        internal void SetFocusOntbSearchText_fromUserContact()
        {
            // Sends focus to the last control in TransferResult when that panel is shown and not
            // empty, otherwise to the search box.
            if (TransferResult.Controls.Count > 0 && TransferResult.Visible == true)
            {
                TransferResult.Controls[TransferResult.Controls.Count - 1].Focus();
            }
            else if (SearchText != null)
            {
                SearchText.Focus();
                SearchText.Select();
            }
        }

        internal void SendKey(string keyPressed)
        {
            // Forwards the key string to SendKeys.Send, which types it into the active window.
            SendKeys.Send(keyPressed);
        }

        internal void CloseForm()
        {
            this.Close();
        }

        /// <summary>
        /// Initializes focus to the first control that can take the focus.
        /// </summary>
        public void InitializeFocus()
        {
            // check if control can be selected
            Control control = GetControlWithLowestTabIndex(this.Controls);
            // Focus goes to the first tab-stop control found by tab order, with child containers
            // searched before their parent.
            if (control != null)
            {
                Trace.WriteLine("ContactSearchControl, InitializeFocus");
                control.Focus();
                control.Select();
            }
        }

        private Control GetControlWithLowestTabIndex(Control.ControlCollection controlCollection)
        {
            // Sorts the children by TabIndex, then for each one tries its children recursively
            // before the control itself. On this form SearchResult has the lowest TabIndex (15),
            // so its rows are examined before SearchTop (16) and the search box inside it.
            // Visibility and Enabled are not checked.
            ArrayList sortedControls = new ArrayList(controlCollection);
            sortedControls.Sort(_tabIndexComparer);
            Control result = null;
            foreach (Control c in sortedControls)
            {
                if (c.Controls.Count > 0)
                {
                    result = GetControlWithLowestTabIndex(c.Controls);
                }
                //end recursive
                if (result != null)
                {
                    return result;
                }
                // A container that is not a tab stop can still yield a focusable child, since its
                // children were tried first.
                if (!((bool)c.TabStop))
                {
                    continue;
                }
                return c;
            }
            // Null when neither the collection nor any descendant holds a tab stop.
            return result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container before the base Form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the panels and controls with their starting sizes and nests the search box,
        /// placeholder, hidden target box, clear icon, title and search button in SearchTop. It
        /// also wires the handlers, sending every container's MouseLeave to the close timer.
        /// SearchResult's MaximumSize of 260 by 300 px bounds every result height computed later.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferFusion));
            this.SearchResult = new Siemens.OptiClient.Forms.Panel();
            this.SearchTop = new System.Windows.Forms.Panel();
            this.pictureBoxSearch = new Siemens.Windows.Forms.NewButton();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.newCallTextbox = new Siemens.OptiClient.Forms.Textbox();
            this.SearchText = new System.Windows.Forms.TextBox();
            this.SearchClean = new System.Windows.Forms.PictureBox();
            this.Title = new System.Windows.Forms.Label();
            this.makeCallButton = new System.Windows.Forms.PictureBox();
            this.makeTransferButton = new System.Windows.Forms.PictureBox();
            this.TransferResult = new System.Windows.Forms.Panel();
            this.SearchTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeCallButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeTransferButton)).BeginInit();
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
            // SearchTop
            // 
            this.SearchTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTop.AutoScroll = true;
            this.SearchTop.BackColor = System.Drawing.Color.White;
            this.SearchTop.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.SearchBackGround;
            this.SearchTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SearchTop.Controls.Add(this.pictureBoxSearch);
            this.SearchTop.Controls.Add(this.SearchLabel);
            this.SearchTop.Controls.Add(this.newCallTextbox);
            this.SearchTop.Controls.Add(this.SearchText);
            this.SearchTop.Controls.Add(this.SearchClean);
            this.SearchTop.Controls.Add(this.Title);
            this.SearchTop.Location = new System.Drawing.Point(1, 50);
            this.SearchTop.Margin = new System.Windows.Forms.Padding(0);
            this.SearchTop.Name = "SearchTop";
            this.SearchTop.Size = new System.Drawing.Size(200, 70);
            this.SearchTop.TabIndex = 16;
            this.SearchTop.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // pictureBoxSearch
            // 
            this.pictureBoxSearch.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxSearch.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSearch.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.search;
            this.pictureBoxSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxSearch.DisableAccessibility = false;
            this.pictureBoxSearch.FlatAppearance.BorderSize = 0;
            this.pictureBoxSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pictureBoxSearch.Location = new System.Drawing.Point(157, 46);
            this.pictureBoxSearch.Name = "pictureBoxSearch";
            this.pictureBoxSearch.OriginalImage = null;
            this.pictureBoxSearch.Size = new System.Drawing.Size(17, 17);
            this.pictureBoxSearch.TabIndex = 7;
            this.pictureBoxSearch.TabStop = false;
            this.pictureBoxSearch.UseVisualStyleBackColor = false;
            this.pictureBoxSearch.Visible = false;
            this.pictureBoxSearch.Click += new System.EventHandler(this.pictureBoxSearch_Click);
            this.pictureBoxSearch.MouseLeave += new System.EventHandler(this.pictureBoxSearch_MouseLeave);
            this.pictureBoxSearch.MouseHover += new System.EventHandler(this.pictureBoxSearch_MouseHover);
            // 
            // SearchLabel
            // 
            this.SearchLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.BackColor = System.Drawing.Color.Transparent;
            this.SearchLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SearchLabel.Location = new System.Drawing.Point(1, 0);
            this.SearchLabel.Margin = new System.Windows.Forms.Padding(0);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new System.Drawing.Size(41, 13);
            this.SearchLabel.TabIndex = 6;
            this.SearchLabel.Text = "Search";
            this.SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SearchLabel.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // newCallTextbox
            // 
            this.newCallTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newCallTextbox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.newCallTextbox.Location = new System.Drawing.Point(104, 8);
            this.newCallTextbox.MaximumSize = new System.Drawing.Size(300, 21);
            this.newCallTextbox.MaxLength = 40;
            this.newCallTextbox.Name = "newCallTextbox";
            this.newCallTextbox.ReadOnly = true;
            this.newCallTextbox.Size = new System.Drawing.Size(86, 21);
            this.newCallTextbox.TabIndex = 3;
            this.newCallTextbox.Visible = false;
            this.newCallTextbox.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // SearchText
            // 
            this.SearchText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SearchText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.SearchText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SearchText.Location = new System.Drawing.Point(13, 45);
            this.SearchText.Margin = new System.Windows.Forms.Padding(0);
            this.SearchText.MaximumSize = new System.Drawing.Size(217, 18);
            this.SearchText.MinimumSize = new System.Drawing.Size(117, 18);
            this.SearchText.Multiline = true;
            this.SearchText.Name = "SearchText";
            this.SearchText.Size = new System.Drawing.Size(157, 18);
            this.SearchText.TabIndex = 0;
            this.SearchText.WordWrap = false;
            this.SearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            this.SearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchText_KeyDown);
            this.SearchText.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // SearchClean
            // 
            this.SearchClean.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SearchClean.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            this.SearchClean.Location = new System.Drawing.Point(173, 46);
            this.SearchClean.Name = "SearchClean";
            this.SearchClean.Size = new System.Drawing.Size(14, 14);
            this.SearchClean.TabIndex = 4;
            this.SearchClean.TabStop = false;
            this.SearchClean.Click += new System.EventHandler(this.SearchClean_Click);
            this.SearchClean.MouseEnter += new System.EventHandler(this.SearchClean_MouseEnter);
            this.SearchClean.MouseLeave += new System.EventHandler(this.SearchClean_MouseLeave);
            this.SearchClean.MouseHover += new System.EventHandler(this.SearchClean_MouseEnter);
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
            this.Title.Size = new System.Drawing.Size(144, 13);
            this.Title.TabIndex = 3;
            this.Title.Text = "Transfer to another person";
            this.Title.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // makeCallButton
            // 
            this.makeCallButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.makeCallButton.BackColor = System.Drawing.Color.Transparent;
            this.makeCallButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.makeCallButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;
            this.makeCallButton.Location = new System.Drawing.Point(201, 90);
            this.makeCallButton.Margin = new System.Windows.Forms.Padding(0);
            this.makeCallButton.Name = "makeCallButton";
            this.makeCallButton.Size = new System.Drawing.Size(30, 30);
            this.makeCallButton.TabIndex = 18;
            this.makeCallButton.TabStop = false;
            this.makeCallButton.Click += new System.EventHandler(this.makeCallButton_Click);
            this.makeCallButton.MouseEnter += new System.EventHandler(this.makeButton_MouseEnter);
            this.makeCallButton.MouseLeave += new System.EventHandler(this.makeButton_MouseLeave);
            this.makeCallButton.MouseHover += new System.EventHandler(this.makeButton_MouseEnter);
            // 
            // makeTransferButton
            // 
            this.makeTransferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.makeTransferButton.BackColor = System.Drawing.Color.Transparent;
            this.makeTransferButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.makeTransferButton.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeTransfer;
            this.makeTransferButton.Location = new System.Drawing.Point(231, 90);
            this.makeTransferButton.Margin = new System.Windows.Forms.Padding(0);
            this.makeTransferButton.Name = "makeTransferButton";
            this.makeTransferButton.Size = new System.Drawing.Size(30, 30);
            this.makeTransferButton.TabIndex = 19;
            this.makeTransferButton.TabStop = false;
            this.makeTransferButton.Click += new System.EventHandler(this.makeTransferButton_Click);
            this.makeTransferButton.MouseEnter += new System.EventHandler(this.makeButton_MouseEnter);
            this.makeTransferButton.MouseLeave += new System.EventHandler(this.makeButton_MouseLeave);
            this.makeTransferButton.MouseHover += new System.EventHandler(this.makeButton_MouseEnter);
            // 
            // TransferResult
            // 
            this.TransferResult.BackColor = System.Drawing.Color.Silver;
            this.TransferResult.Location = new System.Drawing.Point(1, 1);
            this.TransferResult.Margin = new System.Windows.Forms.Padding(0);
            this.TransferResult.Name = "TransferResult";
            this.TransferResult.Size = new System.Drawing.Size(260, 49);
            this.TransferResult.TabIndex = 20;
            this.TransferResult.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            // 
            // TransferFusion
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.ClientSize = new System.Drawing.Size(262, 213);
            this.Controls.Add(this.TransferResult);
            this.Controls.Add(this.SearchTop);
            this.Controls.Add(this.SearchResult);
            this.Controls.Add(this.makeTransferButton);
            this.Controls.Add(this.makeCallButton);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TransferFusion";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TransferFusion";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TransferFusion_FormClosing);
            this.Load += new System.EventHandler(this.TransferFusion_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferFusion_Paint);
            this.MouseLeave += new System.EventHandler(this.TransferFusion_MouseLeave);
            this.SearchTop.ResumeLayout(false);
            this.SearchTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeCallButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeTransferButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
