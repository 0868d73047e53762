using OpenScape.Logger;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This processor process the device feature manager events.
    /// </summary>
    class DeviceFeatureManagerEventProcessor : AbstractEventProcessor
    {
        /// <summary>
        /// Create a DeviceFeatureManagerEventProcessor.
        /// </summary>
        public DeviceFeatureManagerEventProcessor()
        {
        }
    }
}
