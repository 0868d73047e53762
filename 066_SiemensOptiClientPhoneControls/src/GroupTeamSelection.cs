using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Form = System.Windows.Forms.Form;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The selection the contact list shows: a type and, for a group or team, its id.
    /// </summary>
    public class ContactSelectionInfo
    {
        public ContactSelectionInfo(SelectionType selectedType, string selectedGroupId)
        {
            SelectedType = selectedType;
            SelectedGroupId = selectedGroupId;
        }

        public SelectionType SelectedType { get; private set; }

        public string SelectedGroupId { get; private set; }
    }

    /// <summary>
    /// The drop-down list of what the contact list shows: none, my contacts, the handy contacts,
    /// the groups and the teams, in the favorites order without the hidden ones. Choosing one
    /// raises GroupTeamSelectionChanged; closing only hides the list.
    /// </summary>
    public class GroupTeamSelection : Form
    {
        private static readonly string lng_topic = "GroupTeamSelection";
        private static readonly string l_sNone = Lng.GetString(lng_topic, "None.Text", "None");
        private static readonly string l_sMyContacts = Lng.GetString(lng_topic, "MyContacts.Text", "My Contacts");
        private const string IdAll = "All";
        private const string IdHandyContacts = "HandyContacts";

        private class Item
        {
            public string Text;
            public SelectionType Type;
            public string Id;

            public override string ToString()
            {
                return Text;
            }
        }

        private readonly ListBox _list = new ListBox();
        private SelectionType _selectedType = SelectionType.None;
        private string _selectedGroupId = string.Empty;
        private bool _showNone = true;

        /// <summary>
        /// The ids in the order the favorites management gives them.
        /// </summary>
        public List<string> GroupTeamOrderList = new List<string>();

        /// <summary>
        /// The ids the favorites management hides.
        /// </summary>
        public List<string> GroupTeamHideList = new List<string>();

        public event EventHandler GroupTeamSelectionChanged;

        public GroupTeamSelection()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            _list.Dock = DockStyle.Fill;
            _list.BorderStyle = BorderStyle.FixedSingle;
            _list.IntegralHeight = false;
            _list.Click += new EventHandler(List_Click);
            _list.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) List_Click(sender, e); else if (e.KeyCode == Keys.Escape) Hide(); };
            Controls.Add(_list);
            Deactivate += delegate { Hide(); };
        }

        public SelectionType SelectedType
        {
            get { return _selectedType; }
        }

        public string SelectedGroupId
        {
            get { return _selectedGroupId; }
        }

        /// <summary>
        /// Sets the selection without raising the change.
        /// </summary>
        public void InitializeSelection(SelectionType selectedType, string selectedGroupId)
        {
            _selectedType = selectedType;
            _selectedGroupId = selectedGroupId ?? string.Empty;
        }

        /// <summary>
        /// A group or team that is no longer there, or is hidden, gives way to my contacts.
        /// </summary>
        public ContactSelectionInfo CheckSelection()
        {
            if (!Items().Any(i => i.Type == _selectedType && (i.Id == _selectedGroupId || i.Type == SelectionType.None)))
            {
                Trace.WriteLine("GroupTeamSelection, CheckSelection - '" + _selectedGroupId + "' is gone, select my contacts");
                _selectedType = SelectionType.All;
                _selectedGroupId = IdAll;
            }
            return new ContactSelectionInfo(_selectedType, _selectedGroupId);
        }

        /// <summary>
        /// Nothing is selected any more.
        /// </summary>
        public void UnchecktList()
        {
            _selectedType = SelectionType.None;
            _selectedGroupId = string.Empty;
            _list.ClearSelected();
        }

        public void HideNoneOption()
        {
            _showNone = false;
        }

        /// <summary>
        /// Opens the list below the given screen point with that width.
        /// </summary>
        public void SetInitialLocationAndWidth(Point location, int width)
        {
            Fill();
            Location = location;
            Width = width;
            Height = Math.Min(300, Math.Max(1, _list.Items.Count) * _list.ItemHeight + 4);
        }

        /// <summary>
        /// Closing the list only hides it, so that it opens again with its state.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        private List<Item> Items()
        {
            List<Item> items = new List<Item>();
            if (_showNone)
                items.Add(new Item { Text = l_sNone, Type = SelectionType.None, Id = string.Empty });

            Dictionary<string, Item> all = new Dictionary<string, Item>();
            all[IdAll] = new Item { Text = l_sMyContacts, Type = SelectionType.All, Id = IdAll };
            IUserProfiles userProfiles = PluginManager.GetService(typeof(IUserProfiles)) as IUserProfiles;
            Dictionary<string, IList<Contact>> handyContacts = UCHandyContacts.getInstance().Contacts;
            if (userProfiles != null && !string.IsNullOrEmpty(userProfiles.HandyContactsTitle) && handyContacts != null && handyContacts.Count > 0)
                all[IdHandyContacts] = new Item { Text = userProfiles.HandyContactsTitle, Type = SelectionType.HandyContacts, Id = IdHandyContacts };
            foreach (UCGroup group in ContactManager.UCGroups.Groups ?? new UCGroup[0])
                all[group.GroupId] = new Item { Text = group.DisplayName, Type = SelectionType.Group, Id = group.GroupId };
            foreach (UCGroup team in ContactManager.UCTeams.Groups ?? new UCGroup[0])
                all[team.GroupId] = new Item { Text = team.DisplayName, Type = SelectionType.Team, Id = team.GroupId };

            // The favorites order first, then what it does not know yet.
            foreach (string id in GroupTeamOrderList.Concat(all.Keys.ToList()))
            {
                Item item;
                if (all.TryGetValue(id, out item) && !GroupTeamHideList.Contains(id))
                    items.Add(item);
                all.Remove(id);
            }
            return items;
        }

        private void Fill()
        {
            _list.Items.Clear();
            foreach (Item item in Items())
            {
                _list.Items.Add(item);
                if (item.Type == _selectedType && (item.Id == _selectedGroupId || item.Type == SelectionType.None))
                    _list.SelectedItem = item;
            }
        }

        private void List_Click(object sender, EventArgs e)
        {
            Item item = _list.SelectedItem as Item;
            if (item == null)
                return;
            _selectedType = item.Type;
            _selectedGroupId = item.Id;
            Hide();
            Trace.WriteLine("GroupTeamSelection, selected " + item.Type + " '" + item.Id + "'");
            if (GroupTeamSelectionChanged != null)
                GroupTeamSelectionChanged(this, EventArgs.Empty);
        }
    }
}
