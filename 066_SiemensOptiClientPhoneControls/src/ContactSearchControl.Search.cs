/*
 * Searches contacts as the user types and shows the matches as controls in the result panel. Text
 * typed or set into the search box starts a short timer. When the timer fires, the locally held
 * private contacts are matched by regex or by name parts, and an asynchronous Outlook search is
 * started. The matches collect in _dictDisplayUserContactEx, and PopulateSearchResult sorts them,
 * caps them at _MaxResult and adds them to pnSearchResult. Enter or the directory button queries
 * contactDirectoryService instead. Outlook results arrive later and are dropped if the search box
 * text has changed since. Every method that touches controls first re-invokes itself on the UI
 * thread when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Microsoft.Win32;
using Siemens.OptiClient.Base;
using System.Resources;
using System.Reflection;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Base.Contacts;
using System.Diagnostics;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactSearchControl : UserControl
    {
        /// <summary>
        /// Rebuilds the displayed private-contact results for textToSearch and then starts the
        /// Outlook search for the same term. Callers include the timer's Elapsed handler, which may
        /// run off the UI thread.
        /// </summary>
        private void SearchPrivateContacts(string textToSearch)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the caller waits until the search on the UI thread has
                // finished.
                this.Invoke(new SearchPrivateContactsDelegate(SearchPrivateContacts), new object[] { textToSearch });
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, SearchPrivateContacts Search='" + textToSearch + "'");
                // Earlier results are cleared first, so the dictionary holds only matches for this
                // term.
                ClearDictDisplayUserContactEx();

                textToSearch = textToSearch.Trim();
                // A term of one or two characters after trimming shows nothing and only resets the
                // cursor. An empty term is not stopped here and goes on to the full scan.
                if (!string.IsNullOrEmpty(textToSearch) && textToSearch.Length < 3)
                {
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // A term judged to be a phone number is matched on the value returned by
                    // getOnlyNumbers, without a word boundary. That regex is built from the
                    // returned string without escaping.
                    Boolean checkIfPhoneNumber = Utils.getInstance().IsPhoneNumber(textToSearch);
                    Regex r = null;
                    Regex umlautregex = null;
                    string umlautSearchText = "";
                    if (checkIfPhoneNumber)
                    {
                        string searchOnlyWithNumbers = Utils.getInstance().getOnlyNumbers(textToSearch);
                        // If getOnlyNumbers returns nothing, the escaped original term is used
                        // with a leading word boundary, like a name search.
                        if (string.IsNullOrEmpty(searchOnlyWithNumbers))
                            r = new Regex(@"\b" + Regex.Escape(textToSearch), RegexOptions.IgnoreCase);
                        else
                            r = new Regex(searchOnlyWithNumbers, RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        // Umlaut terms get two regexes: one for the term as typed and one for the
                        // form returned by RemoveUmlaut. A contact is then listed if it matches
                        // either spelling.
                        if (Utils.getInstance().IsThereUmlaut(textToSearch.Trim()))
                        {
                            Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - SearchString with Umlaut= '" + textToSearch + "'");
                            umlautSearchText = Utils.getInstance().RemoveUmlaut(textToSearch);
                            Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - Remove Umlaut= '" + umlautSearchText + "'");
                            umlautregex = new Regex(@"\b" + Regex.Escape(umlautSearchText), RegexOptions.IgnoreCase);
                            // The leading \b means the term must start at a word start in the
                            // contact text. For example, "mei" matches "Meier" but not
                            // "Hameister", because the "mei" inside "Hameister" follows a letter.
                            r = new Regex(@"\b" + Regex.Escape(textToSearch), RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            r = new Regex(@"\b" + Regex.Escape(textToSearch), RegexOptions.IgnoreCase);
                        }
                    }
                    if (this.Cursor != Cursors.WaitCursor)
                        this.Cursor = Cursors.WaitCursor;
                    // A number typed while team members are selected skips the local search
                    // altogether and only restores the cursor.
                    if (m_selectedType != SelectionType.TeamMembers || !checkIfPhoneNumber)
                    {
                        HandleContactsGroupsTeamsBasedOnSelection(true);

                        Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - SearchString = '" + textToSearch + "'");
                        // The term is lowercased here. SearchByFirstNameLastName relies on this,
                        // because it compares the term against lowercased names with Contains.
                        textToSearch = textToSearch.ToLower();

                        pbSearchClean.Show();
                        // The lock on _dictMyContacts keeps it stable while its values are
                        // enumerated.
                        lock (_dictMyContacts) 
                        {
                            foreach (Participant participant in _dictMyContacts.Values)
                            {
                                // A comma or space in the term switches to name-part matching.
                                // That path has no result cap and no exception handling of its
                                // own.
                                if (textToSearch.IndexOf(',') >= 0 || textToSearch.IndexOf(' ') >= 0)
                                {
                                    SearchByFirstNameLastName(textToSearch, participant);
                                }
                                else    // search for every word
                                {
                                    try
                                    {
                                        // All searchable fields are joined with spaces, so one
                                        // regex match against this string covers names, display
                                        // name and every number. The spaces also give each field
                                        // its own word boundary.
                                        string searchText = participant.FirstName + " " + participant.LastName + " " + participant.DisplayName + " " +
                                                            participant.Business + " " + participant.Mobile + " " + participant.Home + " " + participant.Video;

                                        Match m = r.Match(searchText);

                                        // In the umlaut case a contact that matches both regexes
                                        // is passed to AddDictDisplayUserContactEx twice. This
                                        // branch also skips the selection filter below.
                                        if (Utils.getInstance().IsThereUmlaut(textToSearch.Trim()))
                                        {
                                            Match umlaut_m = umlautregex.Match(searchText);
                                            if (umlaut_m.Success)
                                            {
                                                AddDictDisplayUserContactEx(participant.Contact);
                                            }
                                            if (m.Success)
                                            {
                                                AddDictDisplayUserContactEx(participant.Contact);
                                            }
                                        }
                                        else if (m.Success)
                                        {
                                            // Any match is listed when "All" is selected or the
                                            // box holds text. Otherwise only contacts whose
                                            // ExternalId is in _listSelectedContacts are listed.
                                            if (m_selectedType == SelectionType.All || !string.IsNullOrEmpty(tbSearchText.Text.Trim()))
                                            {
                                                AddDictDisplayUserContactEx(participant.Contact);
                                            }
                                            else if (_listSelectedContacts != null
                                                && _listSelectedContacts.Contains(participant.Contact.ExternalId))
                                            {
                                                AddDictDisplayUserContactEx(participant.Contact);
                                            }
                                        }
                                        // The scan stops once the dictionary holds _MaxResult
                                        // entries. For example, with a limit of 50 the loop breaks
                                        // after the 50th entry.
                                        if (_dictDisplayUserContactEx.Count > _MaxResult - 1)
                                        {
                                            Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - to many results; show the firsts " + _MaxResult.ToString() + " contacts");
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception while matching ends the scan, and the
                                        // results found so far are kept and shown.
                                        Trace.WriteLine("ContactSearchControl, SearchPrivateContacts - Regex error with search text: " + textToSearch);
                                        break;
                                    }
                                }
                            }
                        }
                        // The Outlook search runs in the background and reports back through the
                        // callbacks below, so these private results are shown first by
                        // PopulateSearchResult.
                        SearchOutlookContacts(textToSearch);
                        PopulateSearchResult();
                        OnSearchPerformed(ResizeType.Expand);
                    }
                    else
                        this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Starts an Outlook contact search only for terms of three characters or more, the same
        /// minimum that SearchPrivateContacts uses.
        /// </summary>
        private void SearchOutlookContacts(String search)
        {
            if (!string.IsNullOrEmpty(search) && search.Length > 2)
            {
                Trace.WriteLine("ContactSearchControl, SearchOutlookContacts  request outlook search:'" + search + "'");
                // Success and failure are reported through the two handlers. Success leads to
                // ProcessSearchOutlookContacts, which marshals the results to the UI thread.
                SearchOutlookContactsTask searchOutlookContactsTask = new SearchOutlookContactsTask(search,
                    new EventHandler(OnSearchOutlookContactsSucceded), new EventHandler(OnSearchOutlookContactsFailed), 90000);
                searchOutlookContactsTask.run();
            }
        }

        private void OnSearchOutlookContactsSucceded(object sender, EventArgs e)
        {
            ProcessSearchOutlookContacts(e);
        }

        private void OnSearchOutlookContactsFailed(object sender, EventArgs e)
        {
            // Failure only logs the term. The result panel keeps whatever private results it
            // already shows.
            SearchOutlookContactsEventArgs LookupMethod = (SearchOutlookContactsEventArgs)e;
            Trace.WriteLine("ContactSearchControl, OnSearchOutlookContactsFailed  search:'" + LookupMethod.search + "'");
        }

        /// <summary>
        /// Adds Outlook results to the panel if they still belong to the current search box text.
        /// </summary>
        private void ProcessSearchOutlookContacts(System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProcessSearchOutlookContactDelegate(ProcessSearchOutlookContacts), new object[] { e });
            }
            else
            {
                SearchOutlookContactsEventArgs LookupMethod = (SearchOutlookContactsEventArgs)e;

                // Results are compared case-insensitively against the current box text, because
                // the user may have kept typing. For example, results for "mei" that arrive while
                // the box shows "meie" are ignored.
                if (LookupMethod.search.ToLower().CompareTo(tbSearchText.Text.Trim().ToLower()) == 0)
                {
                    if (LookupMethod.contacts.Length != 0)
                    {
                        Trace.WriteLine("ContactSearchControl, ProcessSearchOutlookContacts  search:'" + LookupMethod.search + "'");
                        // The Outlook section label is appended hidden, after the private results
                        // already in the panel.
                        lbOutlookContactsText.Visible = false;
                        pnSearchResult.Controls.Add(lbOutlookContactsText);
                        // Each contact is added to _dictDisplayOutlookUserContactEx, and then
                        // every control in that dictionary is appended to the panel, not only the
                        // ones just added.
                        lock (_dictDisplayOutlookUserContactEx)
                        {
                            foreach (Siemens.OptiClient.Base.Contacts.Contact contact in LookupMethod.contacts)
                            {
                                AddDictDisplayOutlookUserContactEx(contact);
                            }

                            foreach (UserContactEx userContactEx in _dictDisplayOutlookUserContactEx.Values)
                            {
                                // TabIndex continues from the current control count, so Outlook
                                // entries tab after the private entries.
                                userContactEx.TabIndex = pnSearchResult.Controls.Count;
                                userContactEx.TabStop = true;
                                // The entries are added hidden. This method does not show them.
                                userContactEx.Visible = false;
                                pnSearchResult.Controls.Add(userContactEx);
                            }
                        }
                        // RepositionControlsDelay is called once after all the Outlook entries
                        // have been added.
                        RepositionControlsDelay();
                    }
                    else
                    {
                        Trace.WriteLine("ContactSearchControl, ProcessSearchOutlookContacts  search:'" + LookupMethod.search + "' results 'No contacts found'");
                    }
                }
                else
                {
                    Trace.WriteLine("ContactSearchControl, ProcessSearchOutlookContacts ignore for old search term:'" + LookupMethod.search + "'");
                }
            }
        }

        /// <summary>
        /// Matches a term of two or more words against the participant's first and last name, in
        /// either order. textToSearch arrives lowercased, and every name is lowercased before
        /// Contains, so matching ignores case.
        /// </summary>
        private void SearchByFirstNameLastName(string textToSearch, Participant participant)
        {
            string firstname;
            string lastname;

            // With a comma, the text before it is stored in firstname and the text after it in
            // lastname. A comma with nothing after it, as in "anna,", leaves lastname empty.
            if (textToSearch.IndexOf(',') >= 0)
            {
                // Lastname, Firsname
                string[] split = textToSearch.Split(new Char[] { ',' });
                firstname = split[0].Trim();
                lastname = split[1].Trim();

            }
            else
            {
                // Firstname Lastname
                string[] split = textToSearch.Split(new Char[] { ' ' });
                firstname = split[0].Trim();
                lastname = split[1].Trim();
            }
            // First case: the first word is in FirstName. For "anna schmidt", a participant Anna
            // Schmidt matches here. An empty lastname accepts any last name.
            if (!string.IsNullOrEmpty(firstname) && participant.FirstName.ToLower().Contains(firstname))
            {
                if (string.IsNullOrEmpty(lastname) || participant.LastName.ToLower().Contains(lastname))
                {
                    AddDictDisplayUserContactEx(participant.Contact);
                }
                else
                {
                    // Handles a FirstName that holds two names. For "anna maria schmidt", lastname
                    // is "maria", which is not in LastName Schmidt. The third word "schmidt" is
                    // then checked against LastName, and the contact matches.
                    if (participant.FirstName.IndexOf(' ') >= 0) // Sometimes firstname contains first- & middlename
                    {
                        string[] split = textToSearch.Split(new Char[] { ' ' });
                        string thirdname = "";
                        if (split.Length >= 3)
                        {
                            thirdname = split[2].Trim();
                            if (!string.IsNullOrEmpty(thirdname) && participant.LastName.ToLower().Contains(thirdname))
                            {
                                AddDictDisplayUserContactEx(participant.Contact);
                            }
                        }
                        else if (participant.FirstName.ToLower().Contains(firstname + " " + lastname))
                        {
                            AddDictDisplayUserContactEx(participant.Contact);
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(lastname) && participant.FirstName.ToLower().Contains(lastname)) // Sometimes you want to search really opposite FirstName LastName
            {
                if (textToSearch.IndexOf(' ') >= 0)
                {
                    string[] split = textToSearch.Split(new Char[] { ' ' });
                    string thirdname = "";
                    // With three words, the third word is checked against FirstName instead.
                    if (split.Length >= 3)
                    {
                        thirdname = split[2].Trim();
                        if (!string.IsNullOrEmpty(thirdname) && participant.FirstName.ToLower().Contains(thirdname))
                        {
                            AddDictDisplayUserContactEx(participant.Contact);
                        }
                    }
                    else if (string.IsNullOrEmpty(lastname) || participant.LastName.ToLower().Contains(firstname))
                    {
                        AddDictDisplayUserContactEx(participant.Contact);
                    }
                }
                else if (string.IsNullOrEmpty(lastname) || participant.LastName.ToLower().Contains(firstname))
                {
                    AddDictDisplayUserContactEx(participant.Contact);
                }
            }
            else if (!string.IsNullOrEmpty(lastname) && participant.LastName.ToLower().Contains(lastname))
            {
                if (string.IsNullOrEmpty(lastname) || participant.FirstName.ToLower().Contains(firstname))
                {
                    AddDictDisplayUserContactEx(participant.Contact);
                }
            }
            else
            {
                // Last case: the first word is in LastName and the second word is in FirstName. An
                // empty second word accepts any first name.
                if (!string.IsNullOrEmpty(firstname) && participant.LastName.ToLower().Contains(firstname))
                {
                    if (string.IsNullOrEmpty(lastname) || participant.FirstName.ToLower().Contains(lastname))
                    {
                        AddDictDisplayUserContactEx(participant.Contact);
                    }
                }
            }
        }

        /// <summary>
        /// Called on each text change. It shows the wait cursor and starts the timer whose Elapsed
        /// handler runs the private search.
        /// </summary>
        private void UpdatePrivateSearchResultTimer()
        {
            Trace.WriteLine("ContactSearchControl, UpdatePrivateSearchResultTimer()");
            // Change to wait mouse pointer
            if (this.InvokeRequired)
            {
                // The cursor change is marshalled to the UI thread when needed.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (this.Cursor != Cursors.WaitCursor)
                    {
                        this.Cursor = Cursors.WaitCursor;
                    }
                }));
            }
            else
            {
                if (this.Cursor != Cursors.WaitCursor)
                    this.Cursor = Cursors.WaitCursor;
            }
            // Start Timer
            m_updatePrivateSearchResultTimer.Start();
            // On a running System.Timers.Timer, setting Interval resets the count. Each keystroke
            // therefore pushes the search back another 500 ms, so typing in bursts leads to a
            // single search.
            m_updatePrivateSearchResultTimer.Interval = 500.0;
        }

        private void UpdatePrivateSearchResultTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, UpdatePrivateSearchResultTimer_Elapsed()");
            // Reads the box text at the moment the timer fires, so the search uses the latest text
            // and not the text of the keystroke that started the timer.
            SearchPrivateContacts(tbSearchText.Text);
        }

        /// <summary>
        /// Rebuilds pnSearchResult from _dictDisplayUserContactEx. Before that, it disposes the
        /// controls queued in _listUserContactExToBeReleased.
        /// </summary>
        private void PopulateSearchResult()
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke returns at once, so a call from another thread does not wait for the
                // panel to be rebuilt.
                this.BeginInvoke(new PopulateSearchResultDelegate(PopulateSearchResult));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, PopulateSearchResult (E)");
                UserContactEx[] userContactExAll = null;

                // The values are copied into an array so that sorting and adding controls do not
                // enumerate the live dictionary.
                userContactExAll = _dictDisplayUserContactEx.Values.ToArray();

                Trace.WriteLine("ContactSearchControl, PopulateSearchResult - Memory Add " + _dictDisplayUserContactEx.Count.ToString() + " contacts");
                // The panel is hidden while being cleared and refilled, then shown again after
                // RepositionControls.
                pnSearchResult.Hide();
                pnSearchResult.Controls.Clear();
                lock (_listUserContactExToBeReleased)
                {
                    Trace.WriteLine("ContactSearchControl, PopulateSearchResult - Memory Release " + _listUserContactExToBeReleased.Count.ToString() + " contacts");
                    // Each released control is unhooked from the presence CommAddr, image, click
                    // and add-to-board events before Dispose. Only the first CommAddr whose Format
                    // is "presence" is unhooked. Removing a newly built delegate works because
                    // delegates for the same method and target compare equal.
                    foreach (UserContactEx userContactEx in _listUserContactExToBeReleased)
                    {
                        foreach (CommAddr comAdd in userContactEx.ContactInfo.Contact.CommAddrs)
                        {
                            if (comAdd.Format.ToLower() == "presence")
                            {
                                comAdd.UserValueChanged -= new EventHandler<CommAddrEventArgs>(DictPrivateContactsCommAddr_UserValueChanged);
                                break;
                            }
                        }
                        userContactEx.ContactInfo.Contact.ImageChanged -= new EventHandler(DisplayedUserContactEx_ImageChanged);
                        userContactEx.ClickEvent -= new SearchEventHandler(OnClickEvent);
                        userContactEx.ClickAdd2BoardEvent -= new SearchEventHandler(userButton_ClickAdd2BoardEvent);
                        userContactEx.Dispose();
                    }
                    _listUserContactExToBeReleased.Clear();
                }
                // In search-or-dial mode an empty box shows no list, although the old controls are
                // still released.
                if (_isSearchOrDial && string.IsNullOrEmpty(tbSearchText.Text.Trim()))
                {
                    Trace.WriteLine("ContactSearchControl, PopulateSearchResult - Do not show contact list when search is empty");
                }
                else
                {
                    IOrderedEnumerable<UserContactEx> ascendingSortedOrder;
                    // Sorts by first name or by last name according to
                    // ContactManager.SortOrderSetting. OrderBy is a stable sort, so equal names
                    // keep their array order.
                    if (ContactManager.SortOrderSetting == ContactManager.SortOrder.FirstnameLastname)
                        ascendingSortedOrder = userContactExAll.OrderBy(entry => entry.ContactInfo.FirstNameOnlyForSelect);
                    else
                        ascendingSortedOrder = userContactExAll.OrderBy(entry => entry.ContactInfo.LastName);


                    foreach (var userContactEx in ascendingSortedOrder)
                    {
                        
                        if (m_selectedType == SelectionType.All || !string.IsNullOrEmpty(tbSearchText.Text.Trim()))
                        {
                            // The panel was cleared above, so the control count gives consecutive
                            // tab indexes 0, 1, 2 in sorted order.
                            userContactEx.TabIndex = pnSearchResult.Controls.Count;
                            userContactEx.TabStop = true;
                            pnSearchResult.Controls.Add(userContactEx);

                        }
                        else if (_listSelectedContacts != null
                            && _listSelectedContacts.Contains(userContactEx.ContactInfo.Contact.ExternalId))
                        {
                            userContactEx.TabIndex = pnSearchResult.Controls.Count;
                            userContactEx.TabStop = true;
                            pnSearchResult.Controls.Add(userContactEx);
                        }
                        // Stops once the panel holds _MaxResult controls. This second cap applies
                        // to what is shown, even if the dictionary holds more.
                        if (pnSearchResult.Controls.Count > _MaxResult - 1)
                        {
                            Trace.WriteLine("ContactSearchControl, PopulateSearchResult - to many results; show the firsts " + _MaxResult.ToString() + " contacts");
                            break;
                        }
                    }
                }
                RepositionControls();
                pnSearchResult.Show();
                InitializeFocus();
                // The cursor goes back to the default here, ending the wait cursor set when the
                // search began.
                this.Cursor = Cursors.Default;
                Trace.WriteLine("ContactSearchControl, PopulateSearchResult (L)");
            }
        }

        /// <summary>
        /// Runs a directory search for the box text and replaces the local results with its hits.
        /// </summary>
        private void SearchPublicContacts()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SearchPublicContactsDelegate(SearchPublicContacts));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, receive SearchPublicContacts: '" + tbSearchText.Text + "'");
                
                // With no directory connection, no query is made and the existing results stay.
                // The box and selection are still reset below.
                if (contactDirectoryService.IsConnected)
                {
                    IList<Siemens.OptiClient.Base.Contacts.Contact> list;
                    string searchText = tbSearchText.Text.Trim();
                    pbSearchClean.Show();
                    if (this.Cursor != Cursors.WaitCursor)
                        this.Cursor = Cursors.WaitCursor;
                    // Phone numbers and SIP URIs are looked up by number, and any other text by
                    // name. Both lookups ask for at most _MaxResult entries.
                    if (Utils.getInstance().IsPhoneNumber(searchText) || Utils.getInstance().IsSIPURI(searchText))
                    {
                        Trace.WriteLine("ContactSearchControl, Do SearchByNumber");
                        list = contactDirectoryService.SearchByNumber(searchText, _MaxResult, false);
                    }
                    else
                    {
                        Trace.WriteLine("ContactSearchControl, Do SearchByName");
                        list = contactDirectoryService.SearchByName(searchText, _MaxResult, false);
                    }
                    // The old results are cleared only after the query has returned, so the panel
                    // keeps its content while the directory is queried.
                    ClearDictDisplayUserContactEx();
                    pnSearchResult.Controls.Clear();
                    pnSearchResult.Hide();
                    foreach (var entry in list)
                    {
                        AddDictDisplayUserContactEx(entry);
                    }
                    // Outlook contacts for the same text are appended later, as for a private
                    // search.
                    SearchOutlookContacts(searchText);
                    PopulateSearchResult();
                }
                tbSearchText.Focus();
                // The group/team selection and its labels are cleared, because a directory search
                // is not limited by a selection.
                _groupTeamSelection.UnchecktList();
                ChangeLabelTextProperty(string.Empty, lbGroupTeamSelection);
                ChangeLabelTextProperty(string.Empty, lbSearchOrDial);
                ChangeControlsVisibleProperty(false, true, pnGroupTeam);
                OnSearchPerformed(ResizeType.Expand);

                this.Cursor = Cursors.Default;
            }
        }

		/// <summary>
		/// Clears the search, then hides the search-or-dial box. Calls from other threads are
		/// queued to the UI thread without waiting.
		/// </summary>
		public void closeSearchOrDialBox()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new closeSearchOrDialBoxDelegate(closeSearchOrDialBox));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, closeSearchOrDialBox");
                SearchCleanResult();
                ShowSearchOrDial(false);
            }
        }

        private void closeSearchOrDialPanel_Click(object sender, EventArgs e)
        {
            closeSearchOrDialBox();
        }

        private void closeSearchOrDialPanel_MouseHover(object sender, EventArgs e)
        {
            closeSearchOrDialPanel.BackgroundImage = Properties.Resources.Button_Close_Hover10x10;
        }

        private void closeSearchOrDialPanel_MouseLeave(object sender, EventArgs e)
        {
            closeSearchOrDialPanel.BackgroundImage = Properties.Resources.Button_Close10x10;
        }

        private void SearchClean_Click(object sender, EventArgs e)
        {
            // A keyboard click arrives without MouseEventArgs and counts as a left click. Other
            // mouse buttons only bring back the placeholder label.
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null || me.Button == MouseButtons.Left)
            {
                SearchCleanResult();
            }
            else
            {
                SearchLabel.Show();
                SearchLabel.Cursor = Cursors.IBeam;
            }
        }

        /// <summary>
        /// Takes text from outside the control, cleans it down to one short search term and
        /// searches at once.
        /// </summary>
        public void SetSearch(string search)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetSearchDelegate(SetSearch), new object[] { search });
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, SetSearcht: " + search);
                string inSearch = search;
                // Clean search-text
                if (string.IsNullOrEmpty(search))
                    search = string.Empty;
                // Special QuickCal call support
                search = Uri.UnescapeDataString(search);
                // Text that contains a tab is discarded completely, not cut.
                if (search.Contains("\t"))
                {
                    search = string.Empty;
                    Trace.WriteLine("ContactSearchControl, SetSearch, found TAB characters. The clipboard will be ignored");
                }
                // Remove new line before text
                bool hadEnteredChar;
                // Leading CR and LF characters are removed one at a time while the text is longer
                // than one character. A lone "\n" is left here and cut away below.
                do
                {
                    hadEnteredChar = false;
                    if (search.Length > 1)
                    {
                        if (search.ElementAt(0) == '\n' || search.ElementAt(0) == '\r')
                        {
                            Trace.WriteLine("ContactSearchControl, SetSearch, remove new line before text");
                            search = search.Remove(0, 1);
                            hadEnteredChar = true;
                        }
                    }
                } while (hadEnteredChar);
                // Cut text after line break
                if (search.Contains("\n"))
                {
                    search = search.Substring(0, search.IndexOf("\n"));
                    Trace.WriteLine("ContactSearchControl, SetSearch, Cut text before line break'");
                }
                // Cut text after line break
                if (search.Contains("\r"))
                {
                    search = search.Substring(0, search.IndexOf("\r"));
                    Trace.WriteLine("ContactSearchControl, SetSearch, Cut text before line break");
                }
                // Cut text after @, Mail address is not supported
                if (search.Contains("@"))
                {
                    search = search.Substring(0, search.IndexOf("@"));
                    Trace.WriteLine("ContactSearchControl, SetSearch, Cut text before @");
                }
                // Maximium lenght
                if (search.Length > 40)
                {
                    search = search.Substring(0, 40);
                    Trace.WriteLine("ContactSearchControl, SetSearch, Reduce text to 40 characters");
                }

                // Filter out all unpropper characters
                search = search.Replace("\n", " ");
                search = search.Replace("\t", " ");
                search = search.Replace("\r", "");
                search = search.Replace(";", " ");
                search = search.Replace(",", " ");
                search = search.Replace("#", " ");
                search = search.Replace(".", " ");
                search = search.Replace("?", " ");
                search = search.Replace("!", " ");

                // Cutt off trailing spaces, outlook calendar might add spaces after the number
                search = search.Trim();

                // Fancy Logging
                if (String.Compare(inSearch, search) != 0)
                {
                    Trace.WriteLine("ContactSearchControl, SetSearch, text was filtered to: " + search);
                }

                // Assigning Text raises TextChanged when the value differs, which also arms the
                // delayed search. The direct call below searches at once.
                tbSearchText.Text = search;
                tbSearchText.Focus();
                tbSearchText.SelectionStart = search.Length;
                SearchPrivateContacts(tbSearchText.Text);
            }
        }

        /// <summary>
        /// Resets the box and placeholder, restores the normal contact, group or team view and
        /// raises OnSearchCleared. Clearing the text raises TextChanged again.
        /// </summary>
        public void SearchCleanResult()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SearchCleanResultDelegate(SearchCleanResult));
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, receive SearchCleanResult");
                tbSearchText.Text = string.Empty;
                SearchLabel.Show();
                SearchLabel.Cursor = Cursors.IBeam;
                HandleContactsGroupsTeamsBasedOnSelection(false);
                pbSearchClean.Hide();
                if (_isAutoHideSearch)
                {
                    // Disabling and re-enabling the auto-hide timer restarts its countdown from
                    // zero.
                    _tmrAutoHideSearch.Enabled = false;
                    _tmrAutoHideSearch.Enabled = true;
                    _tmrAutoHideSearch.Start();
                    // With auto-hide on, OnSearchCleared is raised only when the top search panel
                    // is already collapsed to zero height.
                    if (pnSearchTop.Height == 0)
                        OnSearchCleared(ShouldCollapseOrExpand());
                }
                else
                    OnSearchCleared(ShouldCollapseOrExpand());
            }

        }

        /// <summary>
        /// Sends a mouse button down and then up through mouse_event at the given coordinates,
        /// which together make one left click.
        /// </summary>
        public static void LeftMouseClick(int xpos, int ypos)
        {
            mouse_event(MOUSEEVENTF_LEFTDOWN, xpos, ypos, 0, 0);
            mouse_event(MOUSEEVENTF_LEFTUP, xpos, ypos, 0, 0);
        }

        /// <summary>
        /// Chooses Collapse only when no search is running, team members are selected and the
        /// contact board is hidden. Any other state gives Expand.
        /// </summary>
        private ResizeType ShouldCollapseOrExpand()
        {
            if (m_bIsSearching || m_selectedType != SelectionType.TeamMembers
                || GetControlVisibleProperty(contactBoard))
            {
                return ResizeType.Expand;
            }
            else
            {
                return ResizeType.Collapse;
            }
        }

        /// <summary>
        /// Uses the synchronous Invoke, so a caller on another thread gets the value read on the UI
        /// thread.
        /// </summary>
        private bool GetControlVisibleProperty(Control control)
        {
            if (this.InvokeRequired)
            {
                return (bool)this.Invoke(new GetControlVisiblePropertyDelegate(GetControlVisibleProperty), control);
            }
            else
                return control.Visible;
        }

        private void ContactSearchControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Moves focus to the result panel so that the following wheel input goes to it and not
            // to the search box.
            pnSearchResult.Focus();
        }

        private void ContactSearchControl_VisibleChanged(object sender, EventArgs e)
        {
            // _isVisible is set here and never reset in this code, so the search is initialised
            // only the first time the control becomes visible.
            if (this.Visible && !_isVisible)
            {
                Trace.WriteLine("ContactSearchControl, ContactSearchControl_VisibleChanged: initialize the search");
                _isVisible = true;
                SearchCleanResult();
                forceUpdate();
            }
        }

        private void SearchPublicContacts_Click(object sender, EventArgs e)
        {
            // Also reached from the Enter key with a plain EventArgs. That is not MouseEventArgs,
            // so me is null and the directory search runs.
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null || me.Button == MouseButtons.Left)
            {
                Trace.WriteLine("ContactSearchControl, SearchPublicContacts_Click");
                SearchPublicContacts();
            }
        }

        /// <summary>
        /// Updates the directory button and the layout for the new text and arms the delayed
        /// private search.
        /// </summary>
        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            string text = tbSearchText.Text;
            Trace.WriteLine("ContactSearchControl, SearchText_TextChanged: '" + text + "'");

            bool isPhoneNumber = Utils.getInstance().IsPhoneNumber(tbSearchText.Text.Trim());
            // buttonSpacing is 0, so the button positions below are the panel width minus the
            // widths of the buttons placed to its right.
            int buttonSpacing = 0;
            if (isPhoneNumber)
            {

                // For a number, the directory button sits left of the clean and add-to-board
                // buttons. It is hidden and disabled in limited mode.
                pbSearchInDirectory.Visible = !m_bIsInLimitedMode;
                pbSearchInDirectory.Enabled = !m_bIsInLimitedMode;
                pbSearchInDirectory.Left = pnSearchTop.Width - pbRight.Width - buttonSpacing - pbSearchClean.Width - buttonSpacing - pbSearchAddToBoard.Width;
                pbSearchInDirectory.BringToFront();
            }
            else
            {
                // Text of at least two characters enables the directory button.
                // SearchPrivateContacts still needs three, so a two-character term starts the
                // timer but finds nothing locally.
                if (!string.IsNullOrEmpty(text) && text.Count() >= 2)
                {
                    pbSearchInDirectory.Visible = !m_bIsInLimitedMode;
                    pbSearchInDirectory.Enabled = !m_bIsInLimitedMode;
                    pbSearchInDirectory.Left = pnSearchTop.Width - pbRight.Width - buttonSpacing - pbSearchClean.Width;
                }
                else
                {
                    pbSearchInDirectory.Visible = false;
                    pbSearchInDirectory.Enabled = false;
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                if (_isAutoHideSearch && lbSearchOrDial.Visible)
                    ShowSearchOrDial(true);
                SearchLabel.Hide();
                lbSearchInDirectory.Enabled = !m_bIsInLimitedMode;
                // Each non-empty change restarts the 500 ms search delay.
                UpdatePrivateSearchResultTimer();
            }
            else
            {
                lbSearchInDirectory.Enabled = false;
                pbSearchInDirectory.Enabled = false;
                // Emptying the box during a search clears the results. Emptying it outside a
                // search only disables the directory controls.
                if (m_bIsSearching)
                {
                    SearchCleanResult();
                }
            }
            resizeSearchPanel();
            // Typing restarts the auto-hide countdown, so the search box stays open while the user
            // types.
            if (_isAutoHideSearch)
            {
                _tmrAutoHideSearch.Enabled = false;
                _tmrAutoHideSearch.Enabled = true;
                _tmrAutoHideSearch.Start();
            }
            if (!DesignMode)
            {
                InitializeFocus();
            }
        }

        /// <summary>
        /// Enter dials or searches the directory, Escape clears or closes, and Down moves focus
        /// into the results.
        /// </summary>
        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Suppressing the key press keeps the Enter character out of the text box.
                e.Handled = e.SuppressKeyPress = true;
                string dialText = tbSearchText.Text.Trim();
                if (!string.IsNullOrEmpty(dialText))
                {
                    Trace.WriteLine("ContactSearchControl, before start searching first stop local search");
                    // The pending delayed local search is stopped so it cannot run after the call
                    // or directory search started here.
                    if (m_updatePrivateSearchResultTimer != null)
                    {
                        m_updatePrivateSearchResultTimer.Stop();
                    }
                    Trace.WriteLine("ContactSearchControl, SearchText_KeyDown - press enter");
                    if (Utils.getInstance().IsPhoneNumber(dialText))
                    {
                        // When PreferredWayOutgoingCall is 2, a number opens the outgoing-call
                        // view with the number. Otherwise a dial request is raised and the box is
                        // cleared.
                        if (userProfiles.PreferredWayOutgoingCall == 2)
                        {
                            ViewManager_HotKey_ShowMakeOutgoingCall(this, new NumberToDialEventArgs(dialText)); // Make Outgoing Call
                        }
                        else
                        {
                            OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, dialText));
                            SearchCleanResult();
                        }
                    }
                    else
                    {
                        Boolean isDisabled = userProfiles.DisableEnterKey;
                        // Text that is not a number needs at least two characters and
                        // DisableEnterKey switched off. Otherwise Enter does nothing.
                        if (!isDisabled && !string.IsNullOrEmpty(tbSearchText.Text) && tbSearchText.Text.Count() >= 2)
                        {
                            // With SIP URI dialing enabled, text containing "@" or "." is dialled
                            // directly instead of being searched in the directory.
                            if(_userProfiles.EnableSipUriDialing && (tbSearchText.Text.Contains("@") || tbSearchText.Text.Contains(".")))
                            {
                                Trace.WriteLine("ContactSearchControl, SearchText_KeyDown - enter pressed to make call using SIP URI Dialing - " + tbSearchText.Text);
                                OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, dialText));
                                SearchCleanResult();
                            }
                            else
                            {
                                Trace.WriteLine("ContactSearchControl, SearchText_KeyDown - enter pressed for public contacts");
                                SearchPublicContacts_Click(sender, new EventArgs());
                            }
                        }                            
                    }
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape in an empty box closes the control. In a box with text it only clears the
                // search.
                if (string.IsNullOrEmpty(tbSearchText.Text))
                {
                    OnCloseEvent(new EventArgs());
                }
                else
                {
                    SearchCleanResult();
                }
            }
            else if (e.KeyCode == Keys.OemBackslash)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Focuses the first entry enumerated from _dictDisplayUserContactEx.
                if (_dictDisplayUserContactEx.Count > 0)
                {
                    _dictDisplayUserContactEx.First().Value.Focus();
                    _dictDisplayUserContactEx.First().Value.Select();
                }
            }
        }

        /// <summary>
        /// Rearranges the top-bar buttons and the text box width when the text switches between
        /// number and non-number.
        /// </summary>
        private void resizeSearchPanel()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new resizeSearchPanelDelegate(resizeSearchPanel));
            }
            else
            {
                bool isSearchForNumber = Utils.getInstance().IsPhoneNumber(tbSearchText.Text.Trim());
                // _isSearchNumber caches the last state, so the layout is redone only when the
                // state flips and not on every keystroke.
                if (isSearchForNumber != _isSearchNumber)
                {
                    _isSearchNumber = isSearchForNumber;

                    if (_isSearchNumber)
                    {
                        // In the number layout the clean button sits at the right edge. The
                        // make-call, directory and add-to-board buttons each sit left of the
                        // previous one, one button width further left.
                        pbSearchClean.Left = pnSearchTop.Width - _MinimumPbRightWidht;
                        pbSearchMakeCall.Left = pbSearchClean.Left - pbSearchClean.Width;
                        pbSearchInDirectory.Left = pbSearchMakeCall.Left - pbSearchMakeCall.Width;
                        pbSearchAddToBoard.Left = pbSearchInDirectory.Left - pbSearchInDirectory.Width;
                        // The text box is narrower in the number layout because two more buttons
                        // are shown.
                        tbSearchText.Width = pnSearchTop.Width - 114;
                        pbSearchMakeCall.Show();
                        pbSearchAddToBoard.Show();
                    }
                    else
                    {
                        pbSearchMakeCall.Hide();
                        pbSearchAddToBoard.Hide();

                        pbSearchClean.Left = pnSearchTop.Width - _MinimumPbRightWidht;
                        pbSearchInDirectory.Left = pbSearchClean.Left - pbSearchClean.Width;
                        tbSearchText.Width = pnSearchTop.Width - 74;
                    }
                }
                // This check runs on every call, so it hides the add-to-board button even after
                // the number layout above has shown it.
                if (Utils.getInstance().IsUCV11OrHigher())
                {
                    pbSearchAddToBoard.Hide();
                }
            }
        }
    }
}
