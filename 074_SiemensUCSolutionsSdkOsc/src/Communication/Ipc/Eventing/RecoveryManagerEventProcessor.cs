using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This processor process the recovery manager events.
    /// </summary>
    class RecoveryManagerEventProcessor : AbstractEventProcessor
    {
        /// <summary>
        /// Create a RecoveryManagerEventProcessor.
        /// </summary>
        public RecoveryManagerEventProcessor()
        {
        }
    }
}
