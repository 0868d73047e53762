using System;
using System.Collections;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// verwaltet PlugIns vom Typ Control
	/// </summary>
	public class ControlsPluginsManager : PluginManager, ICollection
	{
		/// <summary>
		/// wird erzeugt, wenn ein Control-Plugin dauerhaft oder kurzzeitig eingefügt wurde
		/// </summary>
		public event ControlsPluginEventHandler Added;

		/// <summary>
		/// wird erzeugt, wenn ein Control-Plugin dauerhaft oder kurzzeitig entfernt wurde
		/// </summary>
		public event ControlsPluginEventHandler Removed;

		/// <summary>
		/// erzeugt ein neues Objekt
		/// </summary>
		public static ControlsPluginsManager Create()
		{
			// The constructor is protected, so instances come from this factory or from
			// subclasses.
			return new ControlsPluginsManager();
		}

		/// <summary>
		/// Erzeugt ein neues Objekt der Klasse ControlsPluginsManager
		/// </summary>
		protected ControlsPluginsManager() {}

		protected override void Dispose(bool disposing)
		{
			// alle abonnierten plugins frei geben
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erzeugt ein PlugIn und sorgt für weitere, erforderliche, einmalige Vorgänge während der durchgeführten Erzeugung
		/// </summary>
		public ControlsPlugin CreateControlsPlugin(Parameter param, PluginType type)
		{
			// Das wurde erforderliche PlugIn erzeugen
			ControlsPlugin controlsplugin = CreatePlugin(type, param, new object[0]) as ControlsPlugin; // liefert immer eine INSTANZ vom Typ ControlsPlugin

			// das Abonnieren nachträglich dem Aufrufenden melden
			if (Added != null)
			{
				// Added is raised before the caller receives the plugin, so subscribers see it
				// first. If CreatePlugin yields another type, the as-cast gives subscribers null.
				Added(this, new ControlsPluginEventArgs(controlsplugin));
			}

			// die Instanz zurück gegeben
			return controlsplugin;
		}

		/// <summary>
		/// meldet ein Controls-Plugin ab
		/// </summary>
		public void DestroyControlsPlugin(ControlsPlugin controlsPlugin)
		{
			// Removed is raised while the plugin is still registered. If a handler throws, the
			// exception propagates and DestroyPlugin is not reached.
			if (Removed != null)
			{
				Removed(this, new ControlsPluginEventArgs(controlsPlugin));
			}
			DestroyPlugin(controlsPlugin);
		}

		#region ICollection-Implementierungen

		public bool IsSynchronized
		{
			get
			{
				// The ICollection members forward to the base PluginsCollection.
				return PluginsCollection.IsSynchronized;
			}
		}

		/// <summary>
		/// gibt die anzahl der abonnierten plugins zurück
		/// </summary>
		public int Count
		{
			get
			{
				return PluginsCollection.Count;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			base.PluginsCollection.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return base.PluginsCollection.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable-Implementierungen

		/// <summary>
		/// liefert das enumerable object für die collection der abonnierten plugins
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return PluginsCollection.GetEnumerator();
		}

		#endregion
	} // class ControlsPluginsManager
}
