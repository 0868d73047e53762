/*
 * Lets the user reorder the entries of the contact list and show or hide each one. The result is
 * kept in GroupTeamOrderList and GroupTeamHideList, two public lists that the caller fills and
 * reads. One window is shared through getInstance, and each time it becomes visible Fill builds
 * one ManagementGroupTeamButton row per known entry and brings the order list up to date.
 * Selecting a row only marks it. Showing or hiding a row, or moving it with Up or Down, changes
 * the lists and raises ClickEvent.
 */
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
    /// The favorites management: one row for my contacts, the handy contacts and each group and
    /// team, in the favorites order. The eye of a row shows or hides it in the contact list, the
    /// arrows move the selected row; every change is in GroupTeamOrderList/GroupTeamHideList and
    /// raises ClickEvent. Closing only hides the window.
    /// </summary>
    public class ManagementFavorites : Form
    {
        private static readonly string lng_topic = "ManagementFavorites";
        private static readonly string l_sTitle = Lng.GetString(lng_topic, "Title.Text", "Manage favorites");
        private static readonly string l_sMyContacts = Lng.GetString(lng_topic, "MyContacts.Text", "My Contacts");
        private static readonly string l_sUp = Lng.GetString(lng_topic, "Up.Text", "Up");
        private static readonly string l_sDown = Lng.GetString(lng_topic, "Down.Text", "Down");
        private const string IdAll = "All";
        private const string IdHandyContacts = "HandyContacts";
        /// <summary>
        /// Rows are stacked by index, so the third row sits at y = 68.
        /// </summary>
        private const int RowHeight = 34;

        /// <summary>
        /// getInstance replaces the instance once it is disposed. A close by the user only hides
        /// the window, so it stays alive with its lists.
        /// </summary>
        private static ManagementFavorites _instance;

        private readonly Panel _rows = new Panel();
        private readonly System.Windows.Forms.Button _up = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button _down = new System.Windows.Forms.Button();
        /// <summary>
        /// Id of the marked row, kept across Fill. While nothing is marked, Move finds no index and
        /// does nothing.
        /// </summary>
        private string _selectedId;

        public List<string> GroupTeamOrderList = new List<string>();
        public List<string> GroupTeamHideList = new List<string>();

        public event EventHandler ClickEvent;

        public static ManagementFavorites getInstance()
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new ManagementFavorites();
            return _instance;
        }

        private ManagementFavorites()
        {
            Text = l_sTitle;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 320);
            _rows.Location = new Point(0, 0);
            _rows.Size = new Size(260, 284);
            _rows.AutoScroll = true;
            _up.Text = l_sUp;
            _up.Location = new Point(8, 290);
            _up.Click += delegate { Move(-1); };
            _down.Text = l_sDown;
            _down.Location = new Point(92, 290);
            _down.Click += delegate { Move(1); };
            Controls.Add(_rows);
            Controls.Add(_up);
            Controls.Add(_down);
            // Fill runs on every show, so the rows match the groups and teams current at that
            // moment.
            VisibleChanged += delegate { if (Visible) Fill(); };
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The rows in the favorites order; ids it does not know yet come last.
        /// </summary>
        private void Fill()
        {
            // Maps each known id to its display name and type. A team whose id equals a group's
            // replaces that group.
            Dictionary<string, KeyValuePair<string, SelectionType>> all = new Dictionary<string, KeyValuePair<string, SelectionType>>();
            all[IdAll] = new KeyValuePair<string, SelectionType>(l_sMyContacts, SelectionType.All);
            IUserProfiles userProfiles = PluginManager.GetService(typeof(IUserProfiles)) as IUserProfiles;
            if (userProfiles != null && !string.IsNullOrEmpty(userProfiles.HandyContactsTitle))
                all[IdHandyContacts] = new KeyValuePair<string, SelectionType>(userProfiles.HandyContactsTitle, SelectionType.HandyContacts);
            foreach (UCGroup group in ContactManager.UCGroups.Groups ?? new UCGroup[0])
                all[group.GroupId] = new KeyValuePair<string, SelectionType>(group.DisplayName, SelectionType.Group);
            foreach (UCGroup team in ContactManager.UCTeams.Groups ?? new UCGroup[0])
                all[team.GroupId] = new KeyValuePair<string, SelectionType>(team.DisplayName, SelectionType.Team);

            // Ids that are no longer known are dropped and new ones are appended in dictionary
            // order. The result is written back so that Move works on the same list the rows show.
            // For example, an order of [G2, All] with known ids All, G1 and G2 becomes [G2, All,
            // G1].
            List<string> order = GroupTeamOrderList.Where(id => all.ContainsKey(id)).ToList();
            order.AddRange(all.Keys.Where(id => !order.Contains(id)));
            GroupTeamOrderList.Clear();
            GroupTeamOrderList.AddRange(order);

            foreach (Control control in _rows.Controls)
                control.Dispose();
            _rows.Controls.Clear();
            foreach (string id in order)
            {
                ManagementGroupTeamButton row = new ManagementGroupTeamButton();
                row.GroupTeamId = id;
                row.ButtonName = all[id].Key;
                row.SelectedType = all[id].Value;
                row.ShowFlag = !GroupTeamHideList.Contains(id);
                row.Selected = id == _selectedId;
                // Leaves room for the vertical scroll bar the panel shows when the rows overflow
                // its 284 pixels.
                row.Width = _rows.Width - SystemInformation.VerticalScrollBarWidth;
                // Count is read before the row is added, so it equals the row's index.
                row.Location = new Point(0, _rows.Controls.Count * RowHeight);
                row.ClickEvent += new ManagagementFavoritesEventHandler(Row_ClickEvent);
                _rows.Controls.Add(row);
            }
        }

        private void Row_ClickEvent(ManagementFavoritesEventArgs e)
        {
            // A selection only moves the mark and raises no ClickEvent.
            if (e.Action == ManagementFavoritesAction.selected)
            {
                _selectedId = e.GroupTeamId;
                foreach (ManagementGroupTeamButton row in _rows.Controls)
                    row.Selected = row.GroupTeamId == _selectedId;
                return;
            }
            // Removing first means this code never adds a second copy of an id. The id is added
            // back only for a hide, so any other action shows the row.
            GroupTeamHideList.Remove(e.GroupTeamId);
            if (e.Action == ManagementFavoritesAction.hided)
                GroupTeamHideList.Add(e.GroupTeamId);
            OnClickEvent();
        }

        /// <summary>
        /// Moves the selected row up (-1) or down (1).
        /// </summary>
        private void Move(int step)
        {
            // With order [All, G1, G2], G2 selected and step -1, index 2 becomes 1 and the order
            // becomes [All, G2, G1]. A move past either end returns without a change.
            int index = GroupTeamOrderList.IndexOf(_selectedId);
            if (index < 0 || index + step < 0 || index + step >= GroupTeamOrderList.Count)
                return;
            GroupTeamOrderList.RemoveAt(index);
            GroupTeamOrderList.Insert(index + step, _selectedId);
            // Fill redraws the rows in the new order and keeps the mark through _selectedId before
            // listeners are told.
            Fill();
            OnClickEvent();
        }

        private void OnClickEvent()
        {
            if (ClickEvent != null)
                ClickEvent(this, EventArgs.Empty);
        }
    }
}
