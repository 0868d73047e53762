/*
 * Implements the Connection contract on a platform virtual channel rather than a real pipe. On
 * construction it subscribes to service registration and tries at once to fetch the channel; once
 * the channel is found, it registers itself as the channel's listener. Outgoing XML strings go
 * straight to the channel under a write lock. Incoming strings arrive through handleMessage, are
 * deserialized to IpcMsg and passed to the registered message listeners. State changes update a
 * stored state and are passed to state listeners, and data can only be received through listeners,
 * never by calling read.
 */
using System;
using Exception = System.Exception;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Util;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using System.Collections;
using Siemens.Diagnostics.Logging;
using Siemens.Platform.Services;
using Siemens.Platform.VirtualChannel;
using StreamReader = System.IO.StreamReader;
using System.IO;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    /// <summary>
    /// Connection class enabling interprocess communication through a virtual channel.
    /// </summary>
    class VirtualChannelConnectionImpl : PipeConnectionImpl
    {
        /// <summary>
        /// Adds no behaviour of its own; the base constructor does the attaching to the virtual
        /// channel.
        /// </summary>
        public VirtualChannelConnectionImpl() : base()
        {
        }
    }
 
    /// <summary>
    /// Connection class enabling interprocess communication through a pipe.
    /// </summary>
    class PipeConnectionImpl : Connection, IVirtualChannelListener
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        private ConnectionState connectionState;

        /// <summary>
        /// Both stay null until the platform service registry can supply the channel. While
        /// _virtualChannel is null, write drops messages without error.
        /// </summary>
        IVirtualChannel _virtualChannel;
        IVirtualChannelService _virtualChannelService;

        private ArrayList messageListeners = new ArrayList();
        private ArrayList connectionStateListeners = new ArrayList();
        private Object connectLock = new Object();
        private Object disconnectLock = new Object();
        private Object writeLock = new Object();


        /// <summary>
        /// Constructor
        /// </summary>
        public PipeConnectionImpl() : base()
        {
            // Attaching here means the listener may already be registered before any caller
            // invokes connect.
            ConnectToVirtualChannel();
        }

        /// <summary>
        /// Connect to the VirtualChannel
        /// </summary>
        private void ConnectToVirtualChannel()
        {
            if (_virtualChannelService == null)
            {
                // The handler is subscribed first and then called once by hand. A channel that is
                // already registered is picked up now, and one registered later is picked up by
                // the event.
                Siemens.Platform.Services.Service.Added += Service_Added;
                Service_Added(this, new ServiceEventArgs(null));
            }
        }

        /// <summary>
        /// A service (e.g. IVirtualChannel) has been added to the ServiceContainer      
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Service_Added(object sender, ServiceEventArgs e)
        {
            // This null check makes repeated events harmless: once a channel has been found, later
            // service additions are ignored.
            if (_virtualChannel == null)
            {
                _virtualChannel = Siemens.Platform.Services.Service.GetService(typeof(Siemens.Platform.VirtualChannel.IVirtualChannel)) as IVirtualChannel;

                if (_virtualChannel != null)
                {
                    // The listener is registered only if the channel object also implements
                    // IVirtualChannelService. Otherwise writes still work but nothing is received.
                    _virtualChannelService = _virtualChannel as IVirtualChannelService;

                    if (_virtualChannelService != null)
                    {

                        // set the Listener for events from server to client
                        _virtualChannelService.AddListener(this);
                    }
                }
            }
        }

        /// <summary>
        /// These two handlers turn the channel service's connect and disconnect events into the
        /// connection's own states.
        /// </summary>
        private void VirtualChannelService_Disconnected(object sender, EventArgs e)
        {
            onConnectionStateChanged(ConnectionState.DISCONNECTED);
        }

        private void VirtualChannelService_Connected(object sender, EventArgs e)
        {
            onConnectionStateChanged(ConnectionState.CONNECTED);
        }


        /// <summary>
        /// Connects to the pipe
        /// </summary>
        public void connect()
        {
            lock (connectLock)
            {
                // Attaching is retried only while no channel service has been obtained; once
                // attached, connect changes nothing.
                ConnectToVirtualChannel();
            }
        }

        /// <summary>
        /// Disconnects from the pipe
        /// </summary>
        public void disconnect()
        {
            lock (disconnectLock)
            {
                try
                {
                    log.Debug("Removing IVirtualChannelListener");
                }
                catch (Exception ex)
                {
                    log.Error("Error during Removing IVirtualChannelListener!", ex);
                }

            }
        }


        /// <summary>
        /// Reads XML message string from the pipe
        /// </summary>
        /// <returns></returns>
        public String read()
        {
            // Incoming data is pushed to listeners through handleMessage, so every call to read
            // throws.
            throw new Siemens.UCSolutions.Sdk.Osc.Common.Exception.SDKRuntimeException("Error: Read can only be performed via IMessageListener!");
        }

        /// <summary>
        /// Writes an XML message to the pipe
        /// </summary>
        /// <param name="message">XML message string</param>
        public void write(String message)
        {
            try
            {
                lock (writeLock)
                {
                    if (_virtualChannel != null)
                    {
                        // The write lock lets only one message be written at a time. Any channel
                        // exception is rethrown as SDKRuntimeException carrying the original
                        // message and exception.
                        _virtualChannel.Write(message);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Siemens.UCSolutions.Sdk.Osc.Common.Exception.SDKRuntimeException("Error writing to VirtualChannel\n(" + e.Message + ")", e);
            }
        }



        public ConnectionState getConnectionState()
        {
            return this.connectionState;
        }



        public void addMessageListener(MessageListener listener)
        {
            lock (messageListeners)
            {
                // Null and duplicate listeners are ignored, so each listener receives each message
                // at most once.
                if (listener != null && !messageListeners.Contains(listener))
                {
                    messageListeners.Add(listener);
                }
            }
        }

        public void removeMessageListener(MessageListener listener)
        {
            lock (messageListeners)
            {
                // Removing a listener that is not present does nothing, since ArrayList.Remove
                // ignores missing items.
                messageListeners.Remove(listener);
            }
        }


        public void addConnectionStateListener(ConnectionStateListener listener)
        {
            lock (connectionStateListeners)
            {
                if (listener != null && !connectionStateListeners.Contains(listener))
                {
                    connectionStateListeners.Add(listener);
                }
            }
        }

        public void removeConnectionStateListener(ConnectionStateListener listener)
        {
            lock (connectionStateListeners)
            {
                connectionStateListeners.Remove(listener);
            }
        }


        void IVirtualChannelListener.handleMessage(string msg)
        {
            try
            {
                // Empty input is logged and dropped. Any exception from deserialization or
                // delivery is caught and logged below, so it does not propagate back into the
                // channel.
                if (!String.IsNullOrEmpty(msg))
                {
                    IpcMsg ipcMsg = deserialize(msg);
                    if (ipcMsg != null)
                    {
                        onMessageReceived(ipcMsg);
                    }
                }
                else
                {
                    log.Error("Received an invalid (null or empty) message.");
                }
            }
            catch (Exception ex)
            {
                log.Error("Caught an unexpected exception, details: ", ex);
            }
        }

        /// <summary>
		/// Deserialization of an input string 
		/// </summary>
		/// <param name="xmlIpcMsg"></param>
		/// <returns>deserialized IpcMsg-class</returns>
		private IpcMsg deserialize(String xmlIpcMsg)
        {
            // Converts the XML string to an IpcMsg through ObjXmlConverter. handleMessage skips
            // delivery when this yields null.
            return (IpcMsg)ObjXmlConverter.xml2Obj(xmlIpcMsg, typeof(IpcMsg));
        }

        /// <summary>
        /// This method is invoked on reception of new messages on the transport.
        /// </summary>
        /// <param name="ipcMsg">The received message.</param>
        private void onMessageReceived(IpcMsg ipcMsg)
        {
            // Each listener is called in its own try block, so one listener that throws does not
            // stop delivery to the others.
            for (int i = 0; i < this.messageListeners.Count; i++)
            {
                MessageListener messageListener = (MessageListener)(messageListeners[i]);
                if (messageListener != null)
                {
                    try
                    {
                        messageListener.onMessageReceived(ipcMsg);
                    }
                    catch (Exception e)
                    {
                        log.Error(e.Message);
                    }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="state"></param>
        public void onConnectionStateChanged(Siemens.Net.Ipc.ConnectionState state)
        {
            // Only CLOSED and OPENED are translated. Any other transport state is ignored and
            // leaves the stored state unchanged.
            switch (state)
            {
                case Siemens.Net.Ipc.ConnectionState.CLOSED:
                    // The argument is this namespace's ConnectionState, so overload resolution
                    // picks the private overload below rather than recursing into this method.
                    onConnectionStateChanged(ConnectionState.DISCONNECTED);
                    break;
                case Siemens.Net.Ipc.ConnectionState.OPENED:
                    onConnectionStateChanged(ConnectionState.CONNECTED);
                    break;
            }
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionState"></param>
        private void onConnectionStateChanged(ConnectionState connectionState)
        {
            log.Debug("onConnectionStateChanged: " + connectionState.ToString());

            // The state is stored before listeners are notified, so a listener that calls
            // getConnectionState in its callback already sees the new value.
            this.connectionState = connectionState;
            for (int i = 0; i < this.connectionStateListeners.Count; i++)
            {
                ConnectionStateListener connectionStateListener = (ConnectionStateListener)(this.connectionStateListeners[i]);
                if (connectionStateListener != null)
                {
                    try
                    {
                        connectionStateListener.onConnectionStateChanged(connectionState);
                    }
                    catch (Exception e)
                    {
                        log.Error(e.Message);
                    }
                }
            }
        }

    }
}
