using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This is the incoming event listener.
    /// </summary>
    class IncomingEventListener : EventListener
    {
        /// <summary>
        /// this function is called when an event is received.
        /// It dispatches the event to the right EventProcessor
        /// </summary>
        /// <param name="evt">the event</param>
        public void onEventReceived(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            // Events with no matching processor are dropped.
            EventProcessor eventProcessor = EventProcessorFactory.getProcessor(evt);

            if (eventProcessor != null)
            {
                eventProcessor.processEvent(evt);
            }
        }
    }
}
