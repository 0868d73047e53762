/*
 * Finds plugin assemblies in the application path and in directories listed in the registry,
 * tracks the plugins each instance creates, and offers static lookup over three shared managers
 * for controls, adapter and provider plugins. CreatePlugin and DestroyPlugin keep the instance's
 * PluginCollection in step with each PluginType's own create and destroy, and Dispose destroys
 * every plugin still held. The static search methods scan the DLL files of each directory and
 * report a failing file through Failure, so one bad assembly does not stop the scan. Service
 * lookup walks adapters before providers under each manager's SyncRoot, so adapter services are
 * found first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Adapters;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;
using Siemens.PluginModel.Internal;
using Siemens.PluginModel;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Description of PluginManager.
	/// </summary>
	public abstract class PluginManager : IDisposable
	{
		/// <summary>
		/// Makes Dispose run the plugin teardown at most once; it is set on the finalizer path as
		/// well.
		/// </summary>
		private bool m_bDisposed = false;
		/// <summary>
		/// Needed to dispose the plugins.
		/// </summary>
        private static readonly ControlsPluginsManager m_managerControlsPlugins = ControlsPluginsManager.Create();
        /// <summary>
        /// The three static managers are created once per process and shared by every PluginManager
        /// instance; GetPlugin, GetService, GetServices and Plugins all read from them.
        /// </summary>
        private static readonly AdapterPluginsManager m_managerAdapterPlugins = AdapterPluginsManager.Create();
        private static readonly ProviderPluginsManager m_managerProviderPlugins = ProviderPluginsManager.Create();

        /// <summary>
        /// Needed for IDispose.
        /// </summary>
        private System.ComponentModel.Component m_component = new System.ComponentModel.Component();

		/// <summary>
		/// Holds all plugins loaded
		/// </summary>
        private PluginCollection m_collectionPlugins = new PluginCollection();

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="PluginManager"/>
        /// </summary>
        public PluginManager()
        {
        }
        #endregion

        #region IDisposable methods

        public void Dispose()
		{
            // Passing true lets the managed plugins be destroyed; SuppressFinalize then keeps the
            // finalizer from calling Dispose(false) afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
		}

        /// <summary>
        /// Dispose resources
        /// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (!m_bDisposed)
			{
				// Plugins and the component are managed objects, so they are only touched on the
				// explicit Dispose path and never from the finalizer.
				if (bDisposing)
				{
					// Index 0 is always taken because DestroyPlugin removes that plugin from the
					// collection; the empty catch keeps one failing teardown from stopping the
					// rest.
					while (m_collectionPlugins.Count > 0)
					{
						try
						{
							Plugin plugin = m_collectionPlugins[0];
							DestroyPlugin(plugin);
						}
						catch
						{ }
					}

					m_component.Dispose();
				}
			}

			// Set outside the bDisposing branch so a finalizer call also marks the instance as
			// disposed.
			m_bDisposed = true;
		}

        /// <summary>
        /// Finalizer
        /// </summary>
		~PluginManager() { Dispose(false); }
        #endregion

        #region Plugin-Basics

        /// <summary>
        /// Creates the plugin.
        /// </summary>
        /// <param name="pluginType">Type of the plugin.</param>
        /// <param name="param">The parameter.</param>
        /// <param name="additionArgs">The addition args.</param>
        protected Plugin CreatePlugin(PluginType pluginType, Parameter param, object[] additionArgs)
        {
            // The PluginType builds the instance first; the plugin is added only after that
            // returns, so a throwing creation leaves the collection unchanged and raises no Added
            // event.
            Plugin plugin = pluginType.CreatePlugin(param, additionArgs);
            m_collectionPlugins.Add(plugin);

            return plugin;
        }

        /// <summary>
        /// Destroies the plugin.
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        protected void DestroyPlugin(Plugin plugin)
        {
            // Removal comes first, so the plugin is untracked and Removed has fired before its
            // type tears it down.
            m_collectionPlugins.Remove(plugin);
            plugin.Type.DestroyPlugin(plugin);
        }

        /// <summary>
        /// returns all default plugins
        /// </summary>
        public static PluginType[] GetDefaultLoadingPlugins()
        {
            // Scans only the load directories, not the application path, and asks each DLL for
            // types deriving from the controls, provider and adapter bases in that order, marking
            // each found type as default-loaded before collecting it.
            System.Collections.Generic.List<PluginType> defplugins = new System.Collections.Generic.List<PluginType>();
            foreach (DirectoryInfo dirinfo in PluginManager.PluginLoadDirectories)
            {
                if (Trace.IsActive)
                    Trace.WriteLine(String.Format("Searching for plugins of type '{0}' in directory '{1}'", typeof(Plugin).FullName, dirinfo.FullName));

                foreach (FileInfo fileinfo in dirinfo.GetFiles("*.dll"))
                {
                    try
                    {
                        if (Trace.IsActive)
                            Trace.WriteLine("Searching in assembly '" + fileinfo.FullName + "' for plugins");

                        // If a later lookup for the same file throws, the catch skips the
                        // remaining lookups for that file, but types already added from it stay in
                        // the result.
                        PluginType[] foundtypes = PluginType.GetTypesFromFile(fileinfo.FullName, typeof(Siemens.OptiClient.Plugins.Controls.ControlsPlugin));
                        foreach (PluginType type in foundtypes)
                            type.IsDefaultLoaded = true;
                        defplugins.AddRange(foundtypes);

                        foundtypes = PluginType.GetTypesFromFile(fileinfo.FullName, typeof(Siemens.OptiClient.Plugins.Providers.Provider));
                        foreach (PluginType type in foundtypes)
                            type.IsDefaultLoaded = true;
                        defplugins.AddRange(foundtypes);

                        foundtypes = PluginType.GetTypesFromFile(fileinfo.FullName, typeof(Siemens.OptiClient.Plugins.Adapters.Adapter));
                        foreach (PluginType type in foundtypes)
                            type.IsDefaultLoaded = true;
                        defplugins.AddRange(foundtypes);

                        if (Trace.IsActive)
                            Trace.WriteLine("Searching in assembly '" + fileinfo.FullName + "' completed");
                    }
                    catch (Exception ex) { Failure.DoException(ex, "Error while search in assembly '" + fileinfo.FullName + "'"); }
                }
            }
            // The count traced here is the total over all directories and all three base types.
            if (Trace.IsActive)
                Trace.WriteLine("Searching completed <" + defplugins.Count + "> plugins were found");

            return defplugins.ToArray();
        }

        /// <summary>
        /// Searches the plugins.
        /// </summary>
        public static PluginType[] SearchPlugins(Type pluginType)
        {
            // Unlike GetDefaultLoadingPlugins, this scans the application path plus the search
            // directories, filters by the caller's base type and does not mark types as
            // default-loaded.
            System.Collections.Generic.List<PluginType> plugins = new System.Collections.Generic.List<PluginType>();
            foreach (DirectoryInfo dirinfo in PluginManager.PluginSearchDirectories)
            {
                if (Trace.Active)
                    Trace.WriteLine("Searching for plugins of type '" + typeof(Siemens.OptiClient.Plugins.Plugin).FullName + "' in directory '" + dirinfo.FullName + "'");

                foreach (FileInfo fileinfo in dirinfo.GetFiles("*.dll"))
                {
                    try
                    {
                        if (Trace.Active)
                            Trace.WriteLine("Searching in assembly (E) '" + System.IO.Path.GetFileName(fileinfo.FullName) + "' for plugins");

                        plugins.AddRange(PluginType.GetTypesFromFile(fileinfo.FullName, pluginType));

                        if (Trace.Active)
                            Trace.WriteLine("Searching in assembly (L) '" + System.IO.Path.GetFileName(fileinfo.FullName));
                    }
                    catch (Exception ex) { Failure.DoException(ex, "Error while search in assembly '" + fileinfo.FullName + "'"); }
                }
            }
            if (Trace.IsActive)
                Trace.WriteLine("Searching completed <" + plugins.Count + "> plugins were found");

            return plugins.ToArray();
        }

        /// <summary>
        /// Rebuilt from the registry on every read, so two reads can return different lists.
        /// </summary>
        internal static DirectoryInfo[] PluginSearchDirectories
        {
            get
            {
                System.Collections.Generic.List<DirectoryInfo> result = new System.Collections.Generic.List<DirectoryInfo>();

                // The application path is always the first search directory, ahead of any registry
                // entries.
                result.Add(new DirectoryInfo(Siemens.Runtime.Application.AppPath));

                // Each value name under this subkey stands for one directory; "?" is passed to
                // Read as the third argument and afterwards treated as "no usable value".
                string cSubkey = "PluginPath4Searching";
                string[] Pathes = Registry.GetValueNames(cSubkey);
                foreach (string sValue in Pathes)
                {
                    string cVal = Registry.Read(cSubkey, sValue, "?");
                    if (cVal == "?")
                    {
                        // A "?" result is read once more; if it is still "?", the entry is skipped
                        // by the check below.
                        cVal = Registry.Read(cSubkey, sValue, "?");
                    }
                    try
                    {
                        // Empty values and the "?" marker are skipped and the path is trimmed; if
                        // DirectoryInfo rejects the path, for example because of invalid
                        // characters, the entry is only traced and left out.
                        if (!String.IsNullOrEmpty(cVal) && cVal != "?")
                            result.Add(new DirectoryInfo(cVal.Trim()));
                    }
                    catch (Exception ex)
                    {
                        if (Trace.IsActive)
                            Trace.WriteLine("Couldn't add directory '" + cVal + "' because of: " + ex.Message);
                    }
                }
                return result.ToArray();
            }
        }

        internal static DirectoryInfo[] PluginLoadDirectories
        {
            get
            {
                System.Collections.Generic.List<DirectoryInfo> result = new System.Collections.Generic.List<DirectoryInfo>();

                // Same reading scheme as PluginSearchDirectories, but from the loading subkey and
                // without the application path, so an empty subkey yields no directories at all.
                string cSubkey = "PluginPath4Loading";
                string[] Paths = Registry.GetValueNames(cSubkey);
                foreach (string sValue in Paths)
                {
                    string cVal = Registry.Read(cSubkey, sValue, "?");
                    if (cVal == "?")
                    {
                        cVal = Registry.Read(cSubkey, sValue, "?");
                    }
                    try
                    {
                        if (!String.IsNullOrEmpty(cVal) && cVal != "?")
                            result.Add(new DirectoryInfo(cVal.Trim()));
                    }
                    catch (Exception ex)
                    {
                        if (Trace.IsActive)
                            Trace.WriteLine("Couldn't add directory '" + cVal + "' because of: " + ex.Message);
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Gets a <see cref="Plugin"/> from the specified type
        /// </summary>
        /// <param name="pluginType">The type from which to resolve the <see cref="Plugin"/></param>
        internal static Plugin GetPlugin(PluginType pluginType)
        {
            // Matching is by full type name rather than by PluginType identity, so a separately
            // created PluginType for the same class still finds the running plugin. The managers
            // are checked in the order controls, provider, adapter, and the first match wins.
            foreach (Plugin p in m_managerControlsPlugins)
            {
                if (p.Type.FullTypeName == pluginType.FullTypeName)
                    return p;
            }
            foreach (Plugin p in m_managerProviderPlugins)
            {
                if (p.Type.FullTypeName == pluginType.FullTypeName)
                    return p;
            }
            foreach (Plugin p in m_managerAdapterPlugins)
            {
                if (p.Type.FullTypeName == pluginType.FullTypeName)
                    return p;
            }
            // Null means no manager holds a plugin of that type.
            return null;
        }
        #endregion

        #region services
        /// <summary>
        /// Gets a service instance of the specified type 
        /// </summary>
        /// <param name="typeService">The type of the service which to query for.</param>
        /// <returns>A <see cref="Service"/> instance. null if no service was found with the specified type</returns>
        public static Service GetService(Type typeService)
        {
            // Try to get a service from any adapter
            lock (AdapterPlugins.SyncRoot)
            {
                // Returns the first service whose runtime type is typeService or derives from or
                // implements it; all adapters are searched before any provider, so an adapter's
                // service wins when both offer a match.
                foreach (Adapters.Adapter adapter in AdapterPlugins)
                {
                    foreach (Service service in adapter.GetServices())
                    {
                        if (typeService.IsAssignableFrom(service.GetType()))
                            return service;
                    }
                }
            }
            // Try to get a service from any provider
            lock (ProviderPlugins.SyncRoot)
            {
                foreach (Provider provider in ProviderPlugins)
                {
                    foreach (Service service in provider.GetServices())
                    {
                        if (typeService.IsAssignableFrom(service.GetType()))
                            return service;
                    }
                }
            }
            // Reached only when no adapter or provider offered a matching service.
            return null;
        }

        /// <summary>
        /// Gets all service instances of the specified type
        /// </summary>
        /// <typeparam name="TService">The type of the services to retrieve</typeparam>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerator&lt;TService&gt;"/> instance</returns>
        public static IEnumerable<TService> GetServices<TService>() where TService : Service
        {
            // As an iterator, nothing runs until enumeration starts. Each lock is held across the
            // yield returns, so a manager stays locked while the caller processes its items, and a
            // stopped enumeration releases the lock only when the enumerator is disposed, as
            // foreach does.
            lock (AdapterPlugins.SyncRoot)
            {
                foreach (Adapters.Adapter adapter in AdapterPlugins)
                {
                    foreach (Service service in adapter.GetServices())
                    {
                        // The as-cast filters by assignability, the same test GetService makes
                        // with IsAssignableFrom.
                        TService requestedService = service as TService;
                        if (requestedService != null)
                            yield return requestedService;
                    }
                }
            }
            lock (ProviderPlugins.SyncRoot)
            {
                foreach (Provider provider in ProviderPlugins)
                {
                    foreach (Service service in provider.GetServices())
                    {
                        TService requestedService = service as TService;
                        if (requestedService != null)
                            yield return requestedService;
                    }
                }
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gives derived managers access to the plugins this instance created through CreatePlugin.
        /// </summary>
        protected PluginCollection PluginsCollection { get { return m_collectionPlugins; } }

        /// <summary>
        /// Gets the ControlsPlugin manager
        /// </summary>
        /// <value>The controls plugins.</value>
        public static ControlsPluginsManager ControlsPlugins
        {
            get { return m_managerControlsPlugins; }
        }

        /// <summary>
        /// Access the plugin manager for adapter plugins.
        /// </summary>
        public static AdapterPluginsManager AdapterPlugins
        {
            get { return m_managerAdapterPlugins; }
        }

        /// <summary>
        /// Access the plugin manager for provider plugins.
        /// </summary>
        public static ProviderPluginsManager ProviderPlugins
        {
            get { return m_managerProviderPlugins; }
        }

        /// <summary>
        /// Gets a list of all plugins attacheds.
        /// </summary>
        public static Plugin[] Plugins
        {
            get
            {
                // Builds a snapshot in the order adapter, provider, controls, locking each manager
                // only while copying it; the returned array does not follow later additions or
                // removals.
                System.Collections.Generic.List<Plugin> plugins = new System.Collections.Generic.List<Plugin>();

                lock (AdapterPlugins.SyncRoot)
                {
                    foreach (Adapters.Adapter plugin in AdapterPlugins)
                    {
                        plugins.Add(plugin);
                    }
                }
                lock (ProviderPlugins.SyncRoot)
                {
                    foreach (Providers.Provider plugin in ProviderPlugins)
                    {
                        plugins.Add(plugin);
                    }
                }
                lock (ControlsPlugins.SyncRoot)
                {
                    foreach (Controls.ControlsPlugin plugin in ControlsPlugins)
                    {
                        plugins.Add(plugin);
                    }
                }
                return plugins.ToArray();
            }
        }

        #endregion

        #region progress search
        /// <summary>
        /// Retrieves an enumeration of all the search progress. This offers the consumer with information on the progress of the plugin-search in a frame of 0 to 100 percent.
        /// </summary>
        public static IEnumerable<ProgressSearchResult> ProgressSearchPlugins()
        {
            // The first pass counts the DLL files in every search directory to get the total, and
            // the second pass reports against it; for example, directories with 3 and 5 DLLs give
            // a maximum of 8, and the fourth file processed reports 4 of 8.
            int iMaxProgressValue = 0;
            int iProgressValue = 0;
            foreach (DirectoryInfo dirinfo in PluginManager.PluginSearchDirectories)
            {
                var list = dirinfo.GetFiles("*.dll");
                iMaxProgressValue += list.Length;
            }

            foreach (DirectoryInfo dirinfo in PluginManager.PluginSearchDirectories)
            {
                if (Trace.Active)
                    Trace.WriteLine("Searching for plugins of type '" + typeof(Siemens.OptiClient.Plugins.Plugin).FullName + "' in directory '" + dirinfo.FullName + "'");

                // A new plugin model is created for each directory and used to load module plugins
                // from each assembly in it.
                var m_pluginModel = new Siemens.PluginModel.Internal.PluginModel();
                Siemens.PluginModel.IPlugin Plugin = null;
                foreach (FileInfo fileInfo in dirinfo.GetFiles("*.dll"))
                {
                    // Incremented before any work, so every file counts toward progress even if
                    // loading it fails.
                    iProgressValue++;

                    if (Trace.Active)
                        Trace.WriteLine("Searching in assembly '" + fileInfo.FullName + "' for plugins");

                    PluginType[] _types = null;

                    // A failure here is reported and treated as no types, so the same file is
                    // still tried as a module below.
                    try
                    {
                        _types = PluginType.GetTypesFromFile(fileInfo.FullName, typeof(Plugin));
                    }
                    catch (Exception ex)
                    {
                        Failure.DoException(ex, "Error while search in assembly '" + fileInfo.FullName + "'");
                        _types = null;
                    }

                    // iteriere über die im Assembly gefundenen OptiConnect-Plugins 
                    if (_types != null && _types.Length > 0)
                    {
                        foreach (PluginType type in _types)
                        {
                            // Each found plugin type is yielded with the current file's progress
                            // value, so several results can carry the same value.
                            PluginTypeProgressSearchResult result = new PluginTypeProgressSearchResult(type, iProgressValue, iMaxProgressValue);
                            yield return result;
                        }
                    }

                    // iteriere über die im Assembly gefundenen OptiElmerio-Module
                    try
                    {
                        if (Trace.IsActive)
                            Trace.WriteLine(String.Format("loading plugin assembly '{0}' ...", fileInfo.FullName));

                        // Assembly.LoadFrom throws BadImageFormatException for files that are not
                        // .NET assemblies, which is only traced; any other failure is traced
                        // together with its full exception text.
                        var _assembLoad = Assembly.LoadFrom(fileInfo.FullName);
                        Plugin = m_pluginModel.LoadPlugin(_assembLoad);
                    }
                    catch (BadImageFormatException)
                    {
                        if (Trace.Active)
                            Trace.WriteLine("error loading module '" + fileInfo.FullName + "' - This is not a .NET-assembly (BadImageFormatException)");
                        // Reset so that a module loaded from an earlier file is not reported again
                        // for this one, since the variable lives outside the file loop.
                        Plugin = null;
                    }
                    catch (Exception ex)
                    {
                        if (Trace.Active)
                            Trace.WriteLine("error loading module '" + fileInfo.FullName + "': " + Environment.NewLine + ex.ToString());
                        Plugin = null;
                    }

                    // Only files that produced a module yield this extra result.
                    if (Plugin != null)
                    {
                        if (Trace.Active)
                            Trace.WriteLine("Module '" + fileInfo.FullName + "' loaded successfully");

                        IPluginProgressSearchResult result = new IPluginProgressSearchResult(Plugin, iProgressValue, iMaxProgressValue);
                        yield return result;
                    }

                    if (Trace.Active)
                        Trace.WriteLine("Searching in assembly '" + fileInfo.FullName + "' completed");
                    // A plain progress result is yielded for every file, whether or not it held
                    // plugins, so a consumer can advance per file; with no DLL files at all,
                    // nothing is yielded.
                    ProgressSearchResult presult = new ProgressSearchResult(iProgressValue, iMaxProgressValue);
                    yield return presult;
                }
            }

        }
        #endregion

    }
}
