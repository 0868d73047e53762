using Siemens.Communication;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Communication.DeviceService
{
    /// <summary>
    /// The device features (forwards, hunting group log-in/log-off...) of the user's phone, as a
    /// service of the plug-in that offers them.
    /// </summary>
    public class DeviceService : Service
    {
        private readonly IServiceProvider m_serviceProvider;

        public DeviceService(Plugin plugin, IServiceProvider serviceProvider)
            : base(plugin, "CommunicationDeviceService")
        {
            m_serviceProvider = serviceProvider;
        }

        /// <summary>
        /// The device features of the phone's service provider.
        /// </summary>
        public DeviceFeatureManager DeviceFeatureManager
        {
            get { return m_serviceProvider == null ? null : m_serviceProvider.DeviceFeatureManager; }
        }
    }
}
