/*
 * Keeps plugins in the inherited inner list and raises Added or Removed after each internal Add or
 * Remove, passing the affected plugin in a PluginEventArgs. Outside the assembly it can only be
 * queried through ContainsPluginOfType.
 */
using System;

using Siemens.Collections;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// PluginCollection
	/// </summary>
	public class PluginCollection : ThreadSafeCollection
	{
		#region Events

		public event PluginEventHandler Added;
		public event PluginEventHandler Removed;

		#endregion

		#region Constructor
		public PluginCollection()
		{
		}
		#endregion

        #region Collection handling (internal)

		internal void Add(Plugin plugin)
		{
			// The plugin is stored before Added fires, so handlers already see it in the
			// collection.
			InnerList.Add(plugin);
			if (Added != null)
			{
				Added(this, new PluginEventArgs(plugin));
			}
		}

		internal void Remove(Plugin plugin)
		{
			// Handlers run after removal, so the plugin is no longer in the list when they are
			// called.
			InnerList.Remove(plugin);
			if (Removed != null)
			{
				Removed(this, new PluginEventArgs(plugin));
			}
		}

        internal Plugin this[int index]
        {
            get { return InnerList[index] as Plugin; }
        }

		#endregion

        #region public methods
        public bool ContainsPluginOfType(Type type)
        {
            foreach (Plugin plugin in this.InnerList)
            {
                // This compares exact runtime types, so asking for a base class returns false for
                // instances of classes derived from it.
                if (plugin.GetType() == type) return true;
            }
            return false;
        }
        #endregion

	}
}
