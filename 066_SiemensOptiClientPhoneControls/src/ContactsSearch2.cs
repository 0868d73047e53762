/*
 * Implements a borderless drop-down that searches contacts and dials. Typing filters cached rows
 * for the user's own contacts. Enter or the call button either raises a dial request or runs a
 * directory query, and picking a row raises AddClickEvent. getInstance hands out one shared form,
 * and closing it only hides it unless Windows or the application is shutting down. Private rows
 * are built once per contact in a dictionary keyed by ExternalId, kept current by contact-manager
 * and presence events under _lockObj, and reused across searches. Directory rows are rebuilt on
 * each query and refreshed by a background thread. SetInitialLocation stores a target position
 * that the Paint handler later applies.
 */
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.DirectoryService;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using System.Runtime.InteropServices;
using String = System.String;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactsSearch2 : Siemens.Windows.Forms.ExtendedForm
    {        
        // For LeftMouseClick()
        public const int MOUSEEVENTF_LEFTDOWN = 0x02;
        /// <summary>
        /// LeftMouseClick passes these flags to mouse_event, down first and then up, so together
        /// they make one left click.
        /// </summary>
        public const int MOUSEEVENTF_LEFTUP = 0x04;
        private static readonly string lng_topic = "ContactSearch2";
        /// <summary>
        /// Both texts are looked up through Lng once, when the type is first initialized, and not
        /// again if the language changes later.
        /// </summary>
        private static readonly string SearchOrDialText = Lng.GetString(lng_topic, "SearchOrDial.Text", "Search or Dial");
        private static readonly string SelectContactText = Lng.GetString(lng_topic, "SelectContact.Text", "Select Contact");
        /// <summary>
        /// Backs getInstance. FormClosed sets it back to null, so the next getInstance call builds
        /// a new form.
        /// </summary>
        private static ContactsSearch2 _contactsSearch2 = null;
        /// <summary>
        /// Returns the shared form. It is created on the first call, and again after a real close
        /// has cleared the field.
        /// </summary>
        public static ContactsSearch2 getInstance()
        {
            if (_contactsSearch2 == null)
                _contactsSearch2 = new ContactsSearch2();

            return _contactsSearch2;
        }

        public event SearchEventHandler AddClickEvent;
        /// <summary>
        /// Forwards the row's click to subscribers and then closes the form. Because of the
        /// FormClosing handler, closing normally only hides the shared instance.
        /// </summary>
        protected virtual void OnAddClickEvent(SearchEventArgs e)
        {
            if (AddClickEvent != null) AddClickEvent(e);
            this.Close();
        }

        /// <summary>
        /// Raised on Enter or the call button with a dial action. It shares the AddClickEvent
        /// subscribers and the same close-after-notify order.
        /// </summary>
        protected virtual void OnKeyEnterEvent(SearchEventArgs e)
        {
            if (AddClickEvent != null) AddClickEvent(e);
            this.Close();
        }

        /// <summary>
        /// Maps a contact's ExternalId to its reusable result row. _lockObj guards it because
        /// contact and presence events can update it while a search reads it.
        /// </summary>
        private Dictionary<string, UserContact> _dictPrivateContacts = new Dictionary<string, UserContact>();
        private readonly object _lockObj = new object();
        private DirectorySearch _directorySearch = null;
        private DirectoryService.DirectoryService _contactDirectoryService = null;
        private Siemens.OptiClient.Base.Contacts.Contact[] _privateContactArray = null;
        /// <summary>
        /// Fetches the directory plugin from PluginManager on first use and caches it. If the
        /// lookup gives no service, the next access asks again.
        /// </summary>
        internal DirectoryService.DirectoryService contactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                    _contactDirectoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
                return _contactDirectoryService;
            }
        }
        /// <summary>
        /// Height of one result row. It is read from a throwaway UserContact and used as the
        /// vertical step for stacking rows.
        /// </summary>
        private int _HMaxUserContacts;
        private int Border = 1;
        /// <summary>
        /// Set by SearchPrivateContacts to make the image-refresh thread stop early. The thread
        /// clears it again when it finishes.
        /// </summary>
        private bool _isStopThread = false;
        /// <summary>
        /// Upper limit in pixels on the result panel's height. Beyond it the auto-scrolling panel
        /// scrolls instead of the form growing.
        /// </summary>
        private int _HMaxSearchResult = 200;
        private Thread _threadUpdatePublicContacts;
        /// <summary>
        /// Passed to both directory queries as their result limit.
        /// </summary>
        private int _MaxResult = 101;
        /// <summary>
        /// Starts true and is set false by SetInitialLocation until Paint confirms the form is at
        /// _location. While it is false, WndProc skips its outside-cursor close.
        /// </summary>
        private bool _isShowedonScreen = true;
        private System.Drawing.Point _location = new Point();

        /// <summary>
        /// Lazily loads the contact manager's items. Once they are non-null, it subscribes to
        /// Added/Removed and builds a row for each contact. If Items is null, nothing is cached and
        /// the next access tries again, so the handlers are attached only once.
        /// </summary>
        internal Siemens.OptiClient.Base.Contacts.Contact[] privateContactArray
        {
            get
            {
                if (_privateContactArray == null)
                {
                    _privateContactArray = ContactManager.Contacts.Items;
                    if (_privateContactArray != null)
                    {
                        ContactManager.Contacts.Added += Contacts_Added;
                        ContactManager.Contacts.Removed += Contacts_Removed;
                        foreach (Siemens.OptiClient.Base.Contacts.Contact item in _privateContactArray)
                        {
                            addDictPrivateContact(item);
                        }
                    }
                }
                return _privateContactArray;
            }
        }

        /// <summary>
        /// ContactsSearch2 Constructor
        /// </summary>
        public ContactsSearch2(Participant participant = null)
        {
            // _HMaxUserContacts and the wiring below rely on the controls that InitializeComponent
            // creates.
            InitializeComponent();
            _HMaxUserContacts = new UserContact().Height;

            this.MouseWheel += ContactsSearch2_MouseWheel;

            // Overrides the designer's multiline setting, so Enter reaches SearchText_KeyDown as a
            // single-line key press.
            SearchText.Multiline = false;
            SearchLabel.Text = SearchOrDialText;
            // Swaps the text box's built-in edit menu for an empty one.
            SearchText.ContextMenu = new ContextMenu();

            _directorySearch = new DirectorySearch();
            // Gives an initial width. SearchResultResizeUserButton sets every row's width again
            // after each search.
            _directorySearch.Width = this.Width - 25;
            // A click on the directory row starts a directory query for the current text.
            _directorySearch.ClickEvent += SearchPublicContacts_Click;

            if (participant == null)
                SearchText.Text = "";
            else
                SearchText.Text = participant.DisplayName;

            // Created here but not started. SearchPublicContacts replaces it with a new thread and
            // starts that one, so the IsAlive check in SearchPrivateContacts sees false for this
            // instance.
            _threadUpdatePublicContacts = new System.Threading.Thread(threadUpdatePublicContactStart);
            _threadUpdatePublicContacts.Name = "UpdateContactSearch2Image";

            // Resets the text and fills the list with the unfiltered private contacts plus the
            // directory row.
            SearchCleanResult();
        }

        /// <summary>
        /// Detaches every row, then disposes only the UserContact rows that are neither the
        /// directory row nor a cached private row. Directory results built by addSearchResult are
        /// discarded, while private rows survive to be shown again. A private row already taken out
        /// of the dictionary by Contacts_Removed is disposed here if it was on display.
        /// </summary>
        private void clearSearchResult()
        {
            // The list is copied before Clear so the rows can still be checked and disposed
            // afterwards.
            List<Control> removed = SearchResult.Controls.Cast<Control>().ToList();
            SearchResult.Controls.Clear();
            lock (_lockObj)
            {
                foreach (Control control in removed)
                {
                    UserContact row = control as UserContact;
                    if (row != null && control != (Control)_directorySearch && !_dictPrivateContacts.ContainsValue(row))
                        row.Dispose();
                }
            }
        }

        public string getSearchText()
        {
            if (!string.IsNullOrEmpty(SearchText.Text))
            {
                return SearchText.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Registers presence listeners and builds one reusable button per contact, keyed by
        /// ExternalId. Buttons are created on the UI thread, and _lockObj is not held while that
        /// Invoke runs. A duplicate ExternalId keeps the first entry and only logs. A null key only
        /// logs. Any other exception is logged and rethrown.
        /// </summary>
        private void addDictPrivateContact(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            // The lock covers only the presence subscriptions. It is taken again separately for
            // the dictionary insert, so the UI thread can take it inside Invoke without
            // deadlocking.
            try
            {
                lock (_lockObj)
                {
                    foreach (Siemens.OptiClient.Base.CommAddr commAddr in contact.CommAddrs)
                    {
                        // Only presence-format addresses get the change handler. Contacts_Removed
                        // detaches it with the same format test.
                        if (commAddr.Format.ToLower() == "presence")
                        {
                            commAddr.UserValueChanged += new EventHandler<CommAddrEventArgs>(commaddr_UserValueChanged);
                        }
                    }
                }
                    // Row controls must be created on the UI thread, so a call from another thread
                    // is marshalled with a blocking Invoke.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            Participant newParticipant = new Participant(contact);
                            UserContact newContactButton = new UserContact(newParticipant);
                            newContactButton.ClickEvent += OnAddClickEvent;
                            newContactButton.TabStop = false;
                            // Dictionary.Add throws on a duplicate or null ExternalId. The catches
                            // below turn those cases into log lines, and the row just built is
                            // left unregistered.
                            lock (_lockObj) { _dictPrivateContacts.Add(newParticipant.Contact.ExternalId, newContactButton); }
                            Trace.WriteLine("addDictPrivateContact - Add contact: " + newParticipant.DisplayName + ":" + newParticipant.Business + ":" + newParticipant.Mobile + ":" + newParticipant.Home + ":" + newParticipant.Chat + ":" + newParticipant.PresenceState.ToString() + ":" + newParticipant.Contact.ExternalId);
                        }));
                    }
                    else
                    {
                        Participant newParticipant = new Participant(contact);
                        UserContact newContactButton = new UserContact(newParticipant);
                        newContactButton.ClickEvent += OnAddClickEvent;
                        newContactButton.TabStop = false;
                        lock (_lockObj) { _dictPrivateContacts.Add(newParticipant.Contact.ExternalId, newContactButton); }
                        Trace.WriteLine("addDictPrivateContact - Add contact: " + newParticipant.DisplayName + ":" + newParticipant.Business + ":" + newParticipant.Mobile + ":" + newParticipant.Home + ":" + newParticipant.Chat + ":" + newParticipant.PresenceState.ToString() + ":" + newParticipant.Contact.ExternalId);
                    }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("addDictPrivateContact - null key");
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("An element with this key " + contact.DisplayName + ":" + contact.ExternalId + " already exists");
            }
            catch (Exception e)
            {
                Trace.WriteLine("addDictPrivateContact Exception: " + e.Message);
                Trace.WriteLine("addDictPrivateContact StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Builds a throwaway row for one directory result and appends it below the rows already in
        /// the panel. clearSearchResult disposes these rows on the next search.
        /// </summary>
        private void addSearchResult(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            Trace.WriteLine("receive addSearchResult");
            Participant newParticipant = new Participant(contact);
            UserContact newContactButton = new UserContact(newParticipant);
            // Rows are stacked by count. With a row height of 40, the third row added (two already
            // present) lands at y = 80.
            newContactButton.Location = new System.Drawing.Point(1, _HMaxUserContacts * SearchResult.Controls.Count);
            newContactButton.ClickEvent += OnAddClickEvent;
            newContactButton.TabStop = false;
            SearchResult.Controls.Add(newContactButton);
        }

        /// <summary>
        /// Only the contact image will be updated.
        /// </summary>
        private void threadUpdatePublicContactStart()
        {
            // Runs on the background thread started by SearchPublicContacts and enumerates the
            // panel's live control collection. That is why a search that replaces the rows during
            // enumeration ends in the InvalidOperationException catch.
            try
            {
                Trace.WriteLine("threadUpdatePublicContact starts");

                foreach (Control control in SearchResult.Controls)
                {
                    // Checked before each row, so a new search stops the refresh between two rows.
                    if (_isStopThread)
                        break;

                    if (control is UserContact)
                        safeChangeContactImage((UserContact)control);
                }

                Trace.WriteLine("threadUpdatePublicContact ends");

                // Resets the flag so the next thread does not stop at once.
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
        /// Reads the row's Participant and assigns it back on the UI thread. The refresh comes from
        /// the ContactInfo setter running again, not from new data.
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
                userbuton.ContactInfo = ContactInfo;
        }

        delegate void SearchPrivateContactsDelegate();
        /// <summary>
        /// Pops out private contacts filtered by SearchText.Text and fills the search results.
        /// </summary>
        private void SearchPrivateContacts()
        {
            // Callers include the TextChanged handler and contact-manager events. Off the UI
            // thread, it calls itself again through a blocking Invoke, and the UI-thread pass does
            // all the work.
            if (this.InvokeRequired)
            {
                this.Invoke(new SearchPrivateContactsDelegate(SearchPrivateContacts));
            }
            else
            {
                Trace.WriteLine("receive SearchPrivateContacts: '" + SearchText.Text + "'");

                // Asks a running image-refresh thread to stop before its rows are torn down by
                // clearSearchResult.
                if (this._threadUpdatePublicContacts != null)
                {
                    if (this._threadUpdatePublicContacts.IsAlive)
                        this._isStopThread = true;
                }

                string searchText = null;
                // Non-blank text shows the clear and call buttons. Blank or whitespace-only text
                // restores the placeholder look, empties the box and searches with "" so every
                // cached contact is listed.
                if (!String.IsNullOrEmpty(SearchText.Text.Trim()))
                {
                    searchText = SearchText.Text.Trim().ToLower();
                    SearchClean.Show();
                    SearchClean.Cursor = Cursors.Hand;
                    makeCallButton.Visible = true;
                    makeCallButton.Cursor = Cursors.Hand;
                    pictureSearch.BackgroundImage = Properties.Resources.SearchPicture2;
                }
                else
                {
                    searchText = "";
                    SearchLabel.Show();
                    SearchLabel.Cursor = Cursors.IBeam;
                    SearchClean.Visible = false;
                    makeCallButton.Hide();
                    makeCallButton.Cursor = Cursors.Default;
                    pictureSearch.BackgroundImage = Properties.Resources.SearchPicture;
                    SearchText.Text = "";
                    SearchText.Focus();
                }

                this.Cursor = Cursors.WaitCursor;
                clearSearchResult();

                // Reading this property may build the cache the first time. This happens on the UI
                // thread, so addDictPrivateContact takes its direct, non-Invoke path.
                if (this.privateContactArray != null)
                {
                    lock (_lockObj)
                    {
                        IOrderedEnumerable<UserContact> items = null;
                        // The sort key follows the contact manager's setting. Rows therefore
                        // appear in first-name or last-name order even though they are matched on
                        // display name and business.
                        if (ContactManager.SortOrderSetting == ContactManager.SortOrder.ByFirstName)
                            items = _dictPrivateContacts.Values.OrderBy(entry => entry.ContactInfo.FirstName);
                        else
                            items = _dictPrivateContacts.Values.OrderBy(entry => entry.ContactInfo.LastName);

                        foreach (UserContact entry in items)
                        {
                            string toSearch = (entry.ContactInfo.DisplayName + " " + entry.ContactInfo.Business);
                            try
                            {
                                // "\b" plus the escaped text matches only at a word start. For
                                // example, "ann" matches "Jo Ann Lee" but not "Joanne". With an
                                // empty search it matches any entry that has a word character.
                                Regex rgx = new Regex(@"\b" + Regex.Escape(searchText), RegexOptions.IgnoreCase);
                                Match m = rgx.Match(toSearch.ToLower());
                                if (m.Success)
                                {
                                    // The same stacking rule as addSearchResult: y is the row
                                    // height times the rows already added.
                                    entry.Location = new System.Drawing.Point(1, _HMaxUserContacts * SearchResult.Controls.Count);
                                    SearchResult.Controls.Add(entry);
                                    Trace.WriteLine("SearchPrivateContacts - Add contact: " + toSearch);
                                }
                            }
                            catch
                            {
                                Trace.WriteLine("SearchPrivateContacts - Regex error with search text: " + toSearch);
                                // Any failure stops the loop, and the rows matched so far stay in
                                // the panel.
                                break;
                            }
                        }
                    }

                }

                // The directory row is always appended last, so the user can pass the same trimmed
                // text on to a directory query.
                _directorySearch.Location = new System.Drawing.Point(1, _HMaxUserContacts * SearchResult.Controls.Count);
                _directorySearch.SearchDirectoryFor = SearchText.Text.Trim();
                _directorySearch.TabStop = false;
                SearchResult.Controls.Add(_directorySearch);

                // Example with a row height of 40: three matches plus the directory row give 4 ×
                // 40 − 12 = 148, so the form becomes 193 high. Ten matches give 428, which is
                // capped to 200, making the form 245 with a scrollbar.
                int newSearchResultHeight = _HMaxUserContacts * SearchResult.Controls.Count - 12;
                if (newSearchResultHeight > _HMaxSearchResult)
                    newSearchResultHeight = _HMaxSearchResult;

                this.Height = 45 + newSearchResultHeight;   // 45: textbox height
                // Widths are fixed after the height change because the panel's scrollbar
                // visibility decides how wide each row can be.
                SearchResultResizeUserButton();
                SearchResult.Show();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Check if the directory service is connected, and then pop out directory search results.
        /// </summary>
        private void SearchPublicContacts()
        {
            Trace.WriteLine("receive SearchPublicContacts: '" + SearchText.Text + "'");

            // When the service reports it is not connected, nothing changes except the cursor
            // being reset below.
            if (contactDirectoryService.IsConnected)   
            {
                System.Collections.Generic.IList<Base.Contacts.Contact> contactInfoList;
                string searchText = null;
                // This test uses the untrimmed text, so whitespace-only input takes this branch
                // and queries with an empty string.
                if (!String.IsNullOrEmpty(SearchText.Text))
                {
                    searchText = SearchText.Text.Trim().ToLower();
                    SearchClean.Visible = true;
                    SearchClean.Cursor = Cursors.Hand;
                    makeCallButton.Show();
                    makeCallButton.Cursor = Cursors.Hand;
                    pictureSearch.BackgroundImage = Properties.Resources.SearchPicture2;
                }
                else
                {
                    searchText = "";
                    SearchLabel.Show();
                    SearchLabel.Cursor = Cursors.IBeam;
                    SearchClean.Hide();
                    makeCallButton.Visible = false;
                    makeCallButton.Cursor = Cursors.Default;
                    pictureSearch.BackgroundImage = Properties.Resources.SearchPicture;
                    SearchText.Text = "";
                    SearchText.Focus();
                }
                this.Cursor = Cursors.WaitCursor;

                // Input that Utils accepts as a phone number or SIP URI is looked up by number.
                // Everything else is looked up by name.
                if (Utils.getInstance().IsPhoneNumber(searchText) || Utils.getInstance().IsSIPURI(searchText))
                {
                    Trace.WriteLine("Do SearchByNumber");
                    contactInfoList = contactDirectoryService.SearchByNumber(searchText, _MaxResult);
                }
                else
                {
                    Trace.WriteLine("Do SearchByName");
                    contactInfoList = contactDirectoryService.SearchByName(searchText, _MaxResult);
                }

                // Clearing after the query keeps the old rows visible while the query runs.
                // Private rows are detached here, not disposed.
                clearSearchResult();
                if (contactInfoList != null)
                {
                    SearchResult.Hide();

                    Base.Contacts.Contact[] contacts = null;
                    if (ContactManager.SortOrderSetting == ContactManager.SortOrder.ByFirstName)
                        contacts = contactInfoList.OrderBy(x => x.FirstName).ToArray();
                    else
                        contacts = contactInfoList.OrderBy(x => x.LastName).ToArray();

                    foreach (Siemens.OptiClient.Base.Contacts.Contact c in contacts)
                    {
                        addSearchResult(c);
                    }
                }

                int newSearchResultHeight;
                // The directory row is added only when the query returned nothing, giving the user
                // a row to retry from.
                if (SearchResult.Controls.Count == 0)
                {
                    _directorySearch.Location = new System.Drawing.Point(1, _HMaxUserContacts * SearchResult.Controls.Count);
                    _directorySearch.SearchDirectoryFor = SearchText.Text.Trim();
                    _directorySearch.TabStop = false;
                    SearchResult.Controls.Add(_directorySearch);

                    newSearchResultHeight = _HMaxUserContacts * SearchResult.Controls.Count - 12;
                }
                else
                {
                    // Results without the directory row use +1 instead of −12. With a row height
                    // of 40, three results give 121, so the form is 166 high.
                    newSearchResultHeight = _HMaxUserContacts * SearchResult.Controls.Count + 1;
                }

                if (newSearchResultHeight > _HMaxSearchResult)
                    newSearchResultHeight = _HMaxSearchResult;
                this.Height = 45 + newSearchResultHeight;  // 45: textbox height

                SearchResultResizeUserButton();
                SearchResult.Show();

                // A fresh thread is made on each query because a Thread object cannot be started
                // twice.
                _threadUpdatePublicContacts = new System.Threading.Thread(threadUpdatePublicContactStart);
                _threadUpdatePublicContacts.Name = "UpdateContactSearch2Image";
                _threadUpdatePublicContacts.Start();
            }
            this.Cursor = Cursors.Default;
        }

        private static String GetString(String sIn)
        {
            if (sIn == null)
                return "";
            return sIn;
        }

        /// <summary>
        /// Losing activation hides the form and resets it, so the next opening starts from an empty
        /// search.
        /// </summary>
        private void SearchForContact_Deactivate(object sender, EventArgs e)
        {
            this.Close();
            SearchCleanResult();
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The base handling runs first. The check below only decides whether to close
            // afterwards.
            base.WndProc(ref m);

            if (m.Msg == 0x0086)    //hit test NC events
            {
                if (this.Visible && this._isShowedonScreen)
                {
                    // Closes only when the cursor is outside the client area, so a click inside
                    // the form does not dismiss it.
                    if (!RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                    {
                        this.Close();
                        SearchCleanResult();
                    }
                }
            }
        }

        private void SearchClean_Click(object sender, EventArgs e)
        {
            SearchCleanResult();
        }

        /// <summary>
        /// Clean the search-text and its result
        /// </summary>
        public void SearchCleanResult()
        {
            Trace.WriteLine("receive SearchCleanResult");

            SearchText.Text = "";
            clearSearchResult();

            SearchLabel.Show();
            SearchLabel.Cursor = Cursors.IBeam;

            SearchPrivateContacts();
        }

        /// <summary>
        /// Clamps the requested point so the form fits on the given screen, parks the form at the
        /// screen's width and height as coordinates, then sets Location and records the target for
        /// Paint to apply again.
        /// </summary>
        public void SetInitialLocation(System.Drawing.Point location, System.Windows.Forms.Screen _screen)
        {
            Trace.WriteLine("SetInitialLocation", location.ToString());

            Screen screen = _screen;
            Trace.WriteLine("Monitor of Call Control: " + screen.DeviceName);

            // Example: bottom 1080, height 134, requested Y 1000. Since 1134 > 1080, Y becomes
            // 1080 − 134 − 50 = 896.
            if (location.Y + this.Height > screen.Bounds.Bottom)
            {
                location.Y = screen.Bounds.Bottom - this.Height - 50;
            }

            // Example: right edge 1920, width 420, requested X 1700. Since 2120 > 1920, X becomes
            // 1920 − 420 − 10 = 1490.
            if (location.X + this.Width > screen.Bounds.Right)
            {
                location.X = screen.Bounds.Right - this.Width - 10;
            }

            this.Left = screen.Bounds.Width;
            this.Top = screen.Bounds.Height;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;

            // This pauses WndProc's outside-cursor close until Paint has confirmed the form is at
            // _location.
            _isShowedonScreen = false;
            _location = location;
        }

        /// <summary>
        /// Lets other code trigger the same focus handling that a click on the placeholder label
        /// gets.
        /// </summary>
        public void SearchTextClick()
        {
            SearchText_Click(this.SearchText, new EventArgs());
        }

        /// <summary>
        /// To avoid a weird on-click event, when not visible
        /// </summary>
        private void SearchForContact_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // While the placement is unconfirmed, each paint that finds the form strictly inside
            // its screen's bounds applies _location again. The flag is set only once Location
            // actually equals the target.
            if (!_isShowedonScreen)
            {
                Rectangle rect = System.Windows.Forms.Screen.GetBounds(this);
                if (rect.Top < this.Location.Y && this.Location.Y < rect.Bottom
                    && rect.Left < this.Location.X && this.Location.X < rect.Right)
                {
                    System.Drawing.Point location = _location;
                    this.Location = location;

                    if (this.Location == location)
                    {
                        _isShowedonScreen = true;
                    }
                }
            }

            drawBorder();
        }

        #region Event Handler
        /// <summary>
        /// For the border (1px) around search result
        /// </summary>
        private void drawBorder()
        {
            // Draws on a Graphics from CreateGraphics, not the paint event's. The rectangle starts
            // at y = 44, just under the search bar, and spans the rest of the form. A 420 × 134
            // form gets a rectangle at (0, 44) that is 419 × 89.
            using (Pen pen = new Pen(Color.LightGray))
            {
                using (Graphics g = this.CreateGraphics())
                {
                    g.DrawRectangle(pen, new System.Drawing.Rectangle(0, 44, this.Width - 1, this.Height - 45));
                }
            }
        }

        private void SearchPublicContacts_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("SearchPublicContacts_Click");
            SearchPublicContacts();
        }

        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            // Each edit, including the ones the code makes itself, reruns the private-contact
            // filter.
            Trace.WriteLine("SearchText_TextChanged: '" + SearchText.Text + "'");

            SearchLabel.Hide();

            SearchPrivateContacts();
        }

        public static void LeftMouseClick(int xpos, int ypos)
        {
            mouse_event(MOUSEEVENTF_LEFTDOWN, xpos, ypos, 0, 0);
            mouse_event(MOUSEEVENTF_LEFTUP, xpos, ypos, 0, 0);
        }
        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with non-blank text dials when Utils accepts a phone number or SIP URI, and
            // otherwise runs a directory query. Any Enter is marked handled so the text box does
            // not process the key.
            if (e.KeyCode == Keys.Return)
            {
                string searchData = SearchText.Text.Trim();
                if (!String.IsNullOrEmpty(searchData))
                {
                    Trace.WriteLine("SearchText_KeyDown - press enter");
                    if (Utils.getInstance().IsPhoneNumber(searchData) || Utils.getInstance().IsSIPURI(searchData))
                    {
                        // The dial request carries the untrimmed text, although the number test
                        // above used the trimmed text.
                        OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, SearchText.Text));
                        SearchText.Text = String.Empty;
                        this.Close();
                    }
                    else
                    {
                        SearchPublicContacts();
                    }
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            // Escape only empties the text. The resulting TextChanged refills the list with all
            // private contacts.
            if (e.KeyCode == Keys.Escape)
            {
                SearchText.Text = "";
            }
        }

        private void SearchClean_MouseEnter(object sender, EventArgs e)
        {
            SearchClean.Image = Properties.Resources.Button_Close_Hover;
        }

        private void SearchClean_MouseLeave(object sender, EventArgs e)
        {
            SearchClean.Image = Properties.Resources.Button_Close;
        }

        private void ContactsSearch2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Turns an ordinary close of the shared instance into a hide. A real close happens on
            // Windows shutdown, when the application is shutting down, or when the static field is
            // already null.
            if ((e.CloseReason != CloseReason.WindowsShutDown) && (Siemens.OptiClient.Runtime.Application.ShutingDown == false) && (_contactsSearch2 != null))
            {
                this.Hide();
                e.Cancel = true;
            }
        }
        private void ContactsSearch2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only after a real close, so the next getInstance call builds a new form.
            _contactsSearch2 = null;
        }

        /// <summary>
        /// Replaces the matching row's Participant with one rebuilt from the changed contact. An
        /// ExternalId that has no row is only logged.
        /// </summary>
        private void commaddr_UserValueChanged(object sender, CommAddrEventArgs e)
        {
            UserContact newContactButton = null;
            try
            {
                lock (_lockObj)
                {
                    // TryGetValue throws ArgumentNullException for a null ExternalId, which the
                    // catch below logs.
                    if (_dictPrivateContacts.TryGetValue(e.CommAddr.Contact.ExternalId, out newContactButton))
                    {
                        Trace.WriteLine("commaddr_UserValueChanged Update ExtenalId:" + e.CommAddr.Contact.ExternalId);
                        newContactButton.ContactInfo = new Participant(e.CommAddr.Contact);
                    }
                    else
                    {
                        Trace.WriteLine("commaddr_UserValueChanged ExtenalId:" + e.CommAddr.Contact.ExternalId + " is not found");
                    }
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("commaddr_UserValueChanged Exception - null ExtenalId");
            }
        }

        /// <summary>
        /// Detaches the presence handlers, removes the contact's row from the cache and reruns the
        /// filter. That pass disposes the removed row if it was on display.
        /// </summary>
        private void Contacts_Removed(object sender, ContactEventArgs e)
        {
            Trace.WriteLine("Contacts_Removed - ExtenalId:" + e.Contact.ExternalId);
            try
            {
                lock (_lockObj)
                {
                    foreach (Siemens.OptiClient.Base.CommAddr commAddr in e.Contact.CommAddrs)
                    {
                        if (commAddr.Format.ToLower() == "presence")
                        {
                            // A new delegate for the same instance and method compares equal to
                            // the one added, so this unsubscribes the handler attached in
                            // addDictPrivateContact.
                            commAddr.UserValueChanged -= new EventHandler<CommAddrEventArgs>(commaddr_UserValueChanged);
                        }
                    }

                    if (_dictPrivateContacts.Remove(e.Contact.ExternalId))
                    {
                        Trace.WriteLine("Contacts_Removed Removed ExtenalId:" + e.Contact.ExternalId);
                    }
                    else
                    {
                        Trace.WriteLine("Contacts_Removed ExtenalId:" + e.Contact.ExternalId + " is not found");
                    }
                }
                SearchPrivateContacts();
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("Contacts_Removed Exception - null ExtenalId");
            }
        }

        /// <summary>
        /// Builds the new contact's row and reruns the filter so it appears at once if it matches.
        /// </summary>
        private void Contacts_Added(object sender, ContactEventArgs e)
        {
            Trace.WriteLine("Contacts_Added - ExtenalId:" + e.Contact.ExternalId);
            try
            {
                addDictPrivateContact(e.Contact);
                SearchPrivateContacts();
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("Contacts_Added Exception - null ExtenalId");
            }
        }

        private void ContactsSearch2_Load(object sender, EventArgs e)
        {
            SearchCleanResult();
        }

        /// <summary>
        /// Moves focus to the auto-scrolling result panel so later wheel input scrolls the list,
        /// not the text box.
        /// </summary>
        private void ContactsSearch2_MouseWheel(object sender, MouseEventArgs e)
        {
            SearchResult.Focus();
        }

        /// <summary>
        /// Same as Enter, except only a phone number dials here. SIP URIs and names fall through to
        /// a directory query.
        /// </summary>
        private void makeCallButton_Click(object sender, EventArgs e)
        {
            string searchData = SearchText.Text.Trim();
            if (!String.IsNullOrEmpty(searchData))
            {
                Trace.WriteLine("makeCallButton_Click - Make a call via button");
                if (Utils.getInstance().IsPhoneNumber(searchData))
                {
                    OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, SearchText.Text));
                    SearchText.Text = String.Empty;
                    this.Close();
                }
                else
                {
                    SearchPublicContacts();
                }
            }
        }

        private void makeCallButton_MouseHover(object sender, EventArgs e)
        {
            makeCallButton.BackImage = Siemens.OptiClient.PhoneControls.Properties.Resources.MakeCall_28x28_Hover;
        }

        private void makeCallButton_MouseLeave(object sender, EventArgs e)
        {
            makeCallButton.BackImage = Siemens.OptiClient.PhoneControls.Properties.Resources.MakeCall_28x28;
        }
        #endregion

        /// <summary>
        /// Due to autocomplete feature
        /// </summary>
        private void SearchText_Click(object sender, EventArgs e)
        {
            if (!this.SearchText.Focused)
            {
                Trace.WriteLine("SearchText_Click - Set Focus on SearchText field");
                LeftMouseClick(this.Location.X + this.SearchText.Location.X, this.Location.Y + this.SearchText.Location.Y);
                SearchText.Text = "";
                SearchText.Focus();
            }
        }

        /// <summary>
        /// Fits each row to the panel, leaving Border on both sides. Example with a panel width of
        /// 418: 416 without a scrollbar, or 418 − 17 − 1 − 2 = 398 with a 17-pixel scrollbar.
        /// </summary>
        private void SearchResultResizeUserButton()
        {
            foreach (Control control in SearchResult.Controls)
            {
                if (!SearchResult.VerticalScroll.Visible)
                {
                    control.Width = SearchResult.Width - 2 * Border;
                }
                else
                {
                    control.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - 2 * Border;
                }
            }
        }

        /// <summary>
        /// Declares the user32 mouse_event function that LeftMouseClick calls to send synthesized
        /// mouse input.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);
    }
}
