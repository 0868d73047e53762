/*
 * Shows a borderless popup that filters personal contacts as the user types and queries a
 * directory service on request. Each text change rebuilds the result panel: a row for each
 * matching personal contact, stacked at a fixed row height, then one reused directory-search row
 * at the bottom. Clicking that row, or pressing Enter on a name, replaces the panel with directory
 * results and starts a background thread that reapplies each row's contact info on the UI thread.
 * Clicking a row, or pressing Enter on a phone number, raises AddClickEvent and can close the
 * form. The form also closes when it loses activation, once a paint has confirmed the position
 * given to SetInitialLocation.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Base.UserProfiles;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactsSearch : Siemens.Windows.Forms.ExtendedForm
    {
        /// <summary>
        /// Windows message for non-client activation changes, which WndProc checks to close the
        /// popup.
        /// </summary>
        private const int WM_NCACTIVATE = 0x0086;
        /// <summary>
        /// Height of one result row, read from an empty UserContact; row n is placed at y = n ×
        /// _HMax.
        /// </summary>
        int _HMax;
        /// <summary>
        /// Localized strings are looked up once per process, with the third argument as the
        /// fallback text.
        /// </summary>
        private static readonly string lng_topic = "ContactSearch";
        private static readonly string SearchForText = Siemens.Runtime.Lng.GetString(lng_topic, "SearchFor.Text", "Search");
        private static readonly string SelectContactText = Siemens.Runtime.Lng.GetString(lng_topic, "SelectContact.Text", "Select Contact");
        private static readonly string UnknowNameText = Siemens.Runtime.Lng.GetString(lng_topic, "UnknowName.Text", "Unknow");
        /// <summary>
        /// The single directory-search row; it is reused across searches and never disposed when
        /// old rows are cleared.
        /// </summary>
        private DirectorySearch _directorySearch = null;
        /// <summary>
        /// _isStopThread is a cooperative stop flag read by the worker loop between rows and reset
        /// to false when the loop finishes.
        /// </summary>
        Thread _threadUpdatePublicContacts;
        bool _isStopThread = false;
        /// <summary>
        /// Result limit handed to both directory queries.
        /// </summary>
        Int32 _MaxResult = 101;
        /// <summary>
        /// Inset in pixels on each side of every row, used both for x positions and for width
        /// reductions.
        /// </summary>
        int Border = 1;
        /// <summary>
        /// False from SetInitialLocation until a paint confirms the form sits at the stored
        /// location; while false, WndProc does not close the form.
        /// </summary>
        bool _isShowedonScreen = true;
        /// <summary>
        /// When true, both raise methods close the form after the event handlers have run.
        /// </summary>
        bool _isCloseAferClick = true;
        Point _location = new Point();

        /// <summary>
        /// Raised for a row click and for Enter on a phone number, carrying the selected
        /// participant.
        /// </summary>
        public event SearchEventHandler AddClickEvent;
        /// <summary>
        /// Rows wire their ClickEvent here, so the subscribers run before the optional Close.
        /// </summary>
        protected virtual void OnAddClickEvent(SearchEventArgs e)
        {
            if (AddClickEvent != null)
            {
                AddClickEvent(e);
            }
            if (_isCloseAferClick)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Same sequence as OnAddClickEvent: handlers first, then the optional close. Used by Enter
        /// on a phone number.
        /// </summary>
        protected virtual void OnKeyEnterEvent(SearchEventArgs e)
        {
            if (AddClickEvent != null)
            {
                AddClickEvent(e);
            }
            if (_isCloseAferClick)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Looked up through PluginManager on first use and cached; a null lookup is retried on the
        /// next access.
        /// </summary>
        internal DirectoryService.DirectoryService contactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(Siemens.OptiClient.DirectoryService.DirectoryService)) as Siemens.OptiClient.DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }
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
        /// The first non-null contact array is kept for the life of the form and not read again
        /// from ContactManager.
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
        private DirectoryService.DirectoryService _contactDirectoryService = null;
        private IUserProfiles _userProfiles = null;
        private Contact[] _privateContactArray = null;
        #region Constructors

        /// <summary>
        /// With a participant, the search box starts with its display name; with closeAfterClick
        /// false, the form stays open after a selection.
        /// </summary>
        public ContactsSearch(Participant participant = null, bool closeAfterClick = true)
        {
            InitializeComponent();
            _HMax = new UserContact(null, null, false).Height;
            this.MouseWheel += new MouseEventHandler(ContactsSearch_MouseWheel);

            _isCloseAferClick = closeAfterClick;
            // Overrides the designer's Multiline=true, so Enter is left to the KeyDown handler.
            SearchText.Multiline = false;
            SearchText.ContextMenu = new System.Windows.Forms.ContextMenu(); //disable menu for right click

            _directorySearch = new DirectorySearch();
            // Width leaves room for a scrollbar: with the designer's 346-pixel panel and Border 1,
            // a 17-pixel scrollbar gives 346 − 17 − 1 − 2 = 326.
            _directorySearch.Width = SearchResult.Width - SystemInformation.VerticalScrollBarWidth - 1 - 2 * Border;
            // Clicking the directory row runs the public search.
            _directorySearch.ClickEvent += new System.EventHandler(SearchPublicContacts_Click);

            // Assigning Text raises TextChanged when the value differs, which runs
            // SearchPrivateContacts. The designer hooks that handler only after setting its own
            // placeholder text.
            if (participant == null) SearchText.Text = "";
            else SearchText.Text = participant.DisplayName;

            // This instance is only checked with IsAlive; SearchPublicContacts replaces it with a
            // new thread that it starts.
            _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
            _threadUpdatePublicContacts.Name = "UpdateContactSearchImage";

            //trigger search after finish initiallisation - looks better
            if (participant == null) SearchText.Text = "";
            else SearchText.Text = participant.DisplayName;

            // Builds the panel explicitly whether or not the assignments above raised TextChanged;
            // Load runs the same search again.
            SearchPrivateContacts();
        }

        #endregion

        /// <summary>
        /// Appends one clickable row for a contact directly below the rows already in the panel.
        /// </summary>
        private void addSearchResult(Contact contact)
        {
            Trace.WriteLine("receive addSearchResult");

            Participant participant = new Participant(contact);
            UserContact userbuton = new UserContact(participant, null, false);
            // Rows stack by count: with two rows present, the new one lands at y = 2 × _HMax.
            userbuton.Location = new Point(Border, _HMax * SearchResult.Controls.Count);
            userbuton.ClickEvent += new SearchEventHandler(OnAddClickEvent);
            userbuton.TabStop = false;

            if (!SearchResult.Controls.Contains(userbuton))
            {
                SearchResult.Controls.Add(userbuton);
            }
        }

        /// <summary>
        /// Runs after all rows are added, because the panel only shows its vertical scrollbar once
        /// the rows overflow it.
        /// </summary>
        private void SearchResultResizeUserButton()
        {
            //Adapt the width of the user controls after the number of the searched result is determined
            foreach (Control control in SearchResult.Controls)
            {
                // Without a scrollbar each row is 346 − 2 = 344 pixels wide; with one, the
                // scrollbar width and one more pixel are subtracted as well.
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
        /// Worker body: reapplies each row's contact info through safeChangeContactImage, stopping
        /// early when _isStopThread is set.
        /// </summary>
        private void threadUpdatePublicContactStart()
        {
            try
            {
                Trace.WriteLine("threadUpdatePublicContact starts");
                // The worker enumerates the panel's live control collection, so a search that
                // replaces the rows can end the loop with InvalidOperationException.
                foreach (System.Windows.Forms.Control control in SearchResult.Controls)
                {
                    if (_isStopThread)
                    {
                        break;
                    }
                    if (control is UserContact)
                    {
                        safeChangeContactImage((UserContact)control);
                    }
                }
                Trace.WriteLine("threadUpdatePublicContact ends");
                // Resetting the flag here lets the next thread run, even when this run was stopped
                // by SearchPrivateContacts.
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
        /// Assigns a row's ContactInfo back to its current value, marshalled to the UI thread when
        /// called from the worker, so the row's setter runs again.
        /// </summary>
        private void safeChangeContactImage(UserContact userbuton)
        {
            Participant ContactInfo = userbuton.ContactInfo;
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has done the assignment.
                this.Invoke((MethodInvoker)delegate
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
        /// Rebuilds the panel from personal contacts that match the search text, then appends the
        /// directory row.
        /// </summary>
        private void SearchPrivateContacts()
        {
            Trace.WriteLine("receive SearchPrivateContacts: '" + SearchText.Text + "'");
            // Only raises the stop flag; the worker sees it at its next row and is not joined.
            if (_threadUpdatePublicContacts != null)
            {
                if (_threadUpdatePublicContacts.IsAlive)
                {
                    _isStopThread = true;
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // The search string is trimmed and lowercased. Blank input becomes "", hides the clear
            // button and clears the box.
            string searchString = null;
            if (!String.IsNullOrEmpty(SearchText.Text.Trim()))
            {
                searchString = SearchText.Text.Trim().ToLower();
                SearchClean.Show();
                SearchClean.Cursor = Cursors.Hand;
            }
            else
            {
                searchString = "";
                SearchClean.Hide();
                SearchText.Text = "";
                SearchText.Focus();
            }

            //  Remove old search results
            foreach (Control oldControl in SearchResult.Controls.Cast<Control>().ToList())
            {
                // Old rows are disposed before Clear so their handles are freed. _directorySearch
                // is spared because it is re-added below.
                if (oldControl != _directorySearch)
                {
                    oldControl.Dispose();
                }
            }
            SearchResult.Controls.Clear();

            // Hiding the panel while rows are added avoids showing each row as it appears.
            if (privateContactArray != null)
            {
                SearchResult.Hide();
                Contact[] searchResult;
                // Contacts are ordered by first or last name to match the global sort setting, and
                // rows keep that order.
                if (ContactManager.SortOrderSetting == ContactManager.SortOrder.FirstName)
                {
                    searchResult = privateContactArray.OrderBy(x => x.FirstName).ToArray();
                }
                else
                {
                    searchResult = privateContactArray.OrderBy(x => x.LastName).ToArray();
                }

                foreach (Contact cont in searchResult)
                {
                    Participant participant = new Participant(cont);

                    //Search in the name of the private contact is not case sencitive
                    String sourceString = participant.DisplayName + " " + participant.Business;
                    // An empty search yields the pattern \b alone, which matches any source text
                    // containing a word character, so such contacts are all listed.
                    try
                    {
                        // The search text is escaped before it is put into the pattern. Any
                        // exception ends the whole loop, and only the rows added before it stay.
                        Boolean phoneticSearch = Utils.getInstance().IsPhoneNumber(searchString.Trim());
                        Regex regex_whole_str = null;
                        Regex regex_whole_str_NoU = null;
                        String removedString = "";

                        // \b anchors the search to the start of a word: "sm" matches "Anna Smith"
                        // but not "Osmond".
                        if (phoneticSearch) //is it number? Checks in both senarios: private or public
                        {
                            regex_whole_str = new System.Text.RegularExpressions.Regex(@"\b" + Regex.Escape(searchString), RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            // For text with umlauts, a second pattern is built from the text with
                            // the umlauts removed, and the two results are checked separately
                            // below.
                            if (Utils.getInstance().IsThereUmlaut(searchString.Trim()))
                            {
                                Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - SearchString with Umlaut= '" + searchString + "'");
                                removedString = Utils.getInstance().RemoveUmlaut(searchString);
                                Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - Remove Umlaut= '" + removedString + "'");
                                regex_whole_str_NoU = new Regex(@"\b" + Regex.Escape(removedString), RegexOptions.IgnoreCase);
                                regex_whole_str = new System.Text.RegularExpressions.Regex(@"\b" + Regex.Escape(searchString), RegexOptions.IgnoreCase);
                            }
                            else
                            {
                                regex_whole_str = new System.Text.RegularExpressions.Regex(@"\b" + Regex.Escape(searchString), RegexOptions.IgnoreCase);
                            }                            
                        }


                        //At least the contact should match same number of characters as the searchClicked String and same starting characters.
                        Match m = regex_whole_str.Match(sourceString.ToLower());

                        // Each pattern that succeeds adds its own row for the contact.
                        if (Utils.getInstance().IsThereUmlaut(searchString.Trim()))
                        {   //compare for NON-numeric searches only:
                            Match m_NoU = regex_whole_str_NoU.Match(sourceString);
                            
                            if (m_NoU.Success)
                            {
                                addSearchResult(cont);
                                Trace.WriteLine("SearchPrivateContacts - Found name in personal contact 1: " + sourceString);
                            }

                            if (m.Success)
                            {
                                addSearchResult(cont);
                                Trace.WriteLine("SearchPrivateContacts - Found name in personal contact 2: " + sourceString);
                            }
                                
                        }
                        else //normal:
                        {
                            if (m.Success)
                            {
                                addSearchResult(cont);
                                Trace.WriteLine("SearchPrivateContacts - Found name in personal contact 3: " + sourceString);
                            }
                        }

                    }
                    catch
                    {
                        Trace.WriteLine("SearchPrivateContacts - Regex error with search text: " + searchString);
                        break;
                    }
                }
            }

            // The directory row goes directly under the last matching row, or at the top when
            // nothing matched.
            _directorySearch.Location = new Point(Border, _HMax * SearchResult.Controls.Count);
            // The directory row keeps the trimmed, un-lowercased text for its own query.
            _directorySearch.SearchDirectoryFor = SearchText.Text.Trim();
            _directorySearch.TabStop = false;
            SearchResult.Controls.Add(_directorySearch);

            SearchResultResizeUserButton();
            SearchResult.Show();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Queries the directory service when it is connected, and replaces the panel with the
        /// results.
        /// </summary>
        private void SearchPublicContacts()
        {
            Trace.WriteLine("receive SearchPublicContacts: '" + SearchText.Text + "'");
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // When the service is not connected, the panel stays as it was and only the cursor is
            // reset.
            if (contactDirectoryService.IsConnected)
            {
                IList<Contact> result;

                String searchString = null;
                // Unlike the private search, this check uses the untrimmed text.
                if (!String.IsNullOrEmpty(SearchText.Text))
                {
                    searchString = SearchText.Text.Trim().ToLower();
                }
                else
                {
                    searchString = "";
                    SearchText.Text = "";
                    SearchText.Focus();
                }

                // Text recognised as a phone number is searched by number; anything else is
                // searched by name.
                if (Utils.getInstance().IsPhoneNumber(searchString))
                {
                    Trace.WriteLine("Do SearchByNumber");
                    result = contactDirectoryService.SearchByNumber(searchString, _MaxResult, false);
                }
                else
                {
                    Trace.WriteLine("Do SearchByName");
                    result = contactDirectoryService.SearchByName(searchString, _MaxResult, false);
                }

                //  Remove old search results
                SearchResult.Controls.Clear();

                // A null result leaves the panel empty, with no directory row.
                if (result != null)
                {
                    // After the Clear above, an empty result puts the directory row at y = 0 so
                    // the user can search again.
                    if (result.Count == 0)
                    {
                        //append search in directory button
                        _directorySearch.Location = new Point(Border, _HMax * SearchResult.Controls.Count);
                        _directorySearch.SearchDirectoryFor = SearchText.Text.Trim();
                        _directorySearch.TabStop = false;
                        SearchResult.Controls.Add(_directorySearch);
                    }
                    else
                    {
                        // Non-empty results are shown without the directory row.
                        SearchResult.Hide();
                        Contact[] contactResult;

                        if (ContactManager.SortOrderSetting == ContactManager.SortOrder.FirstName)
                        {
                            contactResult = result.OrderBy(x => x.FirstName).ToArray();
                        }
                        else
                        {
                            contactResult = result.OrderBy(x => x.LastName).ToArray();
                        }

                        foreach (Contact res in contactResult)
                        {
                            addSearchResult(res);
                        }
                        SearchResultResizeUserButton();
                        SearchResult.Show();
                    }
                }

                // A new image-refresh thread starts after every connected query, using the rows
                // just added.
                _threadUpdatePublicContacts = new Thread(threadUpdatePublicContactStart);
                _threadUpdatePublicContacts.Name = "UpdateContactSearchImage";
                _threadUpdatePublicContacts.Start();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Maps null to an empty string and returns any other value unchanged.
        /// </summary>
        private static string GetString(string sIn)
        {
            if (sIn == null)
            {
                return "";
            }
            else
                return sIn;
        }

        /// <summary>
        /// Losing activation closes the popup.
        /// </summary>
        private void SearchForContact_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The base handling runs first, then the popup closes if it is deactivated while the
        /// cursor is outside its client area in screen coordinates.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_NCACTIVATE)
            {
                // Closing is held back until _isShowedonScreen is set by the first confirming
                // paint.
                if (this.Visible && _isShowedonScreen)
                {
                    if (!RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                        this.Close();
                }
            }
        }

        /// <summary>
        /// Clearing Text already runs the private search through TextChanged; the explicit call
        /// runs it again on the cleared panel.
        /// </summary>
        private void SearchClean_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("receive SearchClean_Click");
            SearchText.Text = "";
            SearchResult.Controls.Clear();
            SearchPrivateContacts();
        }

        /// <summary>
        /// Moves the form onto the virtual screen. Example: bottom 1080, height 211, requested Y
        /// 1000 gives 1211 &gt; 1080, so Y becomes 1080 − 211 − 50 = 819. Likewise X 1700 with
        /// width 348 and right edge 1920 becomes 1562.
        /// </summary>
        public void SetInitialLocation(Point location)
        {
            Trace.WriteLine("SetInitialLocation", location);
            if (location.Y + Height > SystemInformation.VirtualScreen.Bottom)
            {
                location.Y = SystemInformation.VirtualScreen.Bottom - Height - 50;
            }
            if (location.X + Width > SystemInformation.VirtualScreen.Right)
            {
                location.X = SystemInformation.VirtualScreen.Right - Width - 10;
            }
            // Stores the target so the paint handler can reapply and confirm it.
            _isShowedonScreen = false;
            _location = location;
            this.Location = location;
        }
        /// <summary>
        /// Until the stored location is confirmed, each paint reapplies it if the form lies inside
        /// the virtual screen, then draws the border.
        /// </summary>
        private void SearchForContact_Paint(object sender, PaintEventArgs e)
        {
            if (!_isShowedonScreen)
            {
                // The bounds are strict, so a form exactly on the screen's top or left edge is
                // never confirmed.
                if (SystemInformation.VirtualScreen.Top < this.Location.Y && this.Location.Y < SystemInformation.VirtualScreen.Bottom &&
                    SystemInformation.VirtualScreen.Left < this.Location.X && this.Location.X < SystemInformation.VirtualScreen.Right)
                {
                    Point tmpLocation = _location;
                    this.Location = tmpLocation;
                    // The location counts as confirmed only when the form actually reports the
                    // requested position after the assignment.
                    if (this.Location == tmpLocation)
                    {
                        _isShowedonScreen = true;
                    }
                }
            }
            drawBorder();
        }

        /// <summary>
        /// Draws a one-pixel light gray frame, since the form has no window border.
        /// </summary>
        private void drawBorder()
        {
            using (Pen pen = new Pen(Color.LightGray))
            {
                using (Graphics gr = this.CreateGraphics())
                {
                    // DrawRectangle covers width + 1 by height + 1 pixels, so subtracting one
                    // keeps the frame inside the form.
                    gr.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
        }
        private void SearchPublicContacts_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("SearchPublicContacts_Click");
            SearchPublicContacts();
        }

        /// <summary>
        /// Every keystroke reruns the private search; the directory is queried only from Enter or
        /// the directory row.
        /// </summary>
        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("SearchText_TextChanged: '" + SearchText.Text + "'");
            SearchPrivateContacts();
        }
        /// <summary>
        /// Enter either dials a phone number or queries the directory; Escape clears the box, which
        /// reruns the private search.
        /// </summary>
        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                String searchString = SearchText.Text.Trim();

                if (!String.IsNullOrEmpty(searchString))
                {
                    Trace.WriteLine("SearchText_KeyDown - press enter");
                    // A phone number dials at once, using the localized unknown-name text as the
                    // display name.
                    if (Utils.getInstance().IsPhoneNumber(searchString)) //test if the typed input on search-field is a phone number, then start a call
                    {
                        Participant participant = new Participant(UnknowNameText, searchString, "");
                        // The event may close the form before the text below is cleared.
                        OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, participant.Business, participant));
                        SearchText.Text = string.Empty;
                    }
                    else //As expected: search-path by name
                    {
                        // The user profile can turn off the Enter-to-search behaviour for names.
                        Boolean disableEnter = userProfiles.DisableEnterKey;
                        if (!disableEnter)
                        {
                            // This length check uses the untrimmed text, so " a" counts as two
                            // characters.
                            if (!string.IsNullOrEmpty(SearchText.Text) && SearchText.Text.Count() >= 2)
                            {
                                Trace.WriteLine("ContactsSearch, SearchText_KeyDown - enter pressed for public contacts");
                                SearchPublicContacts();
                            }
                        }
                    }
                }
                // Marks Enter as handled in every case so that no KeyPress follows.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            if (e.KeyCode == Keys.Escape)
            {
                SearchText.Text = "";
            }
        }

        /// <summary>
        /// Moving focus to the panel lets the wheel scroll the results.
        /// </summary>
        private void ContactsSearch_MouseWheel(object sender, MouseEventArgs e)
        {
            SearchResult.Focus(); //shift focus to scrollbar to allow user scroll, if scrollbar exist.
        }
        /// <summary>
        /// Also wired to MouseHover, so hovering keeps the highlighted image.
        /// </summary>
        private void SearchClean_MouseEnter(object sender, EventArgs e)
        {
            SearchClean.Image = Properties.Resources.Button_Close_Hover;
        }
        private void SearchClean_MouseLeave(object sender, EventArgs e)
        {
            SearchClean.Image = Properties.Resources.Button_Close;
        }

        /// <summary>
        /// Runs the private search again once the form has loaded.
        /// </summary>
        private void ContactsSearch_Load(object sender, EventArgs e)
        {
            SearchPrivateContacts();
        }
    }
}
