using System;
using Exception = System.Exception;
using System.Collections.Generic;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Replyhandling
{
    /// <summary>
    /// This class is a context information for a reply.
    /// </summary>
    public class ReplyContext
    {
        /// <summary>
        /// Create a reply context
        /// </summary>
        public ReplyContext()
        {
        }
    }


    /// <summary>
    /// This factory creates and instance that insteance of ReplyHandler.
    /// </summary>
    public class ReplyHandlerFactory
    {
        private static ReplyHandler instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// get an instance that implements ReplyHandler
        /// </summary>
        /// <returns>an instance that implements ReplyHandler</returns>
        public static ReplyHandler getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    // Created and wired to the shared connection under the lock. A null connection
                    // leaves the handler without any source of messages.
                    instance = new ReplyHandlerImpl();

                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();

                    Connection conn = connHandler.getConnection();
                    instance.setConnection(conn);
                }
            }
            return instance;
        }

        /// <summary>
        /// Create an instance of ReplyHandlerFactory
        /// </summary>
        private ReplyHandlerFactory()
        {
        }
    }

    /// <summary>
    /// This is a implementation of ReplyHandler
    /// </summary>
    public class ReplyHandlerImpl : ReplyHandler, MessageListener
    {
        private Connection connection;
        /// <summary>
        /// Duplicates and null are rejected when adding. This list is not synchronized.
        /// </summary>
        private System.Collections.ArrayList replyListenerList = new System.Collections.ArrayList();

        /// <summary>
        /// Create a ReplyHandlerImpl
        /// </summary>
        public ReplyHandlerImpl()
        {
        }

        /// <summary>
        /// This function sets the socket connection.
        /// </summary>
        /// <param name="connection">the socket connection object.</param>
        public void setConnection(Connection connection)
        {
            this.connection = connection;

            if (connection != null)
            {
                // Add a ReplyHandler as MessageListener 
                connection.addMessageListener(this);
            }
        }

        /// <summary>
        /// This function adds a ReplyListener.
        /// </summary>
        /// <param name="listener">the ReplyListener.</param>
        public void addReplyListener(ReplyListener listener)
        {
            if (listener != null)
            {
                if (!replyListenerList.Contains(listener))
                {
                    replyListenerList.Add(listener);
                }
            }
        }

        /// <summary>
        /// This function removes a ReplyListener.
        /// </summary>
        /// <param name="listener">the ReplyListener.</param>
        public void removeReplyListener(ReplyListener listener)
        {
            replyListenerList.Remove(listener);
        }

        /// <summary>
        /// This function notifies the ReplyListeners with the reply message.
        /// </summary>
        /// <param name="reply">the reply sent by the server</param>
        /// <param name="replyContext">the reply context</param>
        public void notifyReplyListeners(Reply reply, ReplyContext replyContext)
        {
            // Each listener runs in its own try/catch, so one faulty listener does not stop the
            // rest from being notified.
            for (int i = 0; i < replyListenerList.Count; i++)
            {
                ReplyListener listener = (ReplyListener)replyListenerList[i];

                if (listener != null)
                {
                    try
                    {
                        listener.onReplyReceived(reply, replyContext);
                    }
                    catch (Exception e)
                    {
                        log.error("onReplyReceived() Exception {0}", e);
                    }
                }
            }
        }

        /// <summary>
        /// This function is invoked when the message is received.
        /// </summary>
        /// <param name="ipcMsg">the ipc message</param>
        public void onMessageReceived(IpcMsg ipcMsg)
        {
            // Messages that are not replies, such as events, are ignored here; EventHandlerImpl
            // picks those up from the same connection.
            Reply reply = ipcMsg.Item as Reply;

            if (reply != null)
            {
                notifyReplyListeners(reply, new ReplyContext());
            }
        }

        //Logger
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
