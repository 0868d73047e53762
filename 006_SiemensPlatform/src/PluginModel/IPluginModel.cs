using System;
using System.Reflection;

namespace Siemens.PluginModel
{
    /// <summary>
    /// Loads plug-in assemblies, activates the services they hold and keeps the services of the
    /// host and of the plug-ins in one service manager.
    /// </summary>
    public interface IPluginModel
    {
        /// <summary>
        /// Activates the plug-in of that id: a plug-in loaded before, or else a loaded assembly of
        /// that name.
        /// </summary>
        void ActivatePlugin(string id);

        void ActivatePlugin(Assembly assembly);

        /// <summary>
        /// Creates and registers just that service type of its plug-in.
        /// </summary>
        void ActivatePlugin(Type type);

        IPluginDescriptor GetPluginDescriptor(string id);

        IPluginDescriptor GetPluginDescriptor(Assembly assembly);

        /// <summary>
        /// Loads the plug-in of the assembly without activating it; null if the assembly holds no
        /// plug-in.
        /// </summary>
        IPlugin LoadPlugin(Assembly assembly);

        /// <summary>
        /// True if the assembly holds a public class with a public constructor taking an
        /// <see cref="IPluginContext"/>.
        /// </summary>
        bool IsPlugin(Assembly assembly);

        IPlugin[] Plugins { get; }

        IExtensionRegistry Registry { get; }

        IServiceManager ServiceManager { get; }

        /// <summary>
        /// Removes the plug-in and the services it registered.
        /// </summary>
        void UnloadPlugin(IPlugin plugin);
    }
}
