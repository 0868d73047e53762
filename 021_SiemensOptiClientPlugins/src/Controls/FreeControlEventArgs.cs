using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Event arguments raised when a <see cref="Siemens.OptiClient.Plugins.PluginControl"/> is added to or removed from a <see cref="Siemens.OptiClient.Plugins.Controls.PluginControlCollection"/>.
	/// </summary>
    public class FreeControlEventArgs : System.EventArgs
	{
		/// <summary>
		/// Stored as given, with no null check.
		/// </summary>
		FreeControl freeControl;
		PluginControlReason pluginControlReason;

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		public FreeControlEventArgs(Siemens.OptiClient.Plugins.Controls.FreeControl freeControl)
			: this(freeControl, PluginControlReason.ApplicationRuntime)
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
        public FreeControlEventArgs(Siemens.OptiClient.Plugins.Controls.FreeControl freeControl, PluginControlReason pluginControlReason)
		{
			// Unlike BoxPluginControlEventArgs, constructing these args never modifies the
			// control.
			this.freeControl = freeControl;
			this.pluginControlReason = pluginControlReason;
		}

		/// <summary>
		/// Retrieves the <see cref="FreeControl"/> that is added or removed from a <see cref="Siemens.OptiClient.Plugins.Controls.PluginControlCollection"/>.
		/// </summary>
        public FreeControl Control
		{
			get
			{
				return this.freeControl;
			}
		}

		/// <summary>
		/// Retrieves the <see cref="Siemens.OptiClient.Plugins.PluginControlReason"/>.
		/// </summary>
		public PluginControlReason Reason
		{
			get
			{
				return this.pluginControlReason;
			}
		}
	}
}
