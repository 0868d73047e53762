/*
 * Keeps one EventProcessor per event group type in a static map and attaches a single
 * incoming-event listener to the shared event handler. registerProcessor wires that listener on
 * first use, then creates the processor for one of six known group types and stores it; unknown
 * types are logged and not stored. A lookup either takes the exact group type or scans for the
 * first registered type that the event object is an instance of. unregisterProcessor removes a
 * type from the map.
 */
using System;
using System.Collections.Generic;
using Siemens.Diagnostics.Logging;
using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    public static class EventProcessorFactory
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
        /// <summary>
        /// Keyed by event group type. Each key holds at most one processor, since registration
        /// skips types that are already present.
        /// </summary>
        private static Dictionary<Type, EventProcessor> processors = new Dictionary<Type, EventProcessor>();
       private static EventListener incomingEventListener = null;
       private static EventHandler eventHandler = null;
       private static Object registerLock = new Object();

        #region "accessor methods"

        /// <summary>
        /// In this class it is called only from registerProcessor under registerLock. So the
        /// listener is created and attached to the event handler once, before the first processor
        /// is stored.
        /// </summary>
        private static void init()
        {
            if (incomingEventListener == null)
            {
                incomingEventListener = new IncomingEventListener();
            }
            if (eventHandler == null)
            {
                eventHandler = EventHandlerFactory.getInstance();
                eventHandler.addEventListener(incomingEventListener);
            }
        }

        public static EventProcessor getProcessor(Type eventGroupType)
        {
            EventProcessor eventProcessor = null;
            // Exact-type lookup: a subtype of a registered group type is not found here. It
            // returns null for a type that was never registered or has been unregistered.
            if (processors.ContainsKey(eventGroupType))
            {
                eventProcessor = processors[eventGroupType];
            }
            return eventProcessor;
        }

        public static EventProcessor getProcessor(Object evt)
        {
            EventProcessor eventProcessor = null;
            lock (registerLock)
            {
                foreach (KeyValuePair<Type, EventProcessor> entry in processors)
                {
                    // IsInstanceOfType also matches subclasses and implemented interfaces. When
                    // several registered types match, Dictionary enumeration order decides which
                    // processor is returned first.
                    if (entry.Key.IsInstanceOfType(evt))
                    {
                        eventProcessor = entry.Value;
                        break;
                    }
                }
            }
            return eventProcessor;
        }

        #endregion
        
        public static void registerProcessor(Type eventGroupType)
        {
            lock (registerLock)
            {
                EventProcessor eventProcessor = null;

                init();
                // Registering a known type again does nothing, so the same group can be registered
                // repeatedly, for example from every AbstractDelegate constructor.
                if (!processors.ContainsKey(eventGroupType))
                {
                    //Call Service -> Call Event Group
                    //Line Service -> Line Event Group
                    //DeviceFeature Service -> DeviceFeature Event Group
                    //SoundService -> SoundServiceEventGroup
                    //Recovery -> RecoveryEventGroup
                   
                    if (eventGroupType == typeof(CallEvent))
                    {
                        eventProcessor = new CallManagerEventProcessor();
                    }
                    else if (eventGroupType == typeof(LineEvent))
                    {
                        eventProcessor = new LineManagerEventProcessor();
                    }
                    else if (eventGroupType == typeof(DeviceFeatureEvent))
                    {
                        eventProcessor = new DeviceFeatureManagerEventProcessor();
                    }
                    else if (eventGroupType == typeof(SoundServiceEvent))
                    {
                        eventProcessor = new SoundServiceEventProcessor();
                    }
                    else if (eventGroupType == typeof(SipServiceEvent))
                    {
                        eventProcessor = new SipServiceEventProcessor();
                    }
                    else if (eventGroupType == typeof(RecoveryManagerEvent))
                    {
                        eventProcessor = new RecoveryManagerEventProcessor();
                    }
                    else
                    {
                        log.Error("Unknown event group: " + eventGroupType.ToString());
                    }

                    if (eventProcessor != null)
                    {
                        processors.Add(eventGroupType, eventProcessor);
                    }
                }
            }
        }

        /// <summary>
        /// Taken under registerLock, like registration; removing an unknown or already
        /// removed type does nothing.
        /// </summary>
        public static void unregisterProcessor(Type eventGroupType)
        {
            if (eventGroupType != null)
            {
                lock (registerLock)
                {
                    processors.Remove(eventGroupType);
                }
            }
        }
    }
}
