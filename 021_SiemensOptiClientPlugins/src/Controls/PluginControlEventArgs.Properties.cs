using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	public partial class PluginControlEventArgs
	{
		public PluginControl PluginControl
		{
			get{ return pluginControl; }
		}

		public PluginControlReason PluginControlReason
		{
			get{ return pluginControlReason; }
		}
	}

	/// <summary>
	/// ControlPluginEventHandler defines the signature of events being triggered by
	/// PluginControl and its descendants.
	/// </summary>
	public delegate void PluginControlEventHandler( object sender, PluginControlEventArgs e );

	public delegate void PluginControlRemoveDelegate( object sender, PluginControlReason pluginControlReason );
}
