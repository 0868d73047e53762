/*
 * Stores one group's contact sort setting: the group, the field and the order. A GroupCnt below
 * zero means no group. Each setter raises its internal change event only when the value actually
 * differs, and all three properties carry the Serialize attribute with StorageRelevancy.Required.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    public class SortCriteria
    {
        internal event EventHandler SortOrderChanged;

        internal event EventHandler SortFieldChanged;

        internal event EventHandler GroupChanged;

        private SortOrder _sortOrder;
        private SortFields _sortField;
        private int _GroupCnt;

        [Serialize(StorageRelevancy.Required)]
        public int GroupCnt
        {
            get { return _GroupCnt; }
            set
            {
                if (_GroupCnt != value)
                {
                    _GroupCnt = value;

                    OnGroupChanged();
                }
            }
        }

        /// <summary>
        /// Resolves the group through ContactManager.Groups by GroupCnt; a negative value returns
        /// null without a lookup.
        /// </summary>
        public Group Group
        {
            get
            {
                if (GroupCnt < 0)
                {
                    return null;
                }

                return ContactManager.Groups[GroupCnt];
            }
        }

        private void OnGroupChanged()
        {
            if (GroupChanged != null)
            {
                GroupChanged(this, new EventArgs());
            }
        }
        
        [Serialize(StorageRelevancy.Required)]
        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;                
                    
                    OnSortOrderChanged();
                }
            }
        }

        private void OnSortOrderChanged()
        {
            if (SortOrderChanged != null)
            {
                SortOrderChanged(this, new EventArgs());
            }
        }



        [Serialize(StorageRelevancy.Required)]
        public SortFields SortField
        {
            get { return _sortField; }
            set
            {
                if (_sortField != value)
                {
                    _sortField = value;
                
                    OnSortFieldChanged();
                }
            }
        }

        private void OnSortFieldChanged()
        {
            if (SortFieldChanged != null)
            {
                SortFieldChanged(this, new EventArgs());
            }
        }
    }
}
