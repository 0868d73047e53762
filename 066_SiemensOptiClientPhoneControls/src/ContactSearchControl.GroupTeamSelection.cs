/*
 * Keeps the contact search control's group and team selection in step with its selection list, its
 * tabs and the favorites management component, and fills the contact list for whatever is
 * selected. A change from any of these sources is copied into m_selectedType and
 * m_selectedGroupId, mirrored to the other components, and followed by clearing the search and
 * raising OnContactSelectionChanged. The favorites path updates the shared order and hide lists,
 * then lets a timer run ValidateGroupTeamOrderList. That method repairs the lists against the
 * groups and teams in ContactManager, copies them to all three components and calls
 * HandleContactsGroupsTeamsBasedOnSelection to rebuild the selected contact ids and the header
 * panel. Each UI change goes through helpers that re-post themselves with BeginInvoke when called
 * off the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Base.Contacts;
using static Siemens.Windows.Forms.Utils;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base.UserProfiles;
using UserControl = System.Windows.Forms.UserControl;
using Label = System.Windows.Forms.Label;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactSearchControl : UserControl
    {
        #region Private members

        /// <summary>
        /// Reading Control.Handle forces the window handle of this control and each listed child to
        /// be created on the calling thread. The InvokeRequired checks in the helpers below return
        /// false while no handle exists, so creating the handles first lets those checks marshal
        /// correctly.
        /// </summary>
        private void CreateHandles()
        {
            IntPtr handle = this.Handle;

            handle = this.contactBoard.Handle;
            handle = this.lbGroupTeamName.Handle;
            handle = this.lbGroupTeamType.Handle;
            handle = this.lbSearchInDirectory.Handle;
            handle = this.lbGroupTeamSelection.Handle;
            handle = this.pnGroupTeam.Handle;
            handle = this.pnGroupTeamSelection.Handle;
            handle = this.pnLogo.Handle;
            handle = this.pnSearchTop.Handle;
            handle = this.pnSearchResult.Handle;
            handle = this.pbLeft.Handle;
            handle = this.pbRight.Handle;
            handle = this.pbLogo.Handle;
            handle = this.pbGroupTeamSelection.Handle;
            handle = this.pbGroupMakeCall.Handle;
            handle = this.pbGroupHamburger.Handle;
            handle = this.pbGroupAddToBoard.Handle;
            handle = this.pbSearchClean.Handle;
            handle = this.pbSearchInDirectory.Handle;
            handle = this.pbTeamGroup.Handle;
            handle = this.tbSearchText.Handle;
            handle = this.pbVerticalDots.Handle;
            handle = this.lbSearchOrDial.Handle;
            handle = this.pbGroupAddToBoardSmall.Handle;
            handle = this.pbGroupMakeCallSmall.Handle;
            handle = this.hamburgerSmall.Handle;
            handle = this.lbNoResultsFoundText.Handle;
            handle = this.lbOutlookContactsText.Handle;

            // Each read overwrites the same variable, so only the last handle read
            // (lbOutlookContactsText) decides which trace line is written.
            if (handle != IntPtr.Zero)
            {
                Trace.WriteLine("ContactSearchControl, All handles were created.");
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, CreateHandles failed.");
            }
        }

        #endregion

        /// <summary>
        /// Stores the selection and passes it to _groupTeamSelection only; unlike the event
        /// handlers below it does not clear the search, raise OnContactSelectionChanged or rebuild
        /// the contact list.
        /// </summary>
        public void InitializeContactListSelection(SelectionType selectedType, string selectedGroupId)
        {
            m_selectedType = selectedType;
            m_selectedGroupId = selectedGroupId;
            _groupTeamSelection.InitializeSelection(selectedType, selectedGroupId);
        }

        private void contactBoard_ClickCloseEvent(object sender, EventArgs e)
        {
            // Non-mouse events (for example a keyboard activation) have no button, so they are
            // treated like a left click; right and middle clicks are ignored.
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if ((mouseEvent == null) || (mouseEvent.Button == MouseButtons.Left))
            {
                ChangeControlsVisibleProperty(false, true, this.contactBoard);
                // The control collapses only when no group or team selection has been applied yet;
                // otherwise the group or team header still needs the space.
                if (m_eLastSelectedType == SelectionType.None)
                {
                    OnContactSelectionChanged(ResizeType.Collapse);
                }
            }
        }

        private void GroupTeamSelectionChanged(object sender, EventArgs e)
        {
            // The new selection is copied into the fields before SearchCleanResult and
            // OnContactSelectionChanged run, so any of them that reads these fields sees the new
            // values.
            m_selectedType = _groupTeamSelection.SelectedType;
            m_selectedGroupId = _groupTeamSelection.SelectedGroupId;
            SearchCleanResult();

            OnContactSelectionChanged(ShouldCollapseOrExpand());

            // update order for new selected Group/Team
            _groupTeamTabSelection.UpdateTabs(m_selectedGroupId, false);
        }

        private void GroupTeamTabSelectionChanged(object sender, EventArgs e)
        {
            // Direct cast: an event raised with any other EventArgs type throws
            // InvalidCastException here.
            GroupTeamTabEventArgs args = (GroupTeamTabEventArgs)e;

            m_selectedType = args.type;
            m_selectedGroupId = args.id;
            // Pushes the tab's choice back into the selection component so both show the same
            // item; the tabs themselves are not updated again here, unlike the selection-list
            // handler above.
            _groupTeamSelection.InitializeSelection(m_selectedType, m_selectedGroupId);
            SearchCleanResult();

            OnContactSelectionChanged(ShouldCollapseOrExpand());
        }

        /// <summary>
        /// Replaces the contents of the existing lists rather than the list objects, so other
        /// holders of these lists see the change. Nothing is checked or sent to the other
        /// components here; ValidateGroupTeamOrderList does that. A null argument throws in the
        /// foreach.
        /// </summary>
        public void setGroupTeamOrderList(List<string> orderList, List<string> hideList)
        {
            m_GroupTeamOrderList.Clear();
            foreach(string id in orderList) m_GroupTeamOrderList.Add(id);

            m_GroupTeamHideList.Clear();
            foreach(string hideId in hideList) m_GroupTeamHideList.Add(hideId);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set, so the UI work that follows relies on the InvokeRequired paths of the helpers.
        /// </summary>
        private void UpdateGroupTeamTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, UpdateGroupTeamTimer_Elapsed()");
            ValidateGroupTeamOrderList();

            _groupTeamTabSelection.UpdateTabs(m_selectedGroupId, true);
        }

        private void managementFavorites_ClickEvent(object sender, EventArgs e)
        {
            // The management component's lists become the new source of truth; they are only
            // checked later, when the timer fires.
            m_GroupTeamOrderList.Clear();
            m_GroupTeamHideList.Clear();

            foreach (string id in _managementFavorites.GroupTeamOrderList) m_GroupTeamOrderList.Add(id);
            foreach (string id in _managementFavorites.GroupTeamHideList) m_GroupTeamHideList.Add(id);

            m_updateGroupTeamTimer.Start();
            // Setting Interval on a timer that is already running restarts its countdown, so the
            // first Elapsed comes about 500 ms after this call.
            m_updateGroupTeamTimer.Interval = 500;
        }

        public void ValidateGroupTeamOrderList()
        {
            // Repairs the order and hide lists against the current groups and teams. Example:
            // order [G1, X, All], hide [X], groups {G1, G2}, teams {T1}. X is unknown, so it
            // leaves both lists, giving [G1, All]. HandyContacts is missing and All is last, so it
            // is appended: [G1, All, Handy]. G2 and T1 are then appended: [G1, All, Handy, G2,
            // T1].
            Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - Enter");

            // Create dictionary of Groups and Teams
            Dictionary<string, UCGroup> idGroups = new Dictionary<string, UCGroup>();
            Dictionary<string, UCGroup> idTeams = new Dictionary<string, UCGroup>();
            List<string> excludedIds = new List<string>();
            // Dictionary.Add throws ArgumentException if two groups, or two teams, share a
            // GroupId. A group and a team with the same id do not clash, because they go into
            // separate dictionaries.
            foreach (UCGroup group in ContactManager.UCGroups.Groups) idGroups.Add(group.GroupId, group);
            foreach (UCGroup team in ContactManager.UCTeams.Groups) idTeams.Add(team.GroupId, team);

            // remove ids that are not valid groups or teams from order list
            foreach (string idFavorite in m_GroupTeamOrderList)
            {
                // The three fixed ids are always kept, even though no group or team has them.
                if (
                   idFavorite != _idAll &&
                   idFavorite != _idNone &&
                   idFavorite != _idHandyContacts &&
                   !idGroups.ContainsKey(idFavorite) &&
                   !idTeams.ContainsKey(idFavorite)
                   ) excludedIds.Add(idFavorite);
            }

            // Removal happens after the scan because changing a List inside a foreach over it
            // throws InvalidOperationException. List.Remove drops only the first occurrence, so a
            // duplicated invalid id leaves later copies behind.
            foreach (string idExcluded in excludedIds)
            {
                Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - exclude Id from order list: " + idExcluded);
                m_GroupTeamOrderList.Remove(idExcluded);
                m_GroupTeamHideList.Remove(idExcluded);
            }

            // add id all if not in favorites
            if (!m_GroupTeamOrderList.Contains(_idAll))
            {
                m_GroupTeamOrderList.Add(_idAll);
            }

            // add handy contacts if not in favorites
            if (!m_GroupTeamOrderList.Contains(_idHandyContacts))
            {
                // A missing HandyContacts entry is placed directly after All. When All is last,
                // Add and Insert at Count give the same result.
                int idAllIndex = m_GroupTeamOrderList.IndexOf(_idAll);
                if (idAllIndex + 1 == m_GroupTeamOrderList.Count) m_GroupTeamOrderList.Add(_idHandyContacts);
                else m_GroupTeamOrderList.Insert(idAllIndex + 1, _idHandyContacts);
            }

            // add missing ids if not in favorites
            foreach (UCGroup group in idGroups.Values)
            {
                // Known groups and then teams that the order list lacks are appended at the end.
                // Their order among themselves follows Dictionary enumeration, which has no
                // documented order.
                if (!m_GroupTeamOrderList.Contains(group.GroupId))
                {
                    Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - Add Group '" + group.DisplayName + "' to order");
                    m_GroupTeamOrderList.Add(group.GroupId);
                }
            }

            foreach (UCGroup team in idTeams.Values)
            {
                if (!m_GroupTeamOrderList.Contains(team.GroupId))
                {
                    Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - Add Team '" + team.DisplayName + "' to order");
                    m_GroupTeamOrderList.Add(team.GroupId);
                }
            }

            // All three components receive the same sequence of ids, in the order of
            // m_GroupTeamOrderList.
            _groupTeamSelection.GroupTeamOrderList.Clear();
            _groupTeamTabSelection.GroupTeamOrderList.Clear();
            _managementFavorites.GroupTeamOrderList.Clear();
            foreach (string id in m_GroupTeamOrderList)
            {
                _groupTeamSelection.GroupTeamOrderList.Add(id);
                _groupTeamTabSelection.GroupTeamOrderList.Add(id);
                _managementFavorites.GroupTeamOrderList.Add(id);
            }

            // The hide list is mirrored the same way. Ids removed as invalid above are already
            // gone from it.
            _groupTeamSelection.GroupTeamHideList.Clear();
            _groupTeamTabSelection.GroupTeamHideList.Clear();
            _managementFavorites.GroupTeamHideList.Clear();
            foreach (string id in m_GroupTeamHideList)
            {
                _groupTeamSelection.GroupTeamHideList.Add(id);
                _groupTeamTabSelection.GroupTeamHideList.Add(id);
                _managementFavorites.GroupTeamHideList.Add(id);
            }

            // check if group team selection is hidden or was removed 
            if (m_GroupTeamHideList.Contains(m_selectedGroupId) || !m_GroupTeamOrderList.Contains(m_selectedGroupId))
            {
                // select the first id that is not hidden
                foreach (string idCheck in m_GroupTeamOrderList)
                {
                    // Runs when the current id is hidden or no longer in the order list, and picks
                    // the first id in order that is not hidden. If every id is hidden, nothing is
                    // picked and the old selection stays.
                    if (!m_GroupTeamHideList.Contains(idCheck))
                    {
                        // The last applied selection is cleared so that
                        // HandleContactsGroupsTeamsBasedOnSelection sees a change and rebuilds the
                        // list.
                        m_sLastSelectedGroupId = "";
                        m_eLastSelectedType = SelectionType.None;

                        m_selectedGroupId = idCheck;
                        // HandyContacts is chosen only when UCHandyContacts has at least one
                        // entry. Otherwise the id stays _idHandyContacts but the type falls
                        // through to All, unless a group or team has that id.
                        if (m_selectedGroupId == _idAll) m_selectedType = SelectionType.All;
                        else if (m_selectedGroupId == _idHandyContacts && UCHandyContacts.getInstance().Contacts.Count > 0) m_selectedType = SelectionType.HandyContacts;
                        else if (idGroups.ContainsKey(idCheck)) m_selectedType = SelectionType.Group;
                        else if (idTeams.ContainsKey(idCheck)) m_selectedType = SelectionType.Team;
                        else m_selectedType = SelectionType.All;

                        break;
                    }

                    // Written once for each hidden id skipped. It prints m_selectedGroupId as it
                    // is at that moment, before a replacement is chosen.
                    Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - current id was hidden or removed. Show new id: " + m_selectedGroupId);
                }
            }

            // clean up
            idGroups.Clear();
            idTeams.Clear();

            // The list is rebuilt for the repaired selection before listeners are told to resize.
            HandleContactsGroupsTeamsBasedOnSelection();

            // update all
            OnContactSelectionChanged(ShouldCollapseOrExpand());

            Trace.WriteLine("ContactSearchControl, ValidateGroupTeamOrderList - Leave");
        }

        // HandleContactsGroupsTeamsBasedOnSelection(false)
        // called on change on group and team selection (update list and tabs)
        // HandleContactsGroupsTeamsBasedOnSelection(true)
        // called once a search starts to remove group and tab selection button state

        private void HandleContactsGroupsTeamsBasedOnSelection(bool searching = false)
        {
            // searching defaults to false, which is how ValidateGroupTeamOrderList calls it.
            Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection searching: " + searching.ToString()
                + ", groupId: " + m_selectedGroupId);

            // While searching, the labels and list check state are cleared. The header panel is
            // hidden only on the first searching call and only for a group, team, HandyContacts or
            // None selection. The early return skips the list rebuild below.
            if (searching) 
            {
                ChangeLabelTextProperty(string.Empty, this.lbGroupTeamSelection);
                ChangeLabelTextProperty(string.Empty, this.lbSearchOrDial);
                _groupTeamSelection.UnchecktList();

                // if not already searching and All is not selected
                if (!m_bIsSearching && m_selectedType != SelectionType.All)
                {
                    // -> uncheck last selected team/group in tabs and then hide tab elements
                    _groupTeamTabSelection.UpdateTabs(m_selectedGroupId, false);
                    ChangeControlsVisibleProperty(false, true, this.pnGroupTeam);
                    RepositionControls(); 
                }
                m_bIsSearching = searching;
                return;
            }

            string groupId = m_selectedGroupId;
            // A concrete group or team id with an empty search box forces the last applied type to
            // None. This makes the rebuild condition below true, and it also makes each case's
            // "type changed" check true, so the selected contacts are always reloaded.
            if (   !string.IsNullOrEmpty(groupId)
                && m_selectedType != SelectionType.All
                && string.IsNullOrEmpty(tbSearchText.Text.Trim()))

            {
                Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection force reset initial group status.");
                m_eLastSelectedType = SelectionType.None;
            }

            // check for additional temporary team contacts and remove them from internally search contacts
            if (_listAdditionalTeamContacts.Count > 0)
            {
                Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection - Clean temporary team contacts: " + _listAdditionalTeamContacts.Count);
                foreach (string id in _listAdditionalTeamContacts)
                {
                    lock (_dictMyContacts)
                    {
                        if (_dictMyContacts.ContainsKey(id))
                        {
                            _dictMyContacts.Remove(id);
                        }
                    }
                }
                _listAdditionalTeamContacts.Clear();
            }

            // fill contact list view
            if (!(!m_bIsSearching && m_eLastSelectedType == m_selectedType && m_sLastSelectedGroupId == groupId) || _threadLoadServices.IsAlive)
            {
                // selection changed, update the list
                switch (m_selectedType)
                {
                    // The switch runs when the previous call was searching, when the type or id
                    // differs from the last applied one, or while _threadLoadServices is alive.
                    // Example: last applied Group G1, now Group G1, not searching and the thread
                    // finished, so nothing is rebuilt and only m_bIsSearching is stored.
                    case SelectionType.All:
                        m_sCurrentContactSelection = _idAll;

                        this.lbSearchOrDial.Padding = new Padding(0);

                        // The selected ids are reloaded only when the type changed or the total
                        // contact count moved. For example, a stable list of 240 contacts is not
                        // reloaded on a repeated All.
                        if (m_eLastSelectedType != m_selectedType || _currentContactListCount != ContactManager.Contacts.Items.Length)
                        {
                            SetDictPrivateSelectedContacts(ContactManager.Contacts.Items);
                            _currentContactListCount = ContactManager.Contacts.Items.Length;
                        }
                        ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                        if (_isAutoHideSearch) 
                        {
                            ChangeControlsVisibleProperty(false, false, this.pbGroupAddToBoardSmall);
                            ChangeControlsVisibleProperty(false, false, this.hamburgerSmall);
                            ChangeControlsVisibleProperty(false, false, this.pbGroupMakeCallSmall); 
                        }
                        break;
                    case SelectionType.HandyContacts:
                    {

                        // The list comes from UCHandyContacts, or from Utils.GetHandyContacts when
                        // IsToSearchContacts is true. Only the first dictionary value is used as
                        // the contact list.
                        Dictionary<string, IList<Contact>> contactsList = UCHandyContacts.getInstance().Contacts;
                        if (Utils.getInstance().IsToSearchContacts())
                        {
                            contactsList = Utils.getInstance().GetHandyContacts();
                        }

                        string handyContactsTitle = String.Empty;
                        List <Contact> handyContacts = null;
                        if (contactsList != null && contactsList.Count > 0)
                        {
                            handyContactsTitle = userProfiles.HandyContactsTitle;
                            handyContacts = new List<Contact>(contactsList.Values.First());
                        }

                        // If there are no lists or the profile title is empty, only a trace is
                        // written. The panel, labels and m_sCurrentContactSelection keep their
                        // earlier state.
                        if (handyContacts != null && !String.IsNullOrEmpty(handyContactsTitle))
                        {
                            m_sCurrentContactSelection = _idHandyContacts;
                            this.lbSearchOrDial.Padding = new Padding(0);

                            if (m_eLastSelectedType != m_selectedType || _currentContactListCount != handyContacts.Count)
                            {
                                // Each contact whose ExternalId is not yet in _dictMyContacts is
                                // added and recorded in _listAdditionalTeamContacts, so the
                                // cleanup above removes it on the next rebuild.
                                foreach (Contact handyContact in handyContacts)
                                {
                                    lock (_dictMyContacts)
                                    {
                                        if (!_dictMyContacts.ContainsKey(handyContact.ExternalId))
                                        {
                                            Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection - Add temporary handyContact: " + handyContact.FullName);
                                            AddDictMyContacts(handyContact);
                                            _listAdditionalTeamContacts.Add(handyContact.ExternalId);
                                        }
                                    }
                                    // The sort sits inside the loop, so once any temporary contact
                                    // exists it runs after every remaining contact, up to once per
                                    // contact.
                                    if (_listAdditionalTeamContacts.Count > 0 )
                                        SortDictMyContacts();
                                }
                                SetDictPrivateSelectedContacts(handyContacts.ToArray());
                                _currentContactListCount = handyContacts.Count;
                            }

                            // In auto-hide mode the large panel is hidden and 55 pixels of right
                            // padding are kept on lbSearchOrDial. Unlike Group and Team, the small
                            // action buttons stay hidden for HandyContacts.
                            if (_isAutoHideSearch)
                            {
                                ChangeControlsVisibleProperty(false, false, this.pbGroupAddToBoardSmall);
                                ChangeControlsVisibleProperty(false, false, this.hamburgerSmall);
                                ChangeControlsVisibleProperty(false, false, this.pbGroupMakeCallSmall);
                                ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                                this.lbSearchOrDial.Padding = new Padding(0,0,55,0);
                            }
                            else
                                ChangeControlsVisibleProperty(true, false, this.pnGroupTeam);
                            // The name label shows the title with the count, for example a title
                            // with 7 contacts gives "Title (7)".
                            ChangeLabelTextProperty(handyContactsTitle + " (" + handyContacts.Count + ")", this.lbGroupTeamName);
                            ChangeLabelTextProperty(handyContactsTitle, this.lbGroupTeamType);
                            ChangedToolTip(ttCallGroupTeam, this.pbGroupMakeCall, l_sCallGroup);
                            GroupTeam_MouseEnterLeave(this, EventArgs.Empty);

                            // The picture uses at most four contact images, taken in DisplayName
                            // order and skipping contacts with no image. Example: with six
                            // contacts where the second has no image, images 1, 3, 4 and 5 are
                            // used.
                            List<Contact> sortedList = new List<Contact>(handyContacts.ToArray());
                            List<Image> imagelist = new List<Image>();

                            sortedList = sortedList.OrderBy(x => x.DisplayName).ToList<Contact>();
                            foreach (Contact contact in sortedList)
                            {
                                if (contact.Image != null) imagelist.Add(contact.Image);
                                if (imagelist.Count >= 4) break;
                            }
                            Image image = Utils.getInstance().CreateMosaic(imagelist);
                            // Invoke blocks until the UI thread has set the image, unlike the
                            // BeginInvoke helpers below.
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)delegate ()
                                {
                                    this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                                });
                            }
                            else
                            {
                                this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                            }
                        }
                        else
                        {
                            // this should not happen
                            Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection - Invalid HandleContacts list: <" + handyContactsTitle + ">");
                        }
                    }
                    break;
                    case SelectionType.Group:
                        String groupName = String.Empty;
                        // GetGroup may return null for an id that no longer exists. Then the panel
                        // and small buttons are hidden and m_sCurrentContactSelection becomes an
                        // empty string.
                        UCGroup contactGroup = ContactManager.UCGroups.GetGroup(groupId);

                        if (contactGroup != null)
                        {
                            groupName = contactGroup.DisplayName;
                            // The reload happens only on a type change or a changed member count,
                            // as for All.
                            if (m_eLastSelectedType != m_selectedType || _currentContactListCount != contactGroup.Contacts.Length)
                            {
                                SetDictPrivateSelectedContacts(contactGroup.Contacts);
                                _currentContactListCount = contactGroup.Contacts.Length;
                            }

                            if(_isAutoHideSearch)
                            {
                                ChangeControlsVisibleProperty(true, false, this.pbGroupAddToBoardSmall);
                                ChangeControlsVisibleProperty(true, false, this.hamburgerSmall);
                                ChangeControlsVisibleProperty(true, false, this.pbGroupMakeCallSmall);
                                ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                                this.lbSearchOrDial.Padding = new Padding(0, 0, 55, 0);
                            }
                            else                            
                                ChangeControlsVisibleProperty(true, false, this.pnGroupTeam);
                            // Shows the group name with its member count, for example "G1 (12)".
                            // Type label and tooltip use the group texts.
                            ChangeLabelTextProperty(groupName + " (" + contactGroup.Contacts.Length + ")", this.lbGroupTeamName);
                            ChangeLabelTextProperty(l_sGroup, this.lbGroupTeamType);
                            ChangedToolTip(ttCallGroupTeam, this.pbGroupMakeCall, l_sCallGroup);
                            GroupTeam_MouseEnterLeave(this, EventArgs.Empty);

                            // The same first-four-images rule as for HandyContacts builds the
                            // group picture.
                            List<Contact> sortedList = new List<Contact>(contactGroup.Contacts);
                            List<Image> imagelist = new List<Image>();

                            sortedList = sortedList.OrderBy(x => x.DisplayName).ToList<Contact>();
                            foreach (Contact contact in sortedList)
                            {
                                if (contact.Image != null) imagelist.Add(contact.Image);
                                if (imagelist.Count >= 4) break;
                            }
                            Image image = Utils.getInstance().CreateMosaic(imagelist);
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)delegate () 
                                {
                                    this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                                });
                            }
                            else
                            { 
                                this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                            }
                        }
                        else
                        {
                            //this should not happen
                            ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                            if (_isAutoHideSearch)
                            {
                                ChangeControlsVisibleProperty(false, false, this.pbGroupAddToBoardSmall);
                                ChangeControlsVisibleProperty(false, false, this.hamburgerSmall);
                                ChangeControlsVisibleProperty(false, false, this.pbGroupMakeCallSmall);
                            }
                        }
                        m_sCurrentContactSelection = groupName;
                        break;
                    // None clears the selection. Passing null to SetDictPrivateSelectedContacts
                    // leaves an empty id list, and the count is reset to 0.
                    case SelectionType.None:
                        m_sCurrentContactSelection = _idNone;
                        _currentContactListCount = 0;
                        this.lbSearchOrDial.Padding = new Padding(0);
                        SetDictPrivateSelectedContacts(null);
                        ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                        if (_isAutoHideSearch)
                        {
                            ChangeControlsVisibleProperty(false, false, this.pbGroupAddToBoardSmall);
                            ChangeControlsVisibleProperty(false, false, this.hamburgerSmall);
                            ChangeControlsVisibleProperty(false, false, this.pbGroupMakeCallSmall);
                        }
                        break;
                    case SelectionType.Team:
                        String teamName = String.Empty;
                        // Teams are looked up in UCTeams rather than UCGroups. A missing team is
                        // handled like a missing group.
                        UCGroup contactTeam = ContactManager.UCTeams.GetGroup(groupId);
                        if (contactTeam != null)
                        {
                            teamName = contactTeam.DisplayName;

                            if (m_eLastSelectedType != m_selectedType || _currentContactListCount != contactTeam.Contacts.Length)
                            {
                                // Team members that are not personal contacts are added to
                                // _dictMyContacts temporarily and tracked for removal, as for
                                // HandyContacts, so the search below can find them.
                                foreach (Contact contact in contactTeam.Contacts)
                                {
                                    lock (_dictMyContacts)
                                    {
                                        if (!_dictMyContacts.ContainsKey(contact.ExternalId))
                                        {
                                            Trace.WriteLine("ContactSearchControl, HandleContactsGroupsTeamsBasedOnSelection - Add temporary team contact: " + contact.FullName);
                                            AddDictMyContacts(contact);
                                            _listAdditionalTeamContacts.Add(contact.ExternalId);
                                        }
                                    }
                                    if(_listAdditionalTeamContacts.Count > 0)
                                        SortDictMyContacts();
                                }
                                SetDictPrivateSelectedContacts(contactTeam.Contacts);
                                _currentContactListCount = contactTeam.Contacts.Length;
                            }

                            if (_isAutoHideSearch)
                            {
                                ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                                ChangeControlsVisibleProperty(true, false, this.pbGroupAddToBoardSmall);
                                ChangeControlsVisibleProperty(true, false, this.hamburgerSmall);
                                ChangeControlsVisibleProperty(true, false, this.pbGroupMakeCallSmall);
                                this.lbSearchOrDial.Padding = new Padding(0, 0, 55, 0);
                            }
                            else
                                ChangeControlsVisibleProperty(true, false, this.pnGroupTeam);
                            // Shows the team name with its member count and uses the team texts
                            // for the type label and call tooltip.
                            ChangeLabelTextProperty(teamName + " (" + contactTeam.Contacts.Length + ")", this.lbGroupTeamName);
                            ChangeLabelTextProperty(l_sTeam, this.lbGroupTeamType);
                            ChangedToolTip(ttCallGroupTeam, this.pbGroupMakeCall, l_sCallTeam);
                            GroupTeam_MouseEnterLeave(this, EventArgs.Empty);

                            // The team picture is built from member ids rather than images.
                            // Members with an empty ExternalId are left out.
                            List<string> contactIds = new List<string>();
                            foreach (Contact contact in contactTeam.Contacts) if (!String.IsNullOrEmpty(contact.ExternalId)) contactIds.Add(contact.ExternalId);
                            Image image = Utils.getInstance().MosaicImageByContactId(contactIds, true);
                            if(this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)delegate ()
                                {
                                    this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                                });
                            }
                            else
                            { 
                                this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(image);
                            }
                        }
                        else
                        {
                            ChangeControlsVisibleProperty(false, false, this.pnGroupTeam);
                            if (_isAutoHideSearch)
                            {
                                ChangeControlsVisibleProperty(false, false, this.pbGroupAddToBoardSmall);
                                ChangeControlsVisibleProperty(false, false, this.hamburgerSmall);
                                ChangeControlsVisibleProperty(false, false, this.pbGroupMakeCallSmall);
                            }
                        }
                        m_sCurrentContactSelection = teamName;
                        break;
                    default:
                        break;
                }

                // update search if needed
                m_eLastSelectedType = m_selectedType;
                // The applied type and id are recorded so that an unchanged selection can be
                // skipped next time. The search is then re-run with the current box text, so the
                // results reflect the new selection.
                m_sLastSelectedGroupId = groupId;
                SearchPrivateContacts(tbSearchText.Text);
            } // else type did not change

            // The searching branch returned earlier, so the value stored here is always false.
            m_bIsSearching = searching;
        }

        /// <summary>
        /// Replaces the selected ids under the same lock other users of _listSelectedContacts take.
        /// null gives an empty list, and duplicate ExternalIds are kept as they are.
        /// </summary>
        private void SetDictPrivateSelectedContacts(Contact[] contacts)
        {
            lock (_listSelectedContacts)
            {
                _listSelectedContacts.Clear();
                if (contacts != null)
                {
                    foreach (Contact contact in contacts) _listSelectedContacts.Add(contact.ExternalId);
                }
            }
        }

        /// <summary>
        /// A null contact is ignored. Others are queued under a lock for a later release step.
        /// </summary>
        private void AddUserContactExToReleaseList(UserContactEx userContact)
        {
            if (userContact != null)
            {
                lock(_listUserContactExToBeReleased)
                {
                    _listUserContactExToBeReleased.Add(userContact);
                }
            }
        }

        #region HelperFunctions

        /// <summary>
        /// If called off the UI thread, the same call is posted with BeginInvoke and the method
        /// returns at once, so the change is applied later on the UI thread. On the UI thread the
        /// color is set directly.
        /// </summary>
        private void ChangeControlBackColorProperty(Color color, Control control)
        {
            if (this.InvokeRequired) // outgoing thread accesses (GUI-) control
            {
                this.BeginInvoke(new ChangeControlBackColorPropertyDelegate(this.ChangeControlBackColorProperty),
                    new object[] { color, control }); // call yourself by delegate
            }
            else // incoming thread accesses control
            {
                control.BackColor = color;
            }
        }

        /// <summary>
        /// Only controls whose Visible differs are changed. RepositionControls runs once, and only
        /// when something changed and reposition is true. Example: hiding an already hidden panel
        /// with reposition true does nothing. A null array changes nothing.
        /// </summary>
        private void ChangeControlsVisibleProperty(Boolean visible, Boolean reposition, params Control[] controls)
        {
            if (this.InvokeRequired) // outgoing thread accesses (GUI-) control
            {
                this.BeginInvoke(new ChangeControlsVisiblePropertyDelegate(this.ChangeControlsVisibleProperty),
                    new object[] { visible, reposition, controls }); // call yourself by delegate
            }
            else // incoming thread accesses control
            {
                Boolean dirty = false;
                if (controls != null)
                {
                    foreach (Control control in controls)
                    {
                        if (control.Visible != visible)
                        {
                            control.Visible = visible;
                            dirty = true;
                        }
                    }
                }
                if (dirty && reposition)
                {
                    RepositionControls();
                }
            }
        }

        /// <summary>
        /// The text is passed through CreateEllipsis with the Path format and the label's width
        /// before it is assigned, so the shown text can differ from the argument.
        /// </summary>
        private void ChangeLabelTextProperty(String text, Label label)
        {
            if (this.InvokeRequired) // outgoing thread accesses (GUI-) control
            {
                this.BeginInvoke(new ChangeLabelTextPropertyDelegate(this.ChangeLabelTextProperty),
                    new object[] { text, label }); // call yourself by delegate
            }
            else // incoming thread accesses control
            {
                string value = Siemens.Windows.Forms.Utils.CreateEllipsis(text, label, EllipsisFormat.Path, 0);
                label.Text = value;
            }
        }

        /// <summary>
        /// RemoveAll clears every tooltip this ToolTip holds, for all controls, before the one new
        /// text is set. ShowAlways lets it appear even when the form is not active.
        /// </summary>
        private void ChangedToolTip(ToolTip toolTip, Control control, String text)
        {
            if (this.InvokeRequired) 
            {
                this.BeginInvoke(new ChangedToolTipDelegate(this.ChangedToolTip),
                    new object[] { toolTip, control, text }); 
            }
            else 
            {
                toolTip.RemoveAll();
                toolTip.ShowAlways = true;
                toolTip.SetToolTip(control, text);
            }
        }

        #endregion
    }
}
