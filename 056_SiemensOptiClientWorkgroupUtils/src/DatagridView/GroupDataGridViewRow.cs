/*
 * Ties one Group object to a contact-list grid row. The name cell shows the group name in bold,
 * the icon columns get the shared 1x1 empty image, and the status cell doubles as a collapse
 * arrow. The row listens to the group's name and collapse events and applies them on the grid's
 * thread, re-posting with BeginInvoke when an event arrives on another thread. SetCollapse keeps
 * three copies of the collapse state in step: the row's flag, the group's CollapseMain and the
 * contact list's GroupCollapseArrow map, with Down meaning closed. UnregisterEvents removes
 * exactly the two handlers that RegisterEvents adds.
 */
using System;
using System.Windows.Forms;

using Diag = Siemens.Diagnostics;

using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Forms;
using System.Drawing;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    using Toolbar;

    /// <summary>
    /// Class that holds a DataGridViewRow for a group
    /// </summary>
    public class GroupDataGridViewRow : DataGridViewRow<Group>, ICollapseDataGridViewRow
    {
        /// <summary>
        /// The collapse DataGridViewCell
        /// </summary>
        private DataGridViewImageTextBoxCell CollapseCell
        {
            // Yields null when the name cell is not an image-text cell, so a caller must check the
            // result before using it.
            get { return Cells[ColumnNameName] as DataGridViewImageTextBoxCell; }
        }
        #region /* --- override DataGridViewContactRow methods     --- */
        /// <summary>
        /// Create a ContactListRowData object
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override object CreateContactListRowData(Group item)
        {
            // A null group gives no row data at all, rather than an object that wraps null.
            if (item == null)
                return null;
            return new ContactListRowData(item);
        }
        /// <summary>
        /// Sets the name and formats it bold.
        /// </summary>
        protected override void SetColumnName(Group item)
        {
            // Returns without change when the grid has no name column; DataGridView must already
            // be set, because it is read here without a check.
            if (item == null || !this.DataGridView.Columns.Contains(ColumnNameName)) return;
            // The bold font below is rebuilt from the inherited family and size on every call, so
            // the row keeps the grid's typeface and only the weight changes.
            Cells[ColumnNameName].Value = item.Name;
            // --- Formattierung ---
            this.DefaultCellStyle.Font = new Font(this.InheritedStyle.Font.FontFamily, this.InheritedStyle.Font.Size, FontStyle.Bold);
            // --- Tracing ---
            if (TraceActive) TW("SetColumnName(Group=[" + item.Name + "])");
        }
        /// <summary>
        /// Sets the DataGridViewCell of the Status column
        /// </summary>
        protected override void SetColumnStatus(Group item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnStatusName)) return;
            // This is only a placeholder: SetCollapse later puts the arrow image into this same
            // cell, and a call here after SetCollapse would replace the arrow with the blank.
            Cells[ColumnStatusName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the DataGridViewCell of the Member Status column
        /// </summary>
        protected override void SetColumnMemberStatus(Group item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnMemberStatusName)) return;
            Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the Audio Image
        /// </summary>
        protected override void SetColumnAudio(Group item)
        {
            // Audio, mailto, chat and calling preference cells are blanked the same way, each only
            // when the group is set and its column exists.
            if (item == null) return;
            if (!this.DataGridView.Columns.Contains(ColumnAudioName)) return;

            Cells[ColumnAudioName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the Mailto Image
        /// </summary>
        protected override void SetColumnMailto(Group item)
        {
            if (item == null) return;
            if (!this.DataGridView.Columns.Contains(ColumnMailtoName)) return;

            Cells[ColumnMailtoName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the Chat Image
        /// </summary>
        protected override void SetColumnChat(Group item)
        {
            if (item == null) return;
            if (!this.DataGridView.Columns.Contains(ColumnChatName)) return;

            Cells[ColumnChatName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the CallingPreference Image
        /// </summary>
        protected override void SetColumnCallingPreference(Group item)
        {
            if (item == null) return;
            if (!this.DataGridView.Columns.Contains(ColumnCallingPreferenceName)) return;

            Cells[ColumnCallingPreferenceName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Registers the events of the Group.
        /// </summary>
        protected override void RegisterEvents(Group item)
        {
            if (item == null) return;
            // Both subscriptions point at this row's methods, so the group keeps the row reachable
            // until UnregisterEvents removes them.
            item.NameChanged += Group_NameChanged;
            item.CollapseChanged += Group_CollapseChanged;
        }
        /// <summary>
        /// Unregisters the events of the Group.
        /// </summary>
        protected override void UnregisterEvents(Group item)
        {
            if (item == null) return;
            item.NameChanged -= Group_NameChanged;
            item.CollapseChanged -= Group_CollapseChanged;
        }

        void Group_CollapseChanged(object sender, GroupEventArgs e)
        {
            // A row that has no grid has no thread to marshal to and nothing to draw, so the event
            // is dropped.
            if (this.DataGridView == null)
                return;
            try
            {
                // Off the UI thread, the same handler is queued with the original sender and args;
                // the queued call then sees InvokeRequired false and takes the else branch.
                // BeginInvoke doesn't wait, so the raiser carries on before the arrow is redrawn.
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive) TW("Group_CollapseChanged Invoke called [Group.CollapseMain]='" + e.Group.CollapseMain + "'");
                    this.DataGridView.BeginInvoke((GroupEventHandler)Group_CollapseChanged, sender, e);
                }
                else
                {
                    if (TraceActive) TWE("Group_CollapseChanged [Group.CollapseMain]='" + e.Group.CollapseMain + "'");
                    // Down maps to closed, the same mapping that SetCollapse writes back to the
                    // group, so the value read here and the value written agree.
                    SetCollapse(e.Group.CollapseMain == CollapseArrow.Down);
                    if (TraceActive) TWL("Group_CollapseChanged [Group.CollapseMain]='" + e.Group.CollapseMain + "'");
                }
            }
            catch (Exception exc)
            {
                // A failure goes to the diagnostics handler instead of escaping into the code that
                // raised the event.
                Diag.Failure.DoException(exc);
            }
        }
        void Group_NameChanged(object sender, GroupEventArgs e)
        {
            if (this.DataGridView == null)
                return;
            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive) TW("Group_NameChanged Invoke called [Group]='" + e.Group + "'");
                    this.DataGridView.BeginInvoke((GroupEventHandler)Group_NameChanged, sender, e);
                }
                else
                {
                    if (TraceActive) TWE("Group_NameChanged [Group]='" + e.Group + "'");
                    // Re-applies the name and the bold font from the event's group rather than
                    // from this row's Item.
                    SetColumnName(e.Group);
                    if (TraceActive) TWL("Group_NameChanged [Group]='" + e.Group + "'");
                }
            }
            catch (Exception exc)
            {
                Diag.Failure.DoException(exc);
            }
        }
        #endregion
        /// <summary>
        /// Collapse state flag
        /// </summary>
        private bool _bCollapseClosed = true;
        #region /* --- methods   --- */
        public void SetCollapse(bool bClosed)
        {
            _bCollapseClosed = bClosed;
            // Closed shows the closed arrow and open shows the open one; both are fetched by id
            // through ImageResources and cached there once loaded.
            Cells[ColumnStatusName].Value = bClosed ? ImageResources.GetImage("ExpandArrowLevel2Closed_en_16x16_32") : ImageResources.GetImage("ExpandArrowLevel2Open_en_16x16_32");
            // True maps to Down, which is exactly what Group_CollapseChanged tests for, so a round
            // trip through the group keeps the state.
            this.Item.CollapseMain = bClosed ? CollapseArrow.Down : CollapseArrow.Up;
            var contactList = this.DataGridView as IContactList;
            // The state is recorded only in grids that implement IContactList and have a map; any
            // other grid still gets the flag and the arrow.
            if (contactList != null && contactList.GroupCollapseArrow != null)
            {
                // The key is "group" followed by the group's Cnt, so Cnt 3 gives "group3". The
                // ContainsKey test means Add is only reached for a key that is not yet present.
                if (contactList.GroupCollapseArrow.ContainsKey("group" + this.Item.Cnt))
                {
                    contactList.GroupCollapseArrow["group" + this.Item.Cnt] = bClosed;
                }
                else
                { contactList.GroupCollapseArrow.Add("group" + this.Item.Cnt, bClosed); }
            }


        }
        /// <summary>
        /// Reads true before any SetCollapse call, even though the status cell then still holds the
        /// empty image rather than the closed arrow.
        /// </summary>
        public bool CollapseClosed
        {
            get { return _bCollapseClosed; }
        }
        public bool ProcessCollapse(DataGridViewColumn column, Point pointMouseDown)
        {
            // The decision rests only on the column name; the mouse point plays no part. Clicks in
            // any other column return false and leave the state as it is.
            if (column.Name != ColumnStatusName) return false;
            SetCollapse(!CollapseClosed);
            return true;
        }
        #endregion
    }
}
