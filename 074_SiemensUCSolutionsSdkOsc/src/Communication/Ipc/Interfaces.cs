using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Replyhandling;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc
{
    /// <summary>
    /// Sends requests to the application server; the replies come back to the request handle.
    /// </summary>
    public interface InterProcessCommunication
    {
        RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, CallbackListener listener, RequestParams reqParams);
    }

    /// <summary>
    /// Correlates the replies with the requests sent.
    /// </summary>
    public interface RequestReplyManager
    {
        void setReplyTimeout(int replyTimeout);

        int getReplyTimeout();

        RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, CallbackListener listener, RequestParams reqParams);
    }

    /// <summary>
    /// Told of each reply read from the connection.
    /// </summary>
    public interface ReplyListener
    {
        void onReplyReceived(Reply reply, ReplyContext replyContext);
    }
}

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Requesthandling
{
    using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;

    /// <summary>
    /// Writes requests to the connection.
    /// </summary>
    public interface RequestHandler
    {
        void setConnection(Connection connection);

        void sendRequestMessage(Siemens.OptiClient.RemoteControlObjects.Request request, RequestParams reqParams, RequestContext reqContext);
    }
}

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Replyhandling
{
    using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;

    /// <summary>
    /// Reads the replies from the connection and hands them to its listeners.
    /// </summary>
    public interface ReplyHandler
    {
        void setConnection(Connection connection);

        void addReplyListener(ReplyListener listener);

        void removeReplyListener(ReplyListener listener);
    }
}

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Eventing
{
    using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;

    /// <summary>
    /// Reads the events from the connection and hands them to its listeners.
    /// </summary>
    public interface EventHandler
    {
        void setConnection(Connection connection);

        void addEventListener(EventListener listener);

        void removeEventListener(EventListener listener);
    }

    /// <summary>
    /// Told of each event read from the connection.
    /// </summary>
    public interface EventListener
    {
        void onEventReceived(Event evt);
    }

    /// <summary>
    /// Processes the events of one group: hands each to the group's dispatchers.
    /// </summary>
    public interface EventProcessor
    {
        void addEventDispatcher(EventDispatcher dispatcher);

        void processEvent(Event evt);
    }

    /// <summary>
    /// Hands an event to those who subscribed to it.
    /// </summary>
    public interface EventDispatcher
    {
        void dispatchEvent(Event eventToDispatch);
    }
}

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    using System;

    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTED
    }

    /// <summary>
    /// The transport to the application server.
    /// </summary>
    public interface Connection
    {
        void connect();

        void disconnect();

        String read();

        void write(String message);

        ConnectionState getConnectionState();

        void addMessageListener(MessageListener listener);

        void removeMessageListener(MessageListener listener);

        void addConnectionStateListener(ConnectionStateListener listener);

        void removeConnectionStateListener(ConnectionStateListener listener);
    }

    /// <summary>
    /// Hands out the connection.
    /// </summary>
    public interface ConnectionHandler
    {
        Connection getConnection();
    }

    /// <summary>
    /// Told of each message read from the connection.
    /// </summary>
    public interface MessageListener
    {
        void onMessageReceived(IpcMsg ipcMsg);
    }

    /// <summary>
    /// Told when the connection comes up or goes down.
    /// </summary>
    public interface ConnectionStateListener
    {
        void onConnectionStateChanged(ConnectionState state);
    }
}
