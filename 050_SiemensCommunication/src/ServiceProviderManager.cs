using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// The service providers that are initialized in this process; a provider adds itself when it
    /// initializes and removes itself when it uninitializes.
    /// </summary>
    public static class ServiceProviderManager
    {
        private static List<IServiceProvider> _serviceProviders = new List<IServiceProvider>();

        public static IServiceProvider[] ServiceProvider
        {
            get
            {
                lock (_serviceProviders)
                    return _serviceProviders.ToArray();
            }
        }

        public static void Add(IServiceProvider serviceProvider)
        {
            lock (_serviceProviders)
            {
                if (!_serviceProviders.Contains(serviceProvider))
                    _serviceProviders.Add(serviceProvider);
            }
        }

        public static void Remove(IServiceProvider serviceProvider)
        {
            lock (_serviceProviders)
                _serviceProviders.Remove(serviceProvider);
        }
    }
}
