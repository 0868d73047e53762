using System;
using System.Collections.Generic;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This class implements EventProcessor and is the base class for all EventProcessors.
    /// </summary>
    abstract class AbstractEventProcessor : EventProcessor
    {
        private List<EventDispatcher> dispatchers = new List<EventDispatcher>();
        private Object dispatchersLock = new Object();

        /// <summary>
        /// add a EventDispatcher.
        /// </summary>
        /// <param name="dispatcher">the event dispatcher</param>
        public void addEventDispatcher(EventDispatcher dispatcher)
        {
            lock (dispatchersLock)
            {
                if (dispatcher != null)
                {
                    // Duplicates are not filtered, so a dispatcher added twice receives each event
                    // twice.
                    dispatchers.Add(dispatcher);
                }
            }
        }

        /// <summary>
        /// process an Event.
        /// this function dispatchs the event to event dispatcher.
        /// </summary>
        /// <param name="evt">the event</param>
        public void processEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            List<EventDispatcher> dispatchersArray = null;
            lock (dispatchersLock)
            {
                // Dispatching works on a snapshot, so dispatchers can be added during dispatch
                // without the lock being held for the callbacks.
                dispatchersArray = new List<EventDispatcher>(dispatchers);
            }

            foreach (EventDispatcher dispatcher in dispatchersArray)
            {
                dispatcher.dispatchEvent(evt);
            }
        }
    }
}
