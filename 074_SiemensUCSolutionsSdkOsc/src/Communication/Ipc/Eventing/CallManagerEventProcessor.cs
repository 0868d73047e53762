using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This processor process the call manager events.
    /// </summary>
    class CallManagerEventProcessor : AbstractEventProcessor
    {
        /// <summary>
        /// create a CallManagerEventProcessor.
        /// </summary>
		public CallManagerEventProcessor()
        {
        }
    }
}
