using System;

namespace Siemens.PluginModel
{
    /// <summary>
    /// Holds the services of the host and of the plug-ins, each under the type it is asked for
    /// by.
    /// </summary>
    public interface IServiceManager
    {
        /// <summary>
        /// The service registered under <paramref name="serviceType"/>, else the first one that
        /// is of that type; null if there is none.
        /// </summary>
        object GetService(Type serviceType);

        /// <summary>
        /// Registers <paramref name="service"/> under <paramref name="serviceType"/>, replacing
        /// the one registered there before.
        /// </summary>
        void AddService(Type serviceType, object service);

        void RemoveService(Type serviceType);
    }
}
