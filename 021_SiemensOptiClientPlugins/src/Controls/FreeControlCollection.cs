using System;

namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>                                                                        
    /// Represents a collection of <see cref="FreeControl"/>.
    /// </summary>
	public class FreeControlCollection : Siemens.OptiClient.Plugins.Controls.PluginControlCollection
	{
		#region ***************************** constructing/destructing ******************************
		/// <summary>
		/// Initialize a new instance of this class.
		/// </summary>
		public FreeControlCollection()
		{
		}
		#endregion

		#region ****************************** public interface *******************************

		/// <summary>
		/// Add a new item to this collection.
		/// </summary>
		public void Add(Siemens.OptiClient.Plugins.Controls.FreeControl freeControl, PluginControlReason pluginControlReason)
		{
			// Adds with the given reason directly to the base collection.
			base.Add(freeControl, pluginControlReason);
		}

		/// <summary>
		/// Remove an item from this collection.
		/// </summary>
        public void Remove(FreeControl freeControl, PluginControlReason pluginControlReason)
		{
			// Removes with the given reason from the base collection.
			base.Remove(freeControl, pluginControlReason);
		}

		/// <summary>
		/// Returns true if collection contains <paramref name="freeControl"/>.
		/// </summary>
        public bool Contains(FreeControl freeControl)
		{
			// Membership is decided by the base collection.
			return base.Contains(freeControl);
		}
		#endregion
	}
}
