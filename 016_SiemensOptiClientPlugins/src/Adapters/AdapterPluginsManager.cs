using System;

using Siemens.Windows.Forms;
using Siemens.OptiClient.Serialization;
using System.Collections;


namespace Siemens.OptiClient.Plugins.Adapters
{
	/// <summary>
	/// Plugins manager at runtime is responsible with creating and destroying
	/// plugins
	/// </summary>
	public class AdapterPluginsManager : PluginManager, ICollection, IEnumerable
	{

		private void InitializeComponent()
		{}
		/// <summary>
		/// Creates a new instance of the AdapterPluginsManager class 
		/// </summary>
		public static AdapterPluginsManager Create()
		{
			return new AdapterPluginsManager();
		}
		/// <summary>
		/// Constructor, Initializes a new instance of the PluginsManager class 
		/// </summary>
		protected AdapterPluginsManager()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Releases the resources used by the plugins manager
		/// </summary>
		/// <param name="disposing">True to release managed resources</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Destroys an adapter plugin instance
		/// </summary>
		/// <param name="adapter">Adapter</param>
		public void DestroyAdapter(Adapter adapter)
		{
			DestroyPlugin(adapter);
		}
		/// <summary>
		/// Creates an Adapter plugin instance
		/// </summary>
		/// <param name="param">Parameter</param>
		/// <param name="type">Specifies the plugin type</param>
		/// <returns>An adapter plugin instance</returns>
		public Adapter CreateAdapter(Parameter param, PluginType type)
		{
			// An empty argument array is passed, so the plugin is created with no arguments beyond
			// the parameter.
			Plugin plugin = CreatePlugin(type, param, new object[0]);
			// The "as" cast yields null when the created plugin does not derive from Adapter;
			// callers must check for null.
			return plugin as Adapter;
		}
		/// <summary>
		/// Check if the adapter object was created in the plugins manager
		/// </summary>
		/// <param name="adapter">adapter</param>
		/// <returns>true if adapter is found, false otherwise</returns>
		public bool Contains(Adapter adapter)
		{
			// The foreach casts every collected plugin to Adapter and throws InvalidCastException
			// if the collection holds another plugin kind.
			foreach (Adapter plugin in this)
			{
				// Reference comparison: only the same instance matches, not an equal copy.
				if (plugin == adapter)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Check if the adapter object was created in the plugins manager
		/// </summary>
		/// <param name="pluginType">The plugin type</param>
		/// <returns>true if the plugin type was found, false otherwise</returns>
		public bool Contains(PluginType pluginType)
		{
			foreach (Adapter plugin in this)
			{
				// Returns on the first match, so it only says whether at least one adapter of this
				// type exists.
				if (plugin.Type == pluginType)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Gets a value indicating whether the PluginManager object is 
		/// thread safe
		/// </summary>
		public bool IsSynchronized
		{
			// Reports the underlying collection's flag; enumerating while plugins are created or
			// destroyed still needs a lock on SyncRoot.
			get { return PluginsCollection.IsSynchronized; }
		}
		/// <summary>
		/// Gets the number of PluginManager objects contained in the IList.
		/// </summary>
		public int Count
		{
			get { return PluginsCollection.Count; }
		}
		/// <summary>
		/// Copies the entire IList to a compatible one-dimensional Array, 
		/// starting at the specified index of the Array.
		/// </summary>
		/// <param name="array">The destination Array</param>
		/// <param name="index">The index</param>
		public void CopyTo(Array array, int index)
		{
			PluginsCollection.CopyTo(array, index);
		}
		/// <summary>
		/// gets an object containing the SynRoot
		/// </summary>
		public object SyncRoot
		{
			get { return PluginsCollection.SyncRoot; }
		}
		/// <summary>
		/// Returns an IEnumerator object that is used to enumerate
		/// the object in the IList
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// The enumerator walks the live collection, so destroying an adapter during a foreach
			// over the manager invalidates it.
			return PluginsCollection.GetEnumerator();
		}

	}
}
