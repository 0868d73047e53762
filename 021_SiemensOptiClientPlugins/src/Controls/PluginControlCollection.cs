using System;
using System.Windows.Forms;
using Siemens.Collections;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// collects PlugIn Controls 
	/// </summary>
	public class PluginControlCollection : ThreadSafeCollection
	{
		/// <summary>
		/// Erzeugt ein neues Objekt der Klasse PlugInControlCollection
		/// </summary>
		public PluginControlCollection()
		{
		}

		/// <summary>
		/// fügt ein PluginControl zur Collection hinzu
		/// </summary>
		public void Add(PluginControl plugInControl, PluginControlReason pluginControlReason)
		{
			// prüfen, ob die Kontrolle bereits eingefügt wurde
			if (this.Contains(plugInControl)) return;
		
			// Kontrolle einfügen
			this.InnerList.Add(plugInControl);
			
			// Added is raised only for a real insertion; a duplicate returns early without any
			// event.
			OnAdded(new PluginControlEventArgs(plugInControl, pluginControlReason));
		}

		/// <summary>
		/// Order of removal: out of the list, then the control's own Removed, then the collection's
		/// Removed, so handlers no longer find the control in the collection. An unknown control
		/// raises nothing. Clear repeatedly removes element 0 through this method, so every control
		/// gets both events.
		/// </summary>
		public void Remove(PluginControl plugInControl, PluginControlReason pluginControlReason)
		{
			// prüfen, ob die Kontrolle eingefügt wurde
			if (!this.Contains(plugInControl)) return;
		
			// Kontrolle wieder rausnehmen
			this.InnerList.Remove(plugInControl);

			// Hinweis, daß diese Controll gelöscht wird
			plugInControl.PerformRemoved(pluginControlReason);

			OnRemoved(new PluginControlEventArgs(plugInControl, pluginControlReason));

		}
		
		public bool Contains(PluginControl plugInControl)
		{
			// Uses ArrayList.Contains, i.e. Equals.
			return this.InnerList.Contains(plugInControl);
		}
		
		protected virtual void OnAdded(PluginControlEventArgs pluginControlEventArgs)
		{
			if (this.Added != null)
			{
				this.Added(this, pluginControlEventArgs);
			}
		}

		protected virtual void OnRemoved(PluginControlEventArgs pluginControlEventArgs)
		{
			if (this.Removed != null)
			{
				this.Removed(this, pluginControlEventArgs);
			}
		}

		/// <summary>
		/// Wird erzeugt, wenn ein neues Control hinzugefügt wurde.
		/// </summary>
		public event PluginControlEventHandler Added;
		
		/// <summary>
		/// Wird erzeugt, wenn ein Control wieder gelöscht wird
		/// </summary>
		public event PluginControlEventHandler Removed;

		/// <summary>
		/// löscht alle Controls aus der Collection
		/// </summary>
		public void Clear(PluginControlReason pluginControlReason)
		{
			// so lange aus der Collection löschen, bis diese Leer ist
			while (InnerList.Count > 0)
			{
				// das Control löschen
				Remove(InnerList[0] as PluginControl, pluginControlReason);
			}
		}
	}
}
