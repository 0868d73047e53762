/*
 * Orders the rows of a contact list grid. Compare takes two DataGridViewRows, reads the
 * ContactListRowData from each row's Tag and passes them to a family of CompareObjects overloads.
 * The row-data overload switches on the first row's Type to pick an overload for that entry, and
 * that overload switches on the second row's Type. Where only the reversed pair has an overload,
 * it is called with swapped arguments and its result negated. Contacts are ordered by per-group
 * criteria from the shared SortCriteriaCollection, where key -1 holds the settings for contacts
 * without a group.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Siemens.Collections.Generic;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.WorkgroupUtils.Toolbar;
using ConferenceMember = Siemens.OptiClient.ConferenceService.Member;
using SortOrder = System.Windows.Forms.SortOrder;


namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>
    /// Implements the non-generic IComparer; both arguments are expected to be DataGridViewRows
    /// whose Tag holds a ContactListRowData.
    /// </summary>
    public class ContactListComparer : IComparer
    {
        /// <summary>
        /// Grid used only by CompareCheckBox, to find the conference row that owns a conference
        /// member row.
        /// </summary>
        private IContactList m_contactListDataGridView;
        /// <summary>
        /// Group placed after all other groups and after contact-group entries that belong to a
        /// group; it stays null when the one-argument constructor is used.
        /// </summary>
        private Group m_groupOthers = null;

        /// <summary>
        /// Raised by the SortCriteriaCollection setter when a different collection instance is
        /// assigned.
        /// </summary>
        public event EventHandler SortCriteriaCollectionChanged;

        /// <summary>
        /// Backing fields for the public properties; Compare reads only the sort mode, and the
        /// order of contacts comes from the criteria collection.
        /// </summary>
        private SortOrder m_SortOrder = SortOrder.Ascending;
        private SortModes m_SortMode = SortModes.Name;

        private SortFields m_SortField;

        /// <summary>
        /// Sort criteria looked up by group Cnt, with key -1 for contacts without a group; lookups
        /// guarded by ContainsGroup fall back to SortName ascending while a key is absent.
        /// </summary>
        private SortCriteriaCollection _collGroupSortCriteria = new SortCriteriaCollection(new List<SortCriteria>());

        public ContactListComparer(IContactList contactListDataGridView)
        {
            m_contactListDataGridView = contactListDataGridView;
        }


        /// <summary>
        /// Same as the first constructor, and also names the group that is sorted last.
        /// </summary>
        public ContactListComparer(IContactList contactListDataGridView, Group groupOthers) : this(contactListDataGridView)
        {
            m_groupOthers = groupOthers;
        }

        #region CompareObjects

        /// <summary>
        /// Header rows order among themselves by the numeric value of their Grouping enum, so the
        /// enum's declaration order fixes the order of the sections.
        /// </summary>
        private int CompareObjects(Grouping a, Grouping b)
        {
            return ((int)a).CompareTo((int)b);
        }

        /// <summary>
        /// ActiveConference and Conferences headers come before conferences, Workgroups and
        /// Contacts headers come after them, and any other value comes before.
        /// </summary>
        private int CompareObjects(Grouping a, Siemens.OptiClient.ConferenceService.Conference b)
        {
            switch (a)
            {
                case Grouping.ActiveConference:
                    return -1;

                case Grouping.Conferences:
                    return -1;

                case Grouping.Workgroups:
                case Grouping.Contacts:
                    return 1;
            }

            return -1;
        }

        /// <summary>
        /// Against a workgroup, only the Contacts header is placed after it; every other header,
        /// including unlisted values, comes first.
        /// </summary>
        private int CompareObjects(Grouping a, Siemens.OptiClient.WorkgroupService.Workgroup b)
        {
            switch (a)
            {
                case Grouping.ActiveConference:
                case Grouping.Conferences:
                case Grouping.Workgroups:
                    return -1;

                case Grouping.Contacts:
                    return 1;
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 whatever the Grouping value, so a header sorts before a contact.
        /// </summary>
        private int CompareObjects(Grouping a, Contact b)
        {
            switch (a)
            {
                case Grouping.ActiveConference:
                case Grouping.Conferences:
                case Grouping.Workgroups:
                case Grouping.Contacts:
                    break;
            }

            return -1;
        }

        /// <summary>
        /// A header sorts before a contact-group entry whatever its Grouping value.
        /// </summary>
        private int CompareObjects(Grouping a, ContactGroup b)
        {
            switch (a)
            {
                case Grouping.ActiveConference:
                case Grouping.Conferences:
                case Grouping.Workgroups:
                case Grouping.Contacts:
                    break;
            }

            return -1;
        }

        /// <summary>
        /// A header sorts before a group row whatever its Grouping value.
        /// </summary>
        private int CompareObjects(Grouping a, Group b)
        {
            switch (a)
            {
                case Grouping.ActiveConference:
                case Grouping.Conferences:
                case Grouping.Workgroups:
                case Grouping.Contacts:
                    break;
            }

            return -1;
        }

        /// <summary>
        /// Dispatches on the second row's type, and conference member rows compare by their
        /// conference. A type without a case, such as None, places the header after that row.
        /// </summary>
        private int CompareObjects(Grouping a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return CompareObjects(a, b.Grouping);

                case RowDataType.Conference:
                case RowDataType.ConferenceMember:
                    return CompareObjects(a, b.Conference);

                case RowDataType.ContactGroup:
                    return CompareObjects(a, b.ContactGroup);

                case RowDataType.Contact:
                    return CompareObjects(a, b.Contact);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        #region Contact

        /// <summary>
        /// Takes the field and order stored under key -1, or SortName ascending when that key is
        /// absent; conference members are compared through this overload.
        /// </summary>
        private int CompareObjects(Contact a, Contact b)
        {
            SortFields sortFields = (_collGroupSortCriteria.ContainsGroup(-1)) ? _collGroupSortCriteria[-1].SortField : DatagridView.SortFields.SortName;
            SortOrder sortOrder = (_collGroupSortCriteria.ContainsGroup(-1)) ? _collGroupSortCriteria[-1].SortOrder : SortOrder.Ascending;

            return CompareObjects(a, b, sortFields, sortOrder);
        }

        /// <summary>
        /// Identical entries are equal, and a null entry or a null SortName sorts first, before any
        /// reversal applies. Otherwise names are compared case-insensitively by the chosen field,
        /// with ties broken by Cnt and then by hash code. The result is negated for any order other
        /// than Ascending. Example: "meier" and "Meier" compare equal, Cnt 3 against 7 gives -1,
        /// and Descending turns that into 1.
        /// </summary>
        private int CompareObjects(Contact a, Contact b, SortFields sortFields, SortOrder sortOrder)
        {
            if (a == b)
                return 0;
            else if (a == null || a.SortName == null)
                return -1;
            else if (b == null || b.SortName == null)
                return 1;
            
            int res;

            switch (sortFields)
            {
                case SortFields.FullName:
                    res = String.Compare(a.FullName, b.FullName, true);
                    break;

                case SortFields.SortName:
                default:
                    res = String.Compare(a.SortName, b.SortName, true);
                    break;
            }

            if (res == 0)
            {
                res = a.Cnt.CompareTo(b.Cnt);

                if (res == 0)
                {
                    res = a.GetHashCode().CompareTo(b.GetHashCode());
                }
            }

            if (sortOrder != SortOrder.Ascending)
            {
                return -res;
            }

            return res;
        }

        #endregion

        #region ContactGroup
        
        /// <summary>
        /// Entries in the same group compare their contacts using that group's criteria. Entries in
        /// different groups are ordered by group, and entries without a group come after all
        /// grouped ones.
        /// </summary>
        private int CompareObjects(ContactGroup a, ContactGroup b)
        {
            if (a == b)
                return 0;
            else if (a == null)
                return -1;
            else if (b == null)
                return 1;

            if (a.Group == b.Group)
            {
                // if same Group
                if (a.Group == null)
                {
                    //  both without group: compare contacts with the settings for contacts without group

                    if (_collGroupSortCriteria[-1] != null)
                    {
                        return CompareObjects(a.Contact, b.Contact, _collGroupSortCriteria[-1].SortField, _collGroupSortCriteria[-1].SortOrder);
                    }

                    return CompareObjects(a.Contact, b.Contact);
                }
                else
                {
                    // same group: in group settings compare

                    SortOrder sortOrder = SortOrder.Ascending;
                    SortFields sortFields = SortFields.SortName;

                    // A group with no criteria of its own sorts its contacts by SortName
                    // ascending.
                    if (_collGroupSortCriteria.ContainsGroup(a.Group.Cnt))
                    {
                        sortOrder = _collGroupSortCriteria[a.Group.Cnt].SortOrder;
                        sortFields = _collGroupSortCriteria[a.Group.Cnt].SortField;
                    }

                    int res = CompareObjects(a.Contact, b.Contact, sortFields, sortOrder);

                    return res;

                }
            }
            else
            {
                if (a.Group == null)
                {
                    // a no group, b in group
                    return 1;
                }
                else if (b.Group == null)
                {
                    // b no group, a in group
                    return -1;
                }
                else
                {
                    // Different groups order as group header rows do, so the others group and
                    // groups without a name come last.
                    return CompareObjects(a.Group, b.Group);
                }
            }
        }

        /// <summary>
        /// A contact-group entry without a group sorts after a plain contact, and one inside a
        /// group sorts before it.
        /// </summary>
        private int CompareObjects(ContactGroup a, Contact b)
        {
            if (a == null)
            {
                return -1;
            }
            else if (b == null)
            {
                return 1;
            }

            if (a.Group == null)
            {
                return 1;
            }

            return -1;
        }


        #endregion

        /// <summary>
        /// Members compare by their contacts under the key -1 criteria; the row-data overload calls
        /// this once the members' conferences compare equal.
        /// </summary>
        private int CompareObjects(ConferenceMember a, ConferenceMember b)
        {
            if (a == b)
                return 0;
            else if (a == null)
                return -1;
            else if (b == null)
                return 1;

            return CompareObjects(a.Contact, b.Contact);
        }

        /// <summary>
        /// Workgroup participants are compared by their ContactInfo values.
        /// </summary>
        private int CompareObjects(Siemens.OptiClient.WorkgroupService.WorkgroupParticipant a, Siemens.OptiClient.WorkgroupService.WorkgroupParticipant b)
        {
            if (a == b)
                return 0;
            else if (a == null)
                return -1;
            else if (b == null)
                return 1;

            return CompareObjects(a.ContactInfo, b.ContactInfo);
        }

        /// <summary>
        /// Places a contact-group entry among group header rows. Entries without a group come after
        /// every group, and grouped entries come before the others group. An entry in the compared
        /// group itself comes after that header, because an equal result becomes 1. Example: an
        /// entry in group "Sales" gets 1 against the "Sales" header, and a positive name result
        /// against "Accounts".
        /// </summary>
        private int CompareObjects(ContactGroup a, Group b)
        {
            if (a.Group == null)
            {
                return 1;
            }
            else if ((b == m_groupOthers))
            {
                return -1;
            }

            int res = CompareObjects(a.Group, b);

            if (res == 0)
            {
                // contact belongs to the group it is compared to: place it after the group
                return 1;
            }
            else
            {
                return res;
            }
        }

        /// <summary>
        /// A plain contact sorts after any group header; only a null contact sorts first.
        /// </summary>
        private int CompareObjects(Contact a, Group b)
        {
            if (a == null)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// For types whose overload exists only with reversed arguments, the call is made swapped
        /// and negated, so the pair gets opposite signs in either order.
        /// </summary>
        private int CompareObjects(ContactGroup a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return -CompareObjects(b.Grouping, a);

                case RowDataType.Conference:
                case RowDataType.ConferenceMember:
                    return -CompareObjects(b.Conference, a);

                case RowDataType.ContactGroup:
                    return CompareObjects(a, b.ContactGroup);

                case RowDataType.Contact:
                    return CompareObjects(a, b.Contact);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        private int CompareObjects(Contact a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return -CompareObjects(b.Grouping, a);

                case RowDataType.Conference:
                case RowDataType.ConferenceMember:
                    return -CompareObjects(b.Conference, a);

                case RowDataType.ContactGroup:
                    return -CompareObjects(b.ContactGroup, a);

                case RowDataType.Contact:
                    return CompareObjects(a, b.Contact);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        /// <summary>
        /// Group rows follow the same pattern; only a Group against a Group is compared directly.
        /// </summary>
        private int CompareObjects(Group a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return -CompareObjects(b.Grouping, a);

                case RowDataType.Conference:
                case RowDataType.ConferenceMember:
                    return -CompareObjects(b.Conference, a);

                case RowDataType.ContactGroup:
                    return -CompareObjects(b.ContactGroup, a);

                case RowDataType.Contact:
                    return -CompareObjects(b.Contact, a);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        /// <summary>
        /// A null group, the others group or a group with an empty name sorts last. The remaining
        /// groups compare by Name with string.CompareTo, which is case-sensitive and culture-aware.
        /// </summary>
        private int CompareObjects(Group a, Group b)
        {
            if (a == b)
                return 0;
            else if ((a == null) || (a == m_groupOthers) || (String.IsNullOrEmpty(a.Name)))
                return 1;
            else if ((b == null) || (b == m_groupOthers) || (String.IsNullOrEmpty(b.Name)))
                return -1;

            return a.Name.CompareTo(b.Name);
        }

        /// <summary>
        /// Conferences order by title with String.Compare, which does not ignore case; the hash
        /// code breaks ties between distinct conferences with the same title.
        /// </summary>
        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, Siemens.OptiClient.ConferenceService.Conference b)
        {
            if (a == b)
                return 0;
            else if(a == null)
                return -1;
            else if (b == null)
                return 1;
            
            int res = String.Compare(a.Title, b.Title);

            if (res == 0)
            {
                res = a.GetHashCode().CompareTo(b.GetHashCode());
            }

            return res;
        }

        /// <summary>
        /// A conference sorts before any workgroup, contact-group entry, contact or group; a null
        /// conference sorts first, and two nulls are equal.
        /// </summary>
        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, Siemens.OptiClient.WorkgroupService.Workgroup b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, ContactGroup b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, Contact b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, Group b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.ConferenceService.Conference a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return -CompareObjects(b.Grouping, a);

                case RowDataType.Conference:
                    return CompareObjects(a, b.Conference);

                // A member row of the same conference must follow the conference row itself, so an
                // equal result is turned into -1.
                case RowDataType.ConferenceMember:
                    int res = CompareObjects(a, b.Conference);

                    if (res == 0)
                        res = -1;

                    return res;

                case RowDataType.ContactGroup:
                    return CompareObjects(a, b.ContactGroup);

                case RowDataType.Contact:
                    return CompareObjects(a, b.Contact);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        /// <summary>
        /// Workgroups with a null or empty name sort first; the others compare by Name, then by ID,
        /// then by hash code.
        /// </summary>
        private int CompareObjects(Siemens.OptiClient.WorkgroupService.Workgroup a, Siemens.OptiClient.WorkgroupService.Workgroup b)
        {
            if (a == b)
                return 0;
            else if ((a == null) || (String.IsNullOrEmpty(a.Name)))
                return -1;
            else if ((b == null) || (String.IsNullOrEmpty(b.Name)))
                return 1;

            int res = a.Name.CompareTo(b.Name);

            if (res == 0)
            {
                res = a.ID.CompareTo(b.ID);

                if (res == 0)
                {
                    res = a.GetHashCode().CompareTo(b.GetHashCode());
                }
            }

            return res;
        }

        /// <summary>
        /// A workgroup sorts before contact-group entries, contacts and groups.
        /// </summary>
        private int CompareObjects(Siemens.OptiClient.WorkgroupService.Workgroup a, ContactGroup b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.WorkgroupService.Workgroup a, Contact b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.WorkgroupService.Workgroup a, Group b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;

                return -1;
            }
            else if (b == null)
                return 1;

            return -1;
        }

        private int CompareObjects(Siemens.OptiClient.WorkgroupService.Workgroup a, ContactListRowData b)
        {
            switch (b.Type)
            {
                case RowDataType.Grouping:
                    return -CompareObjects(b.Grouping, a);

                case RowDataType.Conference:
                case RowDataType.ConferenceMember:
                    return -CompareObjects(b.Conference, a);

                case RowDataType.ContactGroup:
                    return CompareObjects(a, b.ContactGroup);

                case RowDataType.Contact:
                    return CompareObjects(a, b.Contact);

                case RowDataType.Group:
                    return CompareObjects(a, b.Group);
            }

            return 1;
        }

        /// <summary>
        /// Entry point for two row data objects: identical rows are equal, a null row goes first,
        /// and then the first row's Type picks the overload.
        /// </summary>
        private int CompareObjects(ContactListRowData a, ContactListRowData b)
        {
            if (a == b)
                return 0;
            else if (a == null)
                return -1;
            else if (b == null)
                return 1;

            int res = 0;

            switch (a.Type)
            {
                case RowDataType.Grouping:
                    return CompareObjects(a.Grouping, b);

                case RowDataType.Conference:
                    return CompareObjects(a.Conference, b);

                case RowDataType.ConferenceMember:
                    // Two members are ordered by conference first, which keeps each conference's
                    // members together, and then by member.
                    if (b.Type == RowDataType.ConferenceMember)
                    {
                        res = CompareObjects(a.Conference, b.Conference);

                        if (res == 0)
                        {
                            res = CompareObjects(a.ConferenceMember, b.ConferenceMember);
                        }

                        return res;
                    }
                    else if (b.Type == RowDataType.Conference)
                    {
                        res = CompareObjects(a.Conference, b.Conference);

                        if (res == 0)
                            res = 1;

                        return res;
                    }

                    return CompareObjects(a.Conference, b);

                case RowDataType.ContactGroup:
                    return CompareObjects(a.ContactGroup, b);

                case RowDataType.Contact:
                    return CompareObjects(a.Contact, b);

                case RowDataType.Group:
                    return CompareObjects(a.Group, b);
            }

            // A first row of type None, or of any type without a case, sorts after the other row.
            return 1;
        }


        /// <summary>
        /// Orders rows by the text of their "columnCheckBox" cell using String.Compare; a
        /// conference member row uses the cell of its conference's row, found through the grid. If
        /// that row is not found, the member's text stays empty and sorts before non-empty text.
        /// Arguments that are not rows, or rows without row data, compare equal.
        /// </summary>
        private int CompareCheckBox(object a, object b)
        {
            DataGridViewRow A = a as DataGridViewRow;
            DataGridViewRow B = b as DataGridViewRow;

            if (A == null || B == null)
                return 0;
            string tempA = "";
            string tempB = "";
            ContactListRowData dataA = A.Tag as ContactListRowData;
            ContactListRowData dataB = B.Tag as ContactListRowData;
            if (dataA == null || dataB ==null)
                return 0;


            switch(dataA.Type)
            {
                case RowDataType.ConferenceMember:
                    DataGridViewRow CmRow = m_contactListDataGridView.GetRow(dataA.Conference);
                    if (CmRow!=null)
                        tempA = CmRow.Cells["columnCheckBox"].Value.ToString();
                    break;
                default:
                    tempA = A.Cells["columnCheckBox"].Value.ToString();
                    break;
            }

            switch(dataB.Type)
            {
                case RowDataType.ConferenceMember:
                    DataGridViewRow CmRow = m_contactListDataGridView.GetRow(dataB.Conference);
                    if (CmRow!=null)
                        tempB = CmRow.Cells["columnCheckBox"].Value.ToString();
                    break;
                default:
                    tempB = B.Cells["columnCheckBox"].Value.ToString();
                    break;
            }
            return String.Compare(tempA, tempB);
        }
        #endregion

        /// <summary>
        /// Compares two grid rows through their Tag row data when SortMode is Type or Name, which
        /// both take the same path; any other mode, or arguments that are not rows, yields 0.
        /// </summary>
        public int Compare(object a, object b)
        {
            DataGridViewRow A = a as DataGridViewRow;
            DataGridViewRow B = b as DataGridViewRow;

            if (A == null || B == null)
                return 0;

            int res = 0;

            switch (SortMode)
            {
                case SortModes.Type:
                case SortModes.Name:
                    res = CompareObjects(A.Tag as ContactListRowData, B.Tag as ContactListRowData);
                    break;
                    
            }

            return res;
        }
        public global::System.Windows.Forms.SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }

        public SortFields SortField
        {
            get { return m_SortField; }
            set { m_SortField = value; }
        }

        public SortModes SortMode
        {
            get { return m_SortMode; }
            set { m_SortMode = value; }
        }


        /// <summary>
        /// The setter compares references: assigning a different instance raises
        /// SortCriteriaCollectionChanged, while changing the current collection in place raises
        /// nothing here.
        /// </summary>
        public SortCriteriaCollection SortCriteriaCollection
        {
            get
            {
                return _collGroupSortCriteria;
            }
            set
            {
                if (_collGroupSortCriteria != value)
                {
                    _collGroupSortCriteria = value;

                    if (SortCriteriaCollectionChanged != null)
                    {
                        SortCriteriaCollectionChanged(this, new EventArgs());
                    }
                }
            }
        }
    }
}
