using OpenScape.Logger;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
     /// <summary>
    /// This processor process the line manager events.
     /// </summary>
    class LineManagerEventProcessor : AbstractEventProcessor
    {
        /// <summary>
        /// Create a LineManagerEventProcessor.
        /// </summary>
        public LineManagerEventProcessor()
        {
        }
    }
}
