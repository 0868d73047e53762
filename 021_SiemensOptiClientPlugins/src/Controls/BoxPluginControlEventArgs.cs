using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Event arguments raised when a <see cref="Siemens.OptiClient.Plugins.PluginControl"/> is added to or removed from a <see cref="Siemens.OptiClient.Plugins.Controls.PluginControlCollection"/>.
	/// </summary>
    public class BoxPluginControlEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the control passed in, with no null check. The chained constructors already
		/// dereference it to read StartupAttachMode.
		/// </summary>
		BoxControl boxControl;
		/// <summary>
		/// Reason passed through unchanged.
		/// </summary>
		PluginControlReason pluginControlReason;

        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        public BoxPluginControlEventArgs(BoxControl boxControl)
			: this(boxControl, PluginControlReason.ApplicationRuntime)
		{
		}


		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
        public BoxPluginControlEventArgs(BoxControl boxControl, PluginControlReason pluginControlReason)
			: this(boxControl, pluginControlReason, boxControl.StartupAttachMode)
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
        public BoxPluginControlEventArgs(BoxControl boxControl, PluginControlReason pluginControlReason, AttachMode attachMode)
		{
			this.boxControl = boxControl;
			this.pluginControlReason = pluginControlReason;
			// Constructing these args writes the attach mode into the control. The two shorter
			// overloads pass the control's own value, so they leave it unchanged.
			boxControl.StartupAttachMode = attachMode;
		}

		/// <summary>
		/// Retrieves the <see cref="BoxControl"/> that is added or removed from a <see cref="Siemens.OptiClient.Plugins.Controls.PluginControlCollection"/>.
		/// </summary>
		public BoxControl Control
		{
			get
			{
				return this.boxControl;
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
