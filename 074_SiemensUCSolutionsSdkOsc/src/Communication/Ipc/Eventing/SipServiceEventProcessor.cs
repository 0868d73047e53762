using OpenScape.Logger;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This processor process the sip service events.
    /// </summary>
    class SipServiceEventProcessor : AbstractEventProcessor
    {
        /// <summary>
        /// Create a SipServiceEventProcessor.
        /// </summary>
        public SipServiceEventProcessor()
        {
        }
    }
}
