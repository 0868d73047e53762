using System;

namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>
    /// Represents a collection of <see cref="MenuControl"/>.
    /// </summary>
	public class MenuControlCollection : Siemens.Collections.ThreadSafeCollection
	{
		/// <summary>
		/// Initialize a new instance of this class.
		/// </summary>
		public MenuControlCollection()
		{
		}

		/// <summary>
		/// Add a new <see cref="MenuControl"/>.
		/// </summary>
		public void Add (MenuControl menucontrol)
		{
			// Duplicates are ignored without raising Added, so each control appears at most once.
			if (this.InnerList.Contains (menucontrol)) return;
			this.InnerList.Add (menucontrol);
            this.OnAdded(new MenuControlEventArgs(menucontrol));
		}

		/// <summary>
		/// Inserts a new <see cref="MenuControl"/> at the specified index.
		/// </summary>
		public void Insert (int iIndex, MenuControl menucontrol)
		{
            // Skips duplicates before inserting, so an existing control is not moved and no event
            // fires.
            if (this.InnerList.Contains(menucontrol)) return;
            this.InnerList.Insert(iIndex, menucontrol);
            this.OnAdded(new MenuControlEventArgs(menucontrol));
		}

		/// <summary>
		/// Returns true if collection contains <paramref name="menucontrol"/>.
		/// </summary>
		public bool Contains (MenuControl menucontrol)
		{
			return this.InnerList.Contains (menucontrol);
		}

		/// <summary>
		/// Removes a specific <see cref="MenuControl"/>.
		/// </summary>
		public void Remove (MenuControl menucontrol)
		{
            // Removing a control that is not present does nothing and raises no Removed event.
            if (!this.InnerList.Contains(menucontrol)) return;
            this.InnerList.Remove(menucontrol);
            this.OnRemoved(new MenuControlEventArgs(menucontrol));
		}

		MenuControlComparer m_comparer;

		/// <summary>
		/// Sorts the elements in the entire <see cref="MenuControlCollection" />.
		/// </summary>
		public void Sort ()
		{
			// The comparer is created on the first sort and then reused.
			if (m_comparer == null) 
				m_comparer = new MenuControlComparer ();
			// Sorting raises no events and reorders the list in place.
			InnerList.Sort (m_comparer);
		}

		/// <summary>
		/// Removes all elements from collection.
		/// </summary>
		public void Clear()
		{
			// Removes one at a time from the front, so Removed fires for each element.
			for (; this.InnerList.Count > 0;)
			{
				this.Remove (this.InnerList[0] as MenuControl);
			}
		}

		/// <summary>
		/// Raises the <see cref="Added" /> event.
		/// </summary>
		/// <param name="e">A <see cref="MenuControlEventArgs" /> that contains the event data.</param>
		protected virtual void OnAdded(MenuControlEventArgs e)
		{
			if (Added != null)
				Added (this, e);
		}

		/// <summary>
		/// Raises the <see cref="Removed" /> event.
		/// </summary>
		/// <param name="e">A <see cref="MenuControlEventArgs" /> that contains the event data.</param>
		protected virtual void OnRemoved(MenuControlEventArgs e)
		{
			if (Removed != null)
				Removed(this, e);
		}

        /// <summary>
        /// Occurs when a new <see cref="MenuControl"/> instance is added.
        /// </summary>
		public event MenuControlEventHandler Added;

        /// <summary>
        /// Occurs when a <see cref="MenuControl"/> instance is removed.
        /// </summary>
        public event MenuControlEventHandler Removed;
	}
}
