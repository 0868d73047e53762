using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// Item Representer 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ItemGroup
    {
        /// <summary>
        /// The list of item.
        /// </summary>
        protected List<string> m_itemList;

        /// <summary>
        /// Abstract method to create the list with items of this DLC.
        /// </summary>
        protected abstract void CreateItemList();

        /// <summary>
        /// Method to check if item can be configured by this DLC.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The value is true if this DLC is configured for item.</returns>
        protected bool isGroupItem(string item)
        {
            // Before CreateItemList has filled the list, this returns false rather than throwing.
            // The match is exact and case-sensitive, as List.Contains uses string equality.
            return this.m_itemList != null && m_itemList.Contains(item);
        }

        /// <summary>
        /// Getter method for Items list
        /// </summary>
        public  List<string> Items
        {
            get
            {
                // This hands out the live list, not a copy, so callers can change the group's
                // items; it is null until CreateItemList assigns it.
                return this.m_itemList;
            }
        }

      
    }
}
