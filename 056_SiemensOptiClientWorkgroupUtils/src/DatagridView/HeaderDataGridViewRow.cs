/*
 * Builds the title rows for the Contacts and Conferences sections of a contact-list grid from a
 * Grouping value. The label comes from one of two static localized strings, the name cell is made
 * bold, every icon column gets the shared empty image, and the status cell serves as a collapse
 * arrow that clicks in that column toggle. Unlike group rows, header rows subscribe to no events
 * and keep their collapse state only in their own flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;

using Diag = Siemens.Diagnostics;
using Siemens.Runtime;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    using Toolbar;

    /// <summary>
    /// Class that holds a DataGridViewRow for a group or subject
    /// </summary>
    public class HeaderDataGridViewRow : DataGridViewRow<Grouping>, ICollapseDataGridViewRow
    {
        /// <summary>
        /// Both labels are resolved once, in static initializers, so later changes to what
        /// Lng.GetString returns never reach these rows; the third argument is text passed along
        /// with the section and the key.
        /// </summary>
        private static string l_sConferences = Lng.GetString("ContactListDataGridView", "labelGroupingTitleConferences.Text", "Konferenzen");
        private static string l_sContacts = Lng.GetString("ContactListDataGridView", "labelGroupingTitleContacts.Text", "Kontakte");
        #region /* --- override DataGridViewContactRow methods     --- */
        /// <summary>
        /// Create a ContactListRowData object
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override object CreateContactListRowData(Grouping item)
        {
            // Only the two known groupings produce row data. Any other value yields null, and it
            // is reported as a development request only while tracing is active.
            switch (item)
            {
                case Grouping.Conferences:
                    return new ContactListRowData(l_sConferences, item);
                case Grouping.Contacts:
                    return new ContactListRowData(l_sContacts, item);
                default:
                    if (TraceActive) Diag.Failure.DoDevelopmentRequest("Grouping type [" + item + " is not supported.");
                    return null;
            }
        }
        protected override void SetColumnName(Grouping item)
        {
            // Grouping values serve as case labels, so item cannot be null and there is no guard
            // for it as in the group row; DataGridView must already be set.
            if (!this.DataGridView.Columns.Contains(ColumnNameName)) return;
            // --- Tracing ---
            if (TraceActive) TW("SetColumnName(Grouping=[" + item + "])");
            // --- ---
            switch (item)
            {
                // Values other than Contacts and Conferences leave the name cell as it was, but
                // the bold font below is still applied.
                case Grouping.Contacts:
                    Cells[ColumnNameName].Value = l_sContacts;
                    break;
                case Grouping.Conferences:
                    Cells[ColumnNameName].Value = l_sConferences;
                    break;
            }
            // --- Formattierung ---
            this.DefaultCellStyle.Font = new Font(this.InheritedStyle.Font.FontFamily, this.InheritedStyle.Font.Size, FontStyle.Bold);
            // --- --- ---
        }
        /// <summary>
        /// Sets the DataGridView Cell of the Status column
        /// </summary>
        protected override void SetColumnStatus(Grouping item)
        {
            if (!this.DataGridView.Columns.Contains(ColumnStatusName)) return;
            // This is a placeholder until SetCollapse puts an arrow here; calling this after
            // SetCollapse replaces the arrow with the blank.
            Cells[ColumnStatusName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the DataGridView Cell of the Member Status column
        /// </summary>
        protected override void SetColumnMemberStatus(Grouping item)
        {
            // Header rows show no member status, audio, mailto, chat or calling preference icons;
            // each column is blanked only when it exists.
            if (!this.DataGridView.Columns.Contains(ColumnMemberStatusName)) return;
            Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the DataGridView Cell of the Audio column
        /// </summary>
        protected override void SetColumnAudio(Grouping item)
        {
            if (!this.DataGridView.Columns.Contains(ColumnAudioName)) return;
            Cells[ColumnAudioName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the DataGridView Cell of the Mailto column
        /// </summary>
        protected override void SetColumnMailto(Grouping item)
        {
            if (!this.DataGridView.Columns.Contains(ColumnMailtoName)) return;
            Cells[ColumnMailtoName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the  DataGridView Cell of the Chat column
        /// </summary>
        protected override void SetColumnChat(Grouping item)
        {
            if (!this.DataGridView.Columns.Contains(ColumnChatName)) return;
            Cells[ColumnChatName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Sets the  DataGridView Cell of the CallingPreference column
        /// </summary>
        protected override void SetColumnCallingPreference(Grouping item)
        {
            if (!this.DataGridView.Columns.Contains(ColumnCallingPreferenceName)) return;
            Cells[ColumnCallingPreferenceName].Value = ImageResources.ImageEmpty;
        }
        /// <summary>
        /// Registers no events.
        /// </summary>
        protected override void RegisterEvents(Grouping item)
        {
        }
        /// <summary>
        /// Unregisters no events.
        /// </summary>
        protected override void UnregisterEvents(Grouping item)
        {
        }
        #endregion
        /// <summary>
        /// Collapse state flag
        /// </summary>
        private bool _bCollapseClosed = true;
        #region /* --- methods   --- */
        public void SetCollapse(bool bClosed)
        {
            // Sets only the flag and the arrow image. Nothing is written back to a source object
            // or a contact list, so a newly created row starts closed again.
            _bCollapseClosed = bClosed;
            // The two arrow images come from the ImageResources cache, so once loaded, repeated
            // toggles reuse the same two Image objects.
            Cells[ColumnStatusName].Value = bClosed ? ImageResources.GetImage("ExpandArrowLevel2Closed_en_16x16_32") : ImageResources.GetImage("ExpandArrowLevel2Open_en_16x16_32");

        }
        /// <summary>
        /// True from construction, although the status cell shows the empty placeholder until
        /// SetCollapse first runs.
        /// </summary>
        public bool CollapseClosed
        {
            get { return _bCollapseClosed; }
        }
        public bool ProcessCollapse(DataGridViewColumn column, Point pointMouseDown)
        {
            // Only clicks in the status column toggle and return true; the mouse point is not
            // consulted.
            if (column.Name != ColumnStatusName) return false;
            SetCollapse(!CollapseClosed);
            return true;
        }
        #endregion
    }
}
