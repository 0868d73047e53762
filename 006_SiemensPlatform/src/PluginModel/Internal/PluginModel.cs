/*
 * Finds plug-ins by reflection, creates their service classes and records each one in a shared
 * service manager and in the owning plug-in, so unloading can take back what activation added. An
 * assembly becomes a plug-in once, keyed by its simple name, and later loads return the recorded
 * object. Activation walks the assembly's loadable types and creates each public concrete service
 * class through its IPluginContext constructor. It registers each one under its own type and its
 * interfaces. One lock guards the plug-in list, while creating and registering services runs
 * outside it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Platform.Services;

namespace Siemens.PluginModel.Internal
{
    /// <summary>
    /// A plug-in model: a plug-in is an assembly with public classes that take an
    /// <see cref="IPluginContext"/>; activating it creates those of them that are services and
    /// registers each under the interfaces it implements and its own type.
    /// </summary>
    public class PluginModel : IPluginModel
    {
        #region Fields

        private static readonly Siemens.Platform.Trace _trace = new Siemens.Platform.Trace("PLGMD", "PluginModel");

        /// <summary>
        /// Guards _plugins. LoadPlugin holds it while FindPlugin takes it again, which works
        /// because a Monitor lock is re-entrant on the same thread.
        /// </summary>
        private readonly object _lock = new object();
        private readonly List<Plugin> _plugins = new List<Plugin>();
        private readonly ExtensionRegistry _registry = new ExtensionRegistry();
        private readonly ServiceManager _serviceManager = new ServiceManager();
        private readonly PluginContext _context;

        #endregion


        #region Constructors

        /// <summary>
        /// The service manager is itself a service, so it can be asked for its services.
        /// </summary>
        public PluginModel()
        {
            _context = new PluginContext(_serviceManager);
            _serviceManager.AddService(typeof(ServiceManager), _serviceManager);
        }

        #endregion


        #region IPluginModel Members

        public void ActivatePlugin(string id)
        {
            // A plug-in loaded before wins. Otherwise the first assembly in the app domain whose
            // simple name equals the id, compared case-sensitively, is loaded.
            IPlugin plugin = FindPlugin(id);
            if (plugin == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.GetName().Name == id)
                    {
                        plugin = LoadPlugin(assembly);
                        break;
                    }
                }
            }
            if (plugin == null)
            {
                // Reached both when no assembly has that name and when the named assembly holds no
                // plug-in, since LoadPlugin returns null for it.
                throw new ArgumentException("No plug-in '" + id + "'", "id");
            }
            Activate((Plugin)plugin, null);
        }

        public void ActivatePlugin(Assembly assembly)
        {
            Plugin plugin = (Plugin)LoadPlugin(assembly);
            if (plugin == null)
            {
                throw new ArgumentException("'" + assembly.FullName + "' holds no plug-in", "assembly");
            }
            Activate(plugin, null);
        }

        public void ActivatePlugin(Type type)
        {
            Plugin plugin = (Plugin)LoadPlugin(type.Assembly);
            // LoadPlugin runs before the type is checked, so a call that throws here can still
            // have added the type's assembly to the plug-in list.
            if (plugin == null || !IsService(type))
            {
                throw new ArgumentException("'" + type.FullName + "' is no service of a plug-in", "type");
            }
            Activate(plugin, type);
        }

        public IPluginDescriptor GetPluginDescriptor(string id)
        {
            IPlugin plugin = FindPlugin(id);
            return plugin != null ? plugin.Descriptor : null;
        }

        public IPluginDescriptor GetPluginDescriptor(Assembly assembly)
        {
            return GetPluginDescriptor(assembly.GetName().Name);
        }

        public IPlugin LoadPlugin(Assembly assembly)
        {
            // Version and culture are ignored: two assemblies with the same simple name map to one
            // plug-in, the first one loaded.
            string id = assembly.GetName().Name;
            lock (_lock)
            {
                IPlugin plugin = FindPlugin(id);
                if (plugin != null)
                {
                    return plugin;
                }
                // Checking and adding inside one lock means two threads loading the same assembly
                // end up with one Plugin object.
                if (!IsPlugin(assembly))
                {
                    return null;
                }
                Plugin loaded = new Plugin(id, assembly);
                _plugins.Add(loaded);
                _trace.WriteLine("LoadPlugin", "'{0}' loaded", id);
                return loaded;
            }
        }

        public bool IsPlugin(Assembly assembly)
        {
            foreach (Type type in GetTypes(assembly))
            {
                // Any such class is enough, even one that does not implement IService. Such an
                // assembly loads, but activating it creates nothing.
                if (GetContextConstructor(type) != null)
                {
                    return true;
                }
            }
            return false;
        }

        public IPlugin[] Plugins
        {
            get
            {
                lock (_lock)
                {
                    return _plugins.ToArray();
                }
            }
        }

        public IExtensionRegistry Registry
        {
            get { return _registry; }
        }

        public IServiceManager ServiceManager
        {
            get { return _serviceManager; }
        }

        public void UnloadPlugin(IPlugin plugin)
        {
            Plugin loaded = plugin as Plugin;
            lock (_lock)
            {
                // Null, objects of another IPlugin implementation and a plug-in removed before are
                // ignored without error.
                if (loaded == null || !_plugins.Remove(loaded))
                {
                    return;
                }
            }
            foreach (KeyValuePair<Type, object> registration in loaded.Registrations)
            {
                // Compared by reference: if another service has since taken this key, from a later
                // activation or another plug-in, it is left in place. Removing a key does not
                // bring back a service it had replaced.
                if (_serviceManager.GetService(registration.Key) == registration.Value)
                {
                    _serviceManager.RemoveService(registration.Key);
                }
            }
            _trace.WriteLine("UnloadPlugin", "'{0}' unloaded", loaded.Id);
        }

        #endregion


        #region Methods

        private IPlugin FindPlugin(string id)
        {
            lock (_lock)
            {
                foreach (Plugin plugin in _plugins)
                {
                    if (plugin.Id == id)
                    {
                        return plugin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the plug-in's services not created yet (only <paramref name="only"/> if given)
        /// and registers each.
        /// </summary>
        private void Activate(Plugin plugin, Type only)
        {
            foreach (Type type in GetTypes(plugin.Assembly))
            {
                // Skips other types when only is set, non-services, and classes this plug-in
                // created before, so activating twice creates nothing new.
                if ((only != null && type != only) || !IsService(type) || plugin.IsActive(type))
                {
                    continue;
                }
                // Every service gets the same context and so the same service manager. A
                // constructor that throws surfaces as TargetInvocationException and ends the loop,
                // keeping the services already created.
                object service = GetContextConstructor(type).Invoke(new object[] { _context });
                plugin.Register(type, service);
                _serviceManager.AddService(type, service);
                foreach (Type serviceType in type.GetInterfaces())
                {
                    // Example: class Foo : IService, IFoo, IDisposable is registered under Foo and
                    // IFoo only. The test is a plain prefix, so any namespace beginning with
                    // System is skipped, and each kept key replaces what it held before.
                    if (serviceType != typeof(IService) && !serviceType.Namespace.StartsWith("System"))
                    {
                        plugin.Register(serviceType, service);
                        _serviceManager.AddService(serviceType, service);
                    }
                }
                _trace.WriteLine("Activate", "service '{0}' of '{1}' registered", type.FullName, plugin.Id);
            }
        }

        private static bool IsService(Type type)
        {
            return typeof(IService).IsAssignableFrom(type) && GetContextConstructor(type) != null;
        }

        private static ConstructorInfo GetContextConstructor(Type type)
        {
            // Type.IsPublic is false for nested types, so a public class nested in another class
            // never counts.
            if (!type.IsClass || type.IsAbstract || !type.IsPublic)
            {
                return null;
            }
            return type.GetConstructor(new Type[] { typeof(IPluginContext) });
        }

        /// <summary>
        /// The assembly's types that can be loaded; an assembly whose references are missing
        /// still shows the others.
        /// </summary>
        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types that failed to load appear as null in ex.Types and are dropped; the rest
                // are still returned.
                return Array.FindAll(ex.Types, delegate(Type type) { return type != null; });
            }
        }

        #endregion
    }
}
