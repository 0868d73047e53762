using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	public class PluginControlEventArgs : EventArgs
	{
		private PluginControl m_plugincontrol;
		private PluginControlReason m_pluginControlReason;

		public PluginControlEventArgs( PluginControl plugincontrol, PluginControlReason pluginControlReason )
		{
			m_plugincontrol = plugincontrol;
			m_pluginControlReason = pluginControlReason;
		}

		public PluginControl PluginControl
		{
			get{ return m_plugincontrol; }
		}

		public PluginControlReason PluginControlReason
		{
			get{ return m_pluginControlReason; }
		}
	}

	/// <summary>
	/// ControlPluginEventHandler defines the signature of events being triggered by
	/// PluginControl and its descendants.
	/// </summary>
	public delegate void PluginControlEventHandler( object sender, PluginControlEventArgs e );

	public delegate void PluginControlRemoveDelegate( object sender, PluginControlReason pluginControlReason );
}
