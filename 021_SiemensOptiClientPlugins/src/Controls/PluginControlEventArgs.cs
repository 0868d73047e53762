using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Enthält die zu übergebenden Daten des PluginControl-Events
	/// </summary>
	public partial class PluginControlEventArgs : EventArgs
	{
		/// <summary>
		/// The reason defaults to ApplicationRuntime.
		/// </summary>
		public PluginControlEventArgs(PluginControl pluginControl) : this(pluginControl, PluginControlReason.ApplicationRuntime)
		{
		}
		
		public PluginControlEventArgs(PluginControl pluginControl, PluginControlReason pluginControlReason)
		{
			this.pluginControl = pluginControl;
			this.pluginControlReason = pluginControlReason;
		}

		public PluginControl Control
		{
			get
			{
				return pluginControl;
			}
		}

		/// <summary>
		/// gibt den Grund an, warum dieses Control der Collection hinzugefügt oder von ihr entfernt wird
		/// </summary>
		public PluginControlReason  Reason
		{
			get
			{
				return pluginControlReason;
			}
		}

		/// <summary>
		/// ist das Control
		/// </summary>
		private PluginControl pluginControl;

		/// <summary>
		/// ist der Grund der Löschung/des Einfügens
		/// </summary>
		private PluginControlReason pluginControlReason;
	}
}
