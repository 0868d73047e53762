using System;
using System.Collections.Generic;
using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// The common classes shared by all delegates are bundled in this abstract class.
    /// </summary>
    public abstract class AbstractDelegate : Delegate, Eventing, EventDispatcher
    {	
        private static LogDispatcher log = LogDispatcher.Instance;


        private Dictionary<Type, List<Subscription>> eventTypeHandlerMap = new Dictionary<Type, List<Subscription>>();	
       	
        protected EventProcessor eventProcessor = null;
	
        private Object subscriptionLock = new Object();

        protected abstract Type getEventGroupType();


        /// <summary>
        /// This calls the abstract getEventGroupType from the base constructor, before the subclass
        /// constructor has run, so the override must not depend on subclass fields.
        /// </summary>
        public AbstractDelegate()
        {
            Type eventGroupType = getEventGroupType();
            if (eventGroupType != null)
            {
                EventProcessorFactory.registerProcessor(eventGroupType);
            }
        }
	
        /// <summary>
        /// Default request timeout, 10000, which is 10 seconds if the unit is milliseconds.
        /// </summary>
        public static int getDefaultRequestTimeoutValue()
        {
            return 10000;
        }

        /// <summary>
        /// Sends a Request to the PAConnector.
        /// </summary>
        /// <param name="request">the specific Request</param>
        /// <param name="reqParams">the Request specific parameters</param>
        /// <returns>the Request handle</returns>
        public RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, RequestParams reqParams)
        {
            return InterProcessCommunicationFactory.getInstance().sendRequest(request, null, reqParams);
        }


        /// <summary>
        /// Sends a Request to the PAConnector.
        /// </summary>
        /// <param name="request">the specific Request</param>
        /// <param name="listener">the optional CallbackListener</param>
        /// <param name="reqParams">the Request specific parameters</param>
        /// <returns>the Request handle</returns>
        public RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, CallbackListener listener, RequestParams reqParams)
        {
            return InterProcessCommunicationFactory.getInstance().sendRequest(request, listener, reqParams);
        }


        /// <summary>
        /// Used to subscribe for eventGroup specific Events.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="callback"></param>
        /// <returns>Return Subscription object</returns>
        /// <exception cref="System.Exception">Will be thrown if no event processor is registered 
        /// for the provided eventGroup. Applications should call the abstract delegate's 
        /// registerEventProcessor() first, before they can subscribe at all.</exception>
        public Subscription subscribe(Type eventType, EventHandler callback)
        {
            // Registers the callback for one event type; subscribing with the group type itself
            // receives every event of the group. A null callback returns null and registers
            // nothing.
            List<Subscription> subscriptionList = null;
            Subscription subscription = null;


            //Check if the common event processor has been registered.  If not, look up the concrete
            //eventProcessor (singleton).
            if (eventProcessor == null)
            {
                //Retrieve the event group type
                eventProcessor = EventProcessorFactory.getProcessor(getEventGroupType());
                if (eventProcessor != null)
                {
                    //Bind this dispatcher to the event processor.
                    eventProcessor.addEventDispatcher(this);
                }
                else
                {
                    throw new System.Exception("No responsible EventProcessor found!");
                }
            }

            if (callback != null)
            {
                //Subscribe
                subscription = new Subscription(eventType, callback);

                lock (subscriptionLock)
                {
                    //Check if this generic event processor already registered some handlers.
                    if (!eventTypeHandlerMap.ContainsKey(eventType))
                    {
                        subscriptionList = new List<Subscription>();
                        subscriptionList.Add(subscription);
                        eventTypeHandlerMap.Add(eventType, subscriptionList);
                    }
                    //Add to existing list of event handlers
                    else
                    {
                        if (eventTypeHandlerMap.ContainsKey(eventType))
                        {
                            subscriptionList = eventTypeHandlerMap[eventType];
                            if (subscriptionList != null)
                            {
                                subscriptionList.Add(subscription);
                            }
                        }
                    }
                }
            }

            return subscription;
        }


        /// <summary>
        /// Used to unsubscribe Events.
        /// </summary>
        /// <param name="subscription"></param>
        public void unsubscribe(Subscription subscription)
        {
            List<Subscription> subscriptionList = null;

            // The map lookup happens outside the lock; the list is only changed under it.
            if (subscription != null)
            {
                if (eventTypeHandlerMap.ContainsKey(subscription.getEventType()))
                {
                    subscriptionList = eventTypeHandlerMap[subscription.getEventType()];
                }

                lock (subscriptionLock)
                {
                    if (subscriptionList != null)
                    {
                        subscriptionList.Remove(subscription);
                    }
                }
            }
        }

        /// <summary>
        /// A copy of the subscriptions of an event type, taken under subscriptionLock, so it can
        /// be walked while others subscribe or unsubscribe.
        /// </summary>
        private List<Subscription> CopySubscriptions(Type eventType)
        {
            lock (subscriptionLock)
            {
                List<Subscription> subscriptionList = eventTypeHandlerMap[eventType];
                return subscriptionList != null ? new List<Subscription>(subscriptionList) : null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="eventToDispatch"></param>
        public void dispatchEvent(Event eventToDispatch)
        {
            // Exact-type subscribers are called first, then group subscribers. An event whose type
            // is the group type itself reaches those subscribers twice.
            List<Subscription> subscriptionList = null;


            EventHandler eventHandler = null;

            if (eventToDispatch != null)
            {
                //**************
                // specific
                //**************
                
                //Dispatch events registering for specific event types.
                if (eventTypeHandlerMap.ContainsKey(eventToDispatch.GetType()))
                {
                    subscriptionList = CopySubscriptions(eventToDispatch.GetType());
                    if (subscriptionList != null)
                    {
                        // A copy of the list taken under subscriptionLock is walked, so handlers
                        // run outside the lock. A throwing handler stops the remaining handlers.
                        foreach (Subscription subscription in subscriptionList)
                        {
                            eventHandler = subscription.getEventHandler();
                            eventHandler.handleEvent(eventToDispatch);

                        }
                    }
                    else
                    {
                        log.error("No event handler found for the following event: " + eventToDispatch.GetType().ToString());
                    }
                }

                //*************
                // all events
                //*************
                //Dispatch events registering for all events (empty type - all other events)
                Type eventGroupType = getEventGroupType();
                if(eventGroupType != null)
                {
                    if (eventTypeHandlerMap.ContainsKey(eventGroupType))
                    {
                        subscriptionList = CopySubscriptions(eventGroupType);
                        if (subscriptionList != null)
                        {
                            foreach (Subscription subscription in subscriptionList)
                            {
                                eventHandler = subscription.getEventHandler();
                                eventHandler.handleEvent(eventToDispatch);
                            }
                        }
                        else
                        {
                            log.error("No event handler found for the following event: " + eventToDispatch.GetType().ToString());
                        }
                    }
                }
            }
        }

       
    }
}
