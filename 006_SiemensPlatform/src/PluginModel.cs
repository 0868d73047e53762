/*
 * Exposes one process-wide plugin model by wrapping the internal
 * Siemens.PluginModel.Internal.PluginModel and forwarding every IPluginModel member to it
 * unchanged. The instance is created eagerly in a static field and the constructor is private, so
 * GetInstance is the only way in. Every caller therefore shares the same plugins, extension
 * registry and service manager. ToString adds a readable list of the loaded plugin ids.
 */
using System;
using System.Reflection;
using System.Text;
using Siemens.PluginModel;
using Siemens.PluginModel.Internal;

namespace Siemens.Platform
{
    /// <summary>
    /// Represents the Singleton of the PluginModel Class
    /// </summary>
    public class PluginModel : IPluginModel
    {
        /// <summary>
        /// The CLR runs this static initializer once, before first use of the type, so no locking
        /// is needed to build the singleton.
        /// </summary>
        private static PluginModel _instance = new PluginModel();

        private IPluginModel _pluginModel;

        private PluginModel()
        {
            // All real work is done by the wrapped model; this class keeps no other state.
            _pluginModel =
                new Siemens.PluginModel.Internal.PluginModel();
        }


        /// <summary>
        /// The return type is the interface, so callers depend only on IPluginModel and not on this
        /// wrapper.
        /// </summary>
        public static IPluginModel GetInstance()
        {
            return _instance;
        }


        #region IPluginModel Members

        public void ActivatePlugin(string id)
        {
            _pluginModel.ActivatePlugin(id);
        }

        public void ActivatePlugin(Assembly assembly)
        {
            _pluginModel.ActivatePlugin(assembly);
        }

        public void ActivatePlugin(Type type)
        {
            _pluginModel.ActivatePlugin(type);
        }

        public IPluginDescriptor GetPluginDescriptor(string id)
        {
            return _pluginModel.GetPluginDescriptor(id);
        }

        public IPluginDescriptor GetPluginDescriptor(Assembly assembly)
        {
            return _pluginModel.GetPluginDescriptor(assembly);
        }

        public IPlugin LoadPlugin(Assembly assembly)
        {
            return _pluginModel.LoadPlugin(assembly);
        }

        public bool IsPlugin(Assembly assembly)
        {
            return _pluginModel.IsPlugin(assembly);
        }

        /// <summary>
        /// Read from the wrapped model on every access; nothing is cached here.
        /// </summary>
        public IPlugin[] Plugins
        {
            get { return _pluginModel.Plugins; }
        }

        public IExtensionRegistry Registry
        {
            get { return _pluginModel.Registry; }
        }

        public IServiceManager ServiceManager
        {
            get { return _pluginModel.ServiceManager; }
        }

        public void UnloadPlugin(IPlugin plugin)
        {
            _pluginModel.UnloadPlugin(plugin);
        }

        #endregion

        #region overriden methods

        public override string ToString()
        {
            StringBuilder str = new StringBuilder("Siemens.Platform.PluginModel"); 
            str.Append(" Plugins ["); 
            // Each id is followed by " | ", so plugins a and b give "Siemens.Platform.PluginModel
            // Plugins [a | b | ]", and no plugins give "Plugins []".
            foreach (IPlugin _plugin in _pluginModel.Plugins)
            {
                str.Append(_plugin.Descriptor.Id) ;
                str.Append(" | "); 
            }                
            str.Append("]"); 
            return str.ToString();
        }   
     
        #endregion    
    }
}
