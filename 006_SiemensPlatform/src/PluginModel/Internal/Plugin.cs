/*
 * Holds one loaded plug-in assembly and the list of service registrations made for it, so the
 * model can tell which service classes already exist and can later take back exactly those
 * entries. The object is its own descriptor. Every access to the list locks the list itself, and
 * readers get a copy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Siemens.PluginModel.Internal
{
    /// <summary>
    /// A loaded plug-in; it describes itself and remembers the services it registered.
    /// </summary>
    internal class Plugin : IPlugin, IPluginDescriptor
    {
        private readonly string _id;
        private readonly Assembly _assembly;
        /// <summary>
        /// One pair per registration, keyed by the type used in the service manager. A created
        /// class adds one pair for its own type and one for each interface it is registered under.
        /// </summary>
        private readonly List<KeyValuePair<Type, object>> _registrations = new List<KeyValuePair<Type, object>>();

        public Plugin(string id, Assembly assembly)
        {
            _id = id;
            _assembly = assembly;
        }

        public IPluginDescriptor Descriptor
        {
            get { return this; }
        }

        public string Id
        {
            get { return _id; }
        }

        public Assembly Assembly
        {
            get { return _assembly; }
        }

        public KeyValuePair<Type, object>[] Registrations
        {
            get
            {
                lock (_registrations)
                {
                    return _registrations.ToArray();
                }
            }
        }

        public bool IsActive(Type type)
        {
            lock (_registrations)
            {
                return _registrations.Exists(delegate(KeyValuePair<Type, object> registration) { return registration.Key == type; });
            }
        }

        public void Register(Type serviceType, object service)
        {
            lock (_registrations)
            {
                _registrations.Add(new KeyValuePair<Type, object>(serviceType, service));
            }
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
