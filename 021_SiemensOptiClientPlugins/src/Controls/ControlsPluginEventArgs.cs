using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Enthält die zu übergebenden Daten des Controls-Plugin-Events
	/// </summary>
	public class ControlsPluginEventArgs : EventArgs
	{
		private ControlsPlugin m_controlsplugin;

		/// <summary>
		/// Erzeugt ein neues Objekt der Klasse ControlsPluginEventArgs
		/// </summary>
		public ControlsPluginEventArgs(ControlsPlugin controlsplugin)
		{
			// Stored as given. It may be null, because the manager passes the result of an as-cast
			// without checking it.
			m_controlsplugin = controlsplugin;
		}

		/// <summary>
		/// Das Controls-Plugin-Objekt für das des Event auszuführen ist
		/// </summary>
		public ControlsPlugin ControlsPlugin
		{
			get
			{
				return m_controlsplugin;
			}
		}
	}
}
