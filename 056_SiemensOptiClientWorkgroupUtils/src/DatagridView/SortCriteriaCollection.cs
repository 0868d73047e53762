namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    using System;

    using Siemens.Collections.Generic;
    using Siemens.OptiClient.Base.Contacts;

    /// <summary>
    /// Represents identification data about a <see cref="SortCriteria"/>
    /// </summary>
    public class SortCriteriaEventArgs : EventArgs
    {
        #region internal fields

        private SortCriteria _sortCriteria;

        #endregion

        #region constructors

        /// <summary>
        /// Creates a new SortCriteriaEventArgs
        /// </summary>
        public SortCriteriaEventArgs(SortCriteria sortCriteria)
        {
            _sortCriteria = sortCriteria;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Value used to sort data
        /// </summary>
        public SortCriteria Value
        {
            get
            {
                return _sortCriteria;
            }
        }

        #endregion
    }

    /// <summary>
    /// Collection class for <see cref="SortCriteria"/>
    /// </summary>
    public class SortCriteriaCollection
    {
        #region Event handlers

        /// <summary>
        /// Event is fired when a <see cref="SortCriteria"/> is added to the <see cref="SortCriteria"/>.
        /// </summary>
        internal event EventHandler<SortCriteriaEventArgs> ItemAdded;
        /// <summary>
        /// Event is fired when a <see cref="SortCriteria"/> is removed to the <see cref="SortCriteria"/>.
        /// </summary>
        internal event EventHandler<SortCriteriaEventArgs> ItemRemoved;

        #endregion

        #region Private fields

        private List<SortCriteria> _listSortCriteria;

        #endregion   

        #region constructors

        /// <summary>
        /// Construct a new SortCriteriaCollection.
        /// </summary>
        public SortCriteriaCollection(List<SortCriteria> listSortCriteria)
        {
            // The caller's list is kept by reference, so changes made through either side are
            // visible to both and raise no events when made directly.
            _listSortCriteria = listSortCriteria;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns whether <see cref="SortCriteria"/>s contain the group.
        /// </summary>
        /// <param name="iCnt"></param>
        /// <returns></returns>
        public bool ContainsGroup(int iCnt)
        {
            // Walks the list's Items array up to its Length and reads by index.
            for (int i = 0; i < _listSortCriteria.Items.Length; i++)
            {
                if (_listSortCriteria[i].GroupCnt == iCnt)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the SortCriteria of the group with the specified count.
        /// </summary>
        /// <param name="iGroupCnt">The count of the group.</param>
        /// <returns>
        /// The SortCriteria of the group, or null if there is none.
        /// </returns>
        public SortCriteria this[int iGroupCnt]
        {
            get
            {
                // Returns the first criteria for the group; duplicates for the same group are
                // never reached.
                foreach (SortCriteria item in _listSortCriteria)
                {
                    if (item.GroupCnt == iGroupCnt)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// returns the <see cref="SortCriteria"/> list.
        /// </summary>
        /// <value>A <see cref="SortCriteria"/>.</value>
        public List<SortCriteria> SortCriteriaList
        {
            get
            {
                return _listSortCriteria;
            }
        }

        /// <summary>
        /// Add <see cref="SortCriteria"/> to <see cref="SortCriteriaList"/>
        /// </summary>
        /// <param name="item"></param>
        public void Add(SortCriteria item)
        {
            _listSortCriteria.Add(item);
            if (ItemAdded != null)
            {
                ItemAdded(this, new SortCriteriaEventArgs(item));
            }
        }

        /// <summary>
        /// Removes the specified <see cref="SortCriteria"/> from the <see cref="SortCriteriaList"/>, if present.
        /// </summary>
        /// <param name="item"></param>
        public void Remove(SortCriteria item)
        {
            // ItemRemoved is raised even when the item was not in the list.
            _listSortCriteria.Remove(item);
            if (ItemRemoved != null)
            {
                ItemRemoved(this, new SortCriteriaEventArgs(item));
            }
        }


        /// <summary>
        /// Removes the group from the <see cref="SortCriteriaList"/>, if present.
        /// </summary>
        /// <param name="group"></param>
        public void Remove(Group group)
        {
            // Only the first criteria with this group count is removed; the group argument must
            // not be null.
            if (ContainsGroup(group.Cnt))
            {
                SortCriteria sortCriteria = this[group.Cnt];
                Remove(sortCriteria);
            }
        }

        #endregion
    }
}
