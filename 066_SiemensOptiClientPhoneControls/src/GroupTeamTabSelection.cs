/*
 * A WinForms strip of selectable tabs, one for the whole contact list, one optional for handy
 * contacts, and one for each group and team from ContactManager. UpdateTabs rebuilds a dictionary
 * of GroupTeamTab controls keyed by id, in the order given by GroupTeamOrderList and skipping ids
 * in GroupTeamHideList. PopulateResult then swaps those tabs into pnResult and disposes the
 * replaced ones. RepositionControls sizes the tabs evenly and shows left/right scroll buttons when
 * they don't fit. The dictionary, the release list and _tabIndex are shared by these steps, and
 * UpdateTabs must fill the first two before PopulateResult consumes them. Clicks and menu actions
 * on a tab are re-raised as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Timers;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Forms;

using Siemens.OptiClient.Plugins;
using Timer = System.Timers.Timer;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class GroupTeamTabSelection : UserControl
    {
        #region Properties

        /// <summary>
        /// Resolved from PluginManager on first access and cached in _userProfiles. UpdateTabs
        /// reads it only when there are handy contacts, so the service is not needed otherwise.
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

        public SelectionType SelectedType
        {
            get { return m_selectedType; }
            set { m_selectedType = value; }
        }

        /// <summary>
        /// Setting this does not refresh the tabs. UpdateTabs resets it to empty when no current
        /// tab has this id.
        /// </summary>
        public String SelectedGroupId
        {
            get { return m_selectedGroupId; }
            set { m_selectedGroupId = value; }
        }

        #endregion //Properties

        #region Members

        /// <summary>
        /// One-shot timer that debounces relayout. It is null when no delay is pending and is
        /// recreated on each restart. Its Elapsed runs on a thread-pool thread, which is why
        /// RepositionControls marshals itself to the UI thread.
        /// </summary>
        private Timer _tmrDelayRepositionControls;
        const int DelayedRepositionControlsTimeout = 500;

        private SelectionType m_selectedType = SelectionType.None;
        private String m_selectedGroupId = String.Empty;

        /// <summary>
        /// Width in pixels given to each tab. RepositionControls recomputes it on every layout, so
        /// the initial 150 only matters before the first layout.
        /// </summary>
        private int _delta = 150 ;
        /// <summary>
        /// Number of tabs scrolled off to the left when they don't all fit. The scroll buttons
        /// change it and RepositionControls clamps it.
        /// </summary>
        private int _tabIndex = 0;
        /// <summary>
        /// UpdateTabs rebuilds the tab set only while this is false. A rebuild sets it to true, and
        /// passing forceUpdate clears it again.
        /// </summary>
        private Boolean _initialized = false;

        /// <summary>
        /// Current tabs keyed by group, team or special id. PopulateResult adds them to the panel
        /// in this dictionary's enumeration order, and that order sets their left-to-right layout.
        /// </summary>
        readonly Dictionary<String, GroupTeamTab> m_groupTeamTabLabelDictionary = new Dictionary<String, GroupTeamTab>();
        /// <summary>
        /// Tabs dropped by a rebuild wait here until PopulateResult, on the UI thread, detaches
        /// their handlers and disposes them.
        /// </summary>
        readonly List<GroupTeamTab> _listGroupTeamTabToBeReleased = new List<GroupTeamTab>();
        IUserProfiles _userProfiles = null;

        /// <summary>
        /// Ids of the two tabs that come from no group or team list. They are matched against
        /// entries of GroupTeamOrderList and GroupTeamHideList.
        /// </summary>
        String _idAll = "All";
        String _idHandyContacts = "HandyContacts";

        private static readonly String lng_topic = "GroupTeamTabSelection";
        /// <summary>
        /// Localized texts, with the English fallback used when no translation is found.
        /// </summary>
        private static readonly String l_sMyContacs = Siemens.Runtime.Lng.GetString(lng_topic, "MyContacts.Text", "My Contacts");
        private static readonly String l_sOptionsText = Siemens.Runtime.Lng.GetString(lng_topic, "Options.Text", "Options");
        private static object m_objInstanceLock = new object();

        /// <summary>
        /// Display order and hidden ids, both by tab id. UpdateTabs reads them only during a
        /// rebuild, so edits take effect on the next UpdateTabs call with forceUpdate set.
        /// </summary>
        public List<String> GroupTeamOrderList = new List<String>();
        public List<String> GroupTeamHideList = new List<String>();

        #endregion //Members

        public GroupTeamTabSelection()
        {
            InitializeComponent();

            // Only the options button gets a tooltip. ShowAlways shows it even when the parent
            // form is inactive.
            tooltip.RemoveAll();
            tooltip.ShowAlways = true;
            tooltip.SetToolTip(pbVerticalDots, l_sOptionsText);
        }

        #region Events

        public event EventHandler GroupTeamTabMenu;
        /// <summary>
        /// Each raise helper reports subscriber exceptions through Failure.DoException rather than
        /// letting them unwind into the tab's event that triggered it.
        /// </summary>
        private void OnGroupTeamTabMenu(EventArgs e)
        {
            if (GroupTeamTabMenu != null)
            {
                try
                {
                    GroupTeamTabMenu?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        public event EventHandler GroupTeamTabSelectionChanged;
        /// <summary>
        /// Raised after a tab click has already updated SelectedType and SelectedGroupId. The args
        /// are the tab's GroupTeamTabEventArgs.
        /// </summary>
        private void OnGroupTeamTabSelectionChanged(EventArgs e)
        {
            if (GroupTeamTabSelectionChanged != null)
            {
                try
                {
                    GroupTeamTabSelectionChanged?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        public event EventHandler GroupTeamTabSelectionMakeCall;
        private void OnGroupTeamTabSelectionMakeCall(EventArgs e)
        {
            if (GroupTeamTabSelectionMakeCall != null)
            {
                try
                {
                    GroupTeamTabSelectionMakeCall?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        public event EventHandler GroupTeamTabSelectionAdd2Board;
        private void OnGroupTeamTabSelectionAdd2Board(EventArgs e)
        {
            if (GroupTeamTabSelectionAdd2Board != null)
            {
                try
                {
                    GroupTeamTabSelectionAdd2Board?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        public event EventHandler GroupTeamTabSelectionHamburger;
        private void OnGroupTeamTabSelectionHamburger(EventArgs e)
        {
            if (GroupTeamTabSelectionHamburger != null)
            {
                try
                {
                    GroupTeamTabSelectionHamburger?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        #endregion //Events

        #region Event Handlers

        /// <summary>
        /// Rebuilds the tabs if needed, then applies the selection. Example: the order list holds
        /// G2 then All, the groups are G1 and G2, the team is T1, nothing is hidden and handy
        /// contacts are empty. The tabs come out as G2, My Contacts, G1, T1.
        /// </summary>
        internal void UpdateTabs(String selectedGroupId, Boolean forceUpdate = false)
        {
            m_selectedGroupId = selectedGroupId;
            if( forceUpdate )
                _initialized = false;
            // Without both group and team lists the existing tabs are kept, but the selection is
            // still validated and applied below.
            if (!_initialized && ContactManager.UCGroups.Groups != null && ContactManager.UCTeams.Groups != null)
            {
                _initialized = true;
                Dictionary<String, UCGroup> dicGroups = new Dictionary<String, UCGroup>();
                Dictionary<String, UCGroup> dicTeams = new Dictionary<String, UCGroup>();

                //HandyContacts check if to use search results
                var handyContacts = UCHandyContacts.getInstance().Contacts;
                // While a contact search is active, the handy contacts tab shows the search
                // results in place of the stored handy contacts.
                if (Utils.getInstance().IsToSearchContacts())
                {
                    handyContacts = Utils.getInstance().GetHandyContacts();
                }

                String handyContactsTitle = string.Empty;
                int count = 0;
                // An empty or null collection leaves the title empty, and an empty title
                // suppresses the handy contacts tab in both places it could be added. The count
                // shown is the Count of the collection's first value.
                if ( handyContacts != null && handyContacts.Count > 0)
                {
                    handyContactsTitle = userProfiles.HandyContactsTitle;
                    count = handyContacts.Values.First().Count;
                }

                // Old tabs are not disposed here because this may run off the UI thread. They are
                // handed to PopulateResult through the release list.
                foreach ( GroupTeamTab tab in m_groupTeamTabLabelDictionary.Values)
                    _listGroupTeamTabToBeReleased.Add(tab);
                m_groupTeamTabLabelDictionary.Clear();

                // GroupIds must be unique within each list, because Dictionary.Add throws on a
                // duplicate key.
                foreach (UCGroup group in ContactManager.UCGroups.Groups)
                    dicGroups.Add(group.GroupId, group);

                foreach (UCGroup team in ContactManager.UCTeams.Groups)
                    dicTeams.Add(team.GroupId, team);

                // First pass places ids in the preferred order. Every matched group or team is
                // removed from its dictionary, hidden or not, so the fallback passes below neither
                // repeat it nor show a hidden one. An id present as both group and team is taken
                // as a group here, and the team is appended later.
                foreach (String key in GroupTeamOrderList)
                {
                    if (key == _idAll)
                    {
                        if (!GroupTeamHideList.Contains(key))
                        {
                            AddGroupTeamTab(l_sMyContacs, SelectionType.All, _idAll, ContactManager.Contacts.Items.Length);
                        }
                    }
                    else if (key == _idHandyContacts)
                    {
                        if (!String.IsNullOrEmpty(handyContactsTitle) && !GroupTeamHideList.Contains(key))
                        {
                            AddGroupTeamTab(handyContactsTitle, SelectionType.HandyContacts, _idHandyContacts, count);
                        }
                    }
                    else if (dicGroups.ContainsKey(key))
                    {
                        if (!GroupTeamHideList.Contains(key))
                        {
                            UCGroup group = null;
                            dicGroups.TryGetValue(key, out group);
                            AddGroupTeamTab(group.DisplayName, SelectionType.Group, group.GroupId, group.Contacts.Length);
                        }
                        dicGroups.Remove(key);
                    }
                    else if (dicTeams.ContainsKey(key))
                    {
                        if (!GroupTeamHideList.Contains(key))
                        {
                            UCGroup team = null;
                            dicTeams.TryGetValue(key, out team);
                            AddGroupTeamTab(team.DisplayName, SelectionType.Team, team.GroupId, team.Contacts.Length);
                        }
                        dicTeams.Remove(key);
                    }
                }

                // Anything the order list did not place is appended after it: My Contacts, then
                // handy contacts, then the remaining groups, then the remaining teams, each still
                // subject to the hide list.
                if (!m_groupTeamTabLabelDictionary.ContainsKey(_idAll) && !GroupTeamHideList.Contains(_idAll))
                {
                    Trace.WriteLine("GroupTeamSelection, HandleGroupsTeams - Add 'MyContact' to order");
                    AddGroupTeamTab(l_sMyContacs, SelectionType.All, _idAll, ContactManager.Contacts.Items.Length);
                }
                if (!String.IsNullOrEmpty(handyContactsTitle) && !m_groupTeamTabLabelDictionary.ContainsKey(_idHandyContacts) && !GroupTeamHideList.Contains(_idHandyContacts))
                {
                    Trace.WriteLine("GroupTeamSelection, HandleGroupsTeams - Add 'HandyContacts' to order");
                    AddGroupTeamTab(handyContactsTitle, SelectionType.HandyContacts, _idHandyContacts, count);
                }
                foreach (UCGroup group in dicGroups.Values)
                {
                    if (GroupTeamHideList.Contains(group.GroupId)) continue;
                    Trace.WriteLine("GroupTeamSelection, HandleGroupsTeams - Add Group '" + group.DisplayName + "' to order");
                    AddGroupTeamTab(group.DisplayName, SelectionType.Group, group.GroupId, group.Contacts.Length);
                }
                dicGroups.Clear();
                foreach (UCGroup team in dicTeams.Values)
                {
                    if (GroupTeamHideList.Contains(team.GroupId)) continue;
                    Trace.WriteLine("GroupTeamSelection, HandleGroupsTeams - Add Team '" + team.DisplayName + "' to order");
                    AddGroupTeamTab(team.DisplayName, SelectionType.Team, team.GroupId, team.Contacts.Length);
                }
                dicTeams.Clear();

                PopulateResult();
            }
            // The selection is checked against the rebuilt tabs, so a removed group or team ends
            // up with no tab highlighted.
            if (!m_groupTeamTabLabelDictionary.ContainsKey(m_selectedGroupId))
                m_selectedGroupId = String.Empty;

            GroupTeamTabSetState();
        }

        #endregion //Event Handlers
        #region Delegates

        /// <summary>
        /// Delegates for re-invoking the methods below on the UI thread.
        /// </summary>
        private delegate void AddGroupTeamTabDelegate(String name, SelectionType type, String id, int count);
        private delegate void GroupTeamTabSetStateDelegate();
        private delegate void PopulateResultDelegate();
        private delegate void RepositionControlsDelegate();

        #endregion //Delegates

        #region Methods

        /// <summary>
        /// Clears the panel first so released tabs are detached before they are disposed. Their
        /// handlers are removed so a disposed tab cannot raise events into this control. When
        /// called off the UI thread it queues itself with BeginInvoke, so the caller returns before
        /// the panel changes.
        /// </summary>
        private void PopulateResult()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PopulateResultDelegate(PopulateResult));
                return;
            }

            pnResult.Controls.Clear();

            foreach (GroupTeamTab ut in _listGroupTeamTabToBeReleased)
            {
                ut.ClickEvent -= GroupTeamTab_ClickEvent;
                ut.HamburgerEvent -= GroupTeamTab_HamburgerEvent;
                ut.MakeCallEvent -= GroupTeamTab_MakeCallEvent;
                ut.Add2BoardEvent -= GroupTeamTab_Add2BoardEvent;
                ut.Dispose();
            }
            _listGroupTeamTabToBeReleased.Clear();

            try
            {
                foreach (GroupTeamTab groupTeamLabel in m_groupTeamTabLabelDictionary.Values)
                {
                    pnResult.Controls.Add(groupTeamLabel);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GroupTeamTabSelection, PopulateResult catch:" + ex.Message);
            }

            RepositionControls();
       
        }

        /// <summary>
        /// Each tab decides from the selected id whether it shows as selected. An empty id leaves
        /// every tab unselected.
        /// </summary>
        private void GroupTeamTabSetState()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new GroupTeamTabSetStateDelegate(GroupTeamTabSetState));
                return;
            }

            foreach (GroupTeamTab groupTeamLabel in m_groupTeamTabLabelDictionary.Values)
                groupTeamLabel.SetState(m_selectedGroupId);
        }

        /// <summary>
        /// Unlike the other marshaled methods this uses the blocking Invoke, because UpdateTabs
        /// checks the dictionary right after adding (the ContainsKey tests) and relies on the tab
        /// already being there. If the id already exists, the first tab for it is kept.
        /// </summary>
        private void AddGroupTeamTab(String name, SelectionType type, String id, int count) {

            if (this.InvokeRequired)
            {
                this.Invoke(new AddGroupTeamTabDelegate(AddGroupTeamTab), name, type, id, count);
                return;
            }

            try
            {
                GroupTeamTab tab = new GroupTeamTab(name, type, id, count);
                tab.ClickEvent += GroupTeamTab_ClickEvent;
                tab.HamburgerEvent += GroupTeamTab_HamburgerEvent;
                tab.MakeCallEvent += GroupTeamTab_MakeCallEvent;
                tab.Add2BoardEvent += GroupTeamTab_Add2BoardEvent;
                lock (m_groupTeamTabLabelDictionary)
                {
                    if (!m_groupTeamTabLabelDictionary.ContainsKey(id))
                        m_groupTeamTabLabelDictionary.Add(id, tab);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GroupTeamTabSelection, AddGroupTeamTab Exception: " + ex.Message);
                Trace.WriteLine("GroupTeamTabSelection, AddGroupTeamTab StackTrace: " + ex.StackTrace);
            }
             
        }

        #endregion //Methods

        #region GroupTeam Handler

        /// <summary>
        /// Stores the clicked tab's type and id and notifies listeners. It then calls UpdateTabs
        /// without forcing, which normally only refreshes the highlighted state.
        /// </summary>
        private void GroupTeamTab_ClickEvent(object sender, EventArgs e)
        {
            GroupTeamTabEventArgs gtte = (GroupTeamTabEventArgs)e;
            m_selectedType = gtte.type;
            m_selectedGroupId = gtte.id;
            OnGroupTeamTabSelectionChanged(e);

            UpdateTabs(gtte.id, false);
        }

        private void GroupTeamTab_MakeCallEvent(object sender, EventArgs e)
        {
            OnGroupTeamTabSelectionMakeCall(e);
        }

        private void GroupTeamTab_HamburgerEvent(object sender, EventArgs e)
        {
            OnGroupTeamTabSelectionHamburger(e);
        }

        private void GroupTeamTab_Add2BoardEvent(object sender, EventArgs e)
        {
            OnGroupTeamTabSelectionAdd2Board(e);
        }

        #endregion GroupTeam Handler

        #region Picture Click
        /// <summary>
        /// Scrolls one tab left, never below zero.
        /// </summary>
        private void pictureBoxLeft_Click(object sender, EventArgs e)
        {
            if (_tabIndex > 0)
                _tabIndex--;
            RepositionControls();
        }

        /// <summary>
        /// Only bounded by the panel's child count here. RepositionControls then pulls _tabIndex
        /// back so the last tab stays at the right edge.
        /// </summary>
        private void pictureBoxRight_Click(object sender, EventArgs e)
        {
            if (_tabIndex < pnResult.Controls.Count)
                _tabIndex++;
            RepositionControls();
        }

        /// <summary>
        /// Resizes arrive in bursts, so the relayout is debounced rather than run per event.
        /// </summary>
        private void GroupTeamTabSelection_Resize(object sender, EventArgs e)
        {
            RepositionControlsDelay();
        }

        private void pbVerticalDots_Click(object sender, EventArgs e)
        {
            OnGroupTeamTabMenu(e);
        }
        #endregion Picture Click

        /// <summary>
        /// Each call stops and restarts the timer, so calls within 500 ms of each other postpone
        /// the layout until 500 ms after the last one. AutoReset false makes it fire once.
        /// </summary>
        private void RepositionControlsDelay()
        {
            if (_tmrDelayRepositionControls != null)
                _tmrDelayRepositionControls.Stop();

            if (_tmrDelayRepositionControls == null)
            {
                _tmrDelayRepositionControls = new Timer();
                _tmrDelayRepositionControls.Elapsed += _tmrDelayRepositionControls_Elapsed;
                _tmrDelayRepositionControls.Interval = DelayedRepositionControlsTimeout;
                _tmrDelayRepositionControls.AutoReset = false;
            }
            _tmrDelayRepositionControls.Start();
        }

        private void _tmrDelayRepositionControls_Elapsed(object sender, EventArgs e)
        {
            Trace.WriteLine("GroupTeamTabSelection, _tmrDelayRepositionControls_Elapsed");
            if (_tmrDelayRepositionControls != null)
                _tmrDelayRepositionControls.Stop();

            _tmrDelayRepositionControls = null;

            // While a mouse button is held, for example during a drag-resize, the layout is
            // postponed again. It runs only once the button is released.
            if (MouseButtons == MouseButtons.None)
                RepositionControls();
            else
                RepositionControlsDelay();
        }

        /// <summary>
        /// Despite its name, this only schedules a delayed relayout and does not rebuild the tabs.
        /// </summary>
        public void forceUpdate()
        {
            Trace.WriteLine("GroupTeamTabSelection, forceUpdate");
            RepositionControlsDelay();
        }

        /// <summary>
        /// Lays out the tabs, with 72 pixels reserved for the three 24-pixel buttons. Example:
        /// Width 672 and 5 tabs gives 600/5 = 120, which is under 140. The loop tries 4 visible
        /// tabs, 600/4 = 150 &gt; 140, and stops with i = 4. If no count gives more than 140, the
        /// loop ends at i = 1 with the full 600 for one tab.
        /// </summary>
        private void RepositionControls()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RepositionControlsDelegate(RepositionControls));
                return;
            }

            int startPos = 0;
            if (pnResult.Controls.Count > 0)
            {
                _delta = (this.Width - 72) / pnResult.Controls.Count;
                if (_delta < 140 && pnResult.Controls.Count > 1)
                {
                    int i = pnResult.Controls.Count - 1;
                    for (; i > 1; i--)
                    {
                        _delta = (this.Width - 72) / i;
                        if (_delta > 140)
                        {
                            break;
                        }
                    }

                    // Clamps the scroll so the visible window ends at the last tab. With 5 tabs
                    // and 4 visible, _tabIndex can be at most 1.
                    while ((_tabIndex + i) > m_groupTeamTabLabelDictionary.Count)
                        _tabIndex--;

                    // The left button shows when tabs are hidden on the left, and the right button
                    // shows when tabs remain beyond the window. With 5 tabs, 4 visible and
                    // _tabIndex 0, only the right button shows.
                    if (_tabIndex > 0)
                        this.pictureBoxLeft.Show();
                    else
                        this.pictureBoxLeft.Hide();

                    if (_tabIndex + i < m_groupTeamTabLabelDictionary.Count)
                        this.pictureBoxRight.Show();
                    else
                        this.pictureBoxRight.Hide();

                    // The first _tabIndex tabs get negative x positions, which shifts them out of
                    // view on the left. With _tabIndex 1 and width 150, the first tab sits at
                    // -150.
                    startPos = -_tabIndex;
                }
                else
                {
                    this.pictureBoxLeft.Hide();
                    this.pictureBoxRight.Hide();
                    // When all tabs fit, the width is capped. Width 1072 with 2 tabs gives 500
                    // each, reduced to 220.
                    if (_delta > 220) _delta = 220;
                }

                // Tabs are placed by their index in the panel's child collection. Children of any
                // other type are neither moved nor counted.
                foreach (Control t in pnResult.Controls)
                {
                    if (t is GroupTeamTab)
                    {
                        t.Location = new Point(startPos * _delta, 0);
                        t.Width = _delta;
                        startPos++;
                    }
                }  
            }
        }

        #region Picture Hover Icons

        /// <summary>
        /// Wired to both MouseEnter and MouseHover, so the hover image appears on entry. MouseLeave
        /// restores the normal image.
        /// </summary>
        private void pictureBoxLeft_MouseHover(object sender, EventArgs e)
        {
            this.pictureBoxLeft.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_LeftHover;
        }

        private void pictureBoxLeft_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxLeft.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Left;
        }

        private void pictureBoxRight_MouseHover(object sender, EventArgs e)
        {
            this.pictureBoxRight.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_RightHover;
        }

        private void pictureBoxRight_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxRight.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Right;
        }

        private void pbVerticalDots_MouseHover(object sender, EventArgs e)
        {
            this.pbVerticalDots.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources._3DotsVerticalHover;
        }

        private void pbVerticalDots_MouseLeave(object sender, EventArgs e)
        {
            this.pbVerticalDots.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources._3DotsVertical;
        }
        #endregion Picture Hover Icons

        private void GroupTeamTabSelection_Load(object sender, EventArgs e)
        {
            // Accessibility setup is skipped in the designer.
            if (!this.DesignMode)
            {
                Utils.getInstance().EnableAccessibility(this);
            }
        }
    }

    /// <summary>
    /// Arguments carried by tab events. GroupTeamTab_ClickEvent casts to this type, so a tab's
    /// ClickEvent must be raised with it.
    /// </summary>
    public class GroupTeamTabEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor that takes a point, and otherwise left as the default Point.
        /// </summary>
        public System.Drawing.Point point { get; set; }
        public SelectionType type { get; set; }

        public String id { get; set; }

        public SearchAction action { get; set; }

        /// <summary>
        /// The action defaults to SearchAction.group when not given.
        /// </summary>
        public GroupTeamTabEventArgs(SelectionType selectedType, String selectedId, SearchAction searchAction = SearchAction.group)
        {
            type = selectedType;
            id = selectedId;
            action = searchAction;
        }

        public GroupTeamTabEventArgs(SelectionType selectedType, String selectedId, Point point, SearchAction searchAction = SearchAction.group) : this(selectedType, selectedId, searchAction)
        {
            this.point = point;
        }
    }
}
