using System;
using System.Collections.Generic;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    /// <summary>
    /// This factory creates and instance that implements EventHandler.
    /// </summary>
    class EventHandlerFactory
    {
        private static EventHandler instance = null;
        private static object connHandlerLock = new object();

        /// <summary>
        /// get an instance that implements EventHandler.
        /// </summary>
        /// <returns>an instance that implements EventHandler</returns>
        internal static EventHandler getInstance()
        {
            lock (connHandlerLock)
            {
                // Built and connected under the lock, the same way as the request and reply
                // handlers.
                if (instance == null)
                {
                    instance = new EventHandlerImpl();

                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();

                    Connection conn = connHandler.getConnection();
                    instance.setConnection(conn);
                }
            }
            return instance;
        }

        /// <summary>
        /// Create an instance of EventHandlerFactory
        /// </summary>
        private EventHandlerFactory()
        {
        }
    }

    /// <summary>
    /// This class is the implementation of EventHandler.
    /// </summary>
    class EventHandlerImpl : EventHandler, MessageListener
    {
        private Connection connection;
        private List<EventListener> eventListeners = new List<EventListener>();

        /// <summary>
        /// create an instance of EventHandlerImpl.
        /// </summary>
        public EventHandlerImpl()
        {
        }

        /// <summary>
        /// set the connection for exchanging messages.
        /// </summary>
        /// <param name="connection">for exchanging message</param>
        public void setConnection(Connection connection)
        {
            this.connection = connection;

            // Add a EventHandler as MessageListener 
            if (connection != null)
                connection.addMessageListener(this);
        }

        /// <summary>
        /// add a EventListener.
        /// </summary>
        /// <param name="listener">the EventListener</param>
        public void addEventListener(EventListener listener)
        {
            if (listener != null)
            {
                if (!eventListeners.Contains(listener))
                {
                    eventListeners.Add(listener);
                }
            }
        }

        /// <summary>
        /// this function removes a EventListener.
        /// </summary>
        /// <param name="listener">the EventListener</param>
        public void removeEventListener(EventListener listener)
        {
            eventListeners.Remove(listener);
        }

        /// <summary>
        /// this function notifies EventListeners with the event.
        /// </summary>
        /// <param name="evt">Event to be notified</param>
        public void notifyEventListeners(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            // Unlike reply notification, an exception from a listener here stops the listeners
            // after it and goes back to the connection.
            for (int i = 0; i < eventListeners.Count; i++)
            {
                EventListener listener = eventListeners[i];
                if (listener != null)
                {
                    listener.onEventReceived(evt);
                }
            }
        }

        /// <summary>
        /// this function is called when a message is received.
        /// </summary>
        /// <param name="ipcMsg">the ipc message</param>
        public void onMessageReceived(IpcMsg ipcMsg)
        {
            // Only Event payloads are handled; replies are left to ReplyHandlerImpl.
            Siemens.OptiClient.RemoteControlObjects.Event evt = ipcMsg.Item as Siemens.OptiClient.RemoteControlObjects.Event;
            
            if (evt != null)
            {
                notifyEventListeners(evt);
            }
        }

        //Logger
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
