using System;

namespace Siemens.OptiClient.Plugins.Controls
{
   
    /// <summary>
    /// Represents a collection of <see cref="BoxControl"/>.
    /// </summary>
	public class BoxControlCollection : Siemens.OptiClient.Plugins.Controls.PluginControlCollection
	{
		#region ***************************** constructing/destructing ******************************
		/// <summary>
		/// Initialize a new instance of this class.
		/// </summary>
		public BoxControlCollection()
		{
		}
		#endregion

		#region ****************************** public interface *******************************

		/// <summary>
		/// Add a new item to this collection.
		/// </summary>
		public void Add(Siemens.OptiClient.Plugins.Controls.BoxControl boxControl, Siemens.OptiClient.Plugins.Controls.PluginControlReason pluginControlReason, AttachMode attachMode)
		{
            // The attach mode becomes the control's start mode before the control is announced.
            boxControl.StartupAttachMode = attachMode;
            this.Add(boxControl, pluginControlReason);
		}

		/// <summary>
		/// Remove an item from this collection.
		/// </summary>
        public void Remove(Siemens.OptiClient.Plugins.Controls.BoxControl boxControl, PluginControlReason pluginControlReason)
		{
			// Casts the typed control down to the base collection call with the same reason.
			base.Remove(boxControl, pluginControlReason);
		}

		/// <summary>
		/// Returns true if collection contains <paramref name="boxControl"/>.
		/// </summary>
        public bool Contains(Siemens.OptiClient.Plugins.Controls.BoxControl boxControl)
		{
			// Membership is decided by the base collection.
			return base.Contains(boxControl);
		}
		#endregion
	}
}
