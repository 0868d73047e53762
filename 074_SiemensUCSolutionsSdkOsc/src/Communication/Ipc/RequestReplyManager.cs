using System;
using Exception = System.Exception;
using System.Collections.Generic;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.request;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Requesthandling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Replyhandling;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc
{
    /// <summary>
    /// This factory creates an instance that implements RequestReplyManager.
    /// </summary>
    public class RequestReplyManagerFactory
    {
        private static RequestReplyManager instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// Gets an instance that implements RequestReplyManager.
        /// </summary>
        /// <returns>the RequestReplyManager instance</returns>
        public static RequestReplyManager getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new RequestReplyManagerImpl();
                }
            }
            return instance;
        }

        private RequestReplyManagerFactory()
        {
        }
    }

    /// <summary>
    /// This class is the implementation of RequestReplyManager.
    /// </summary>
    internal class RequestReplyManagerImpl : RequestReplyManager, ReplyListener
    {
        private RequestHandler reqHandler;
        private ReplyHandler replyHandler;
        /// <summary>
        /// Maps a correlation ID to its pending handle. Every access is made while holding a lock
        /// on this dictionary.
        /// </summary>
        private Dictionary<int, RequestHandle> reqReplyTable;
        private int correlationId = 0;
        private Object correlationIdLock = new Object();

        /// <summary>
        /// 0 means no manager-wide override; each handle keeps its own default or its RequestParams
        /// timeout.
        /// </summary>
        private int replyTimeout = 0;

        /// <summary>
        /// This class is implementation of RequestReplyManager class.
        /// </summary>
        public RequestReplyManagerImpl()
        {
            reqReplyTable = new System.Collections.Generic.Dictionary<int, RequestHandle>();

            reqHandler = RequestHandlerFactory.getInstance();
            replyHandler = ReplyHandlerFactory.getInstance();

            // Registering here hooks this manager into every reply read from the shared
            // connection.
            replyHandler.addReplyListener(this);
        }

        /// <summary>
        /// set the reply timeout
        /// </summary>
        /// <param name="replyTimeout">the reply timeout in milliseconds</param>
        public void setReplyTimeout(int replyTimeout)
        {
            this.replyTimeout = replyTimeout;
        }

        /// <summary>
        /// get the reply timeout
        /// </summary>
        /// <returns>the reply timeout</returns>
        public int getReplyTimeout()
        {
            return replyTimeout;
        }

        /// <summary>
        /// send a request to the server
        /// </summary>
        /// <param name="request">the request to be sent</param>
        /// <param name="listener">the call back to notify the result or action</param>
        /// <param name="reqParams">the param for the request</param>
        /// <returns></returns>
        public RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, CallbackListener listener, RequestParams reqParams)
        {
            // The ID must be set before the handle is stored, because the table key is read from
            // request.correlationId.
            setCorrelationId(request);

            RequestHandle reqHandle = new RequestHandleImpl();

            // RequestParams are applied after this call, so a non-zero timeout in reqParams wins
            // over the manager-wide timeout.
            if (replyTimeout != 0)
            {
                reqHandle.setTimeout(replyTimeout);
            }

            reqHandle.setCallbackListener(listener);
            reqHandle.setRequest(request);
            reqHandle.setRequestParams(reqParams);
            // Dictionary.Add throws on a duplicate key. After the ID wraps, this can happen if an
            // old request with the same ID is still in the table.
            lock (reqReplyTable)
            {
                reqReplyTable.Add(request.correlationId, reqHandle);
            }

            RequestContext reqContext = new RequestContext();
            try
            {
                // The handle is stored before sending so that a reply arriving very quickly still
                // finds it.
                reqHandler.sendRequestMessage(request, reqParams, reqContext);
            }
            catch (Exception e)
            {
                //Remove already added request handle of this request in case exception occurs while sending request.
                //Exception can occur when channel is not fully opened upon service start up
                lock (reqReplyTable)
                {
                    reqReplyTable.Remove(request.correlationId);
                }
                // "throw e" resets the stack trace to this line.
                throw e;
            }

            // The observer thread is started only for callback requests. Without a listener, the
            // caller is expected to block in awaitReply instead.
            if (reqHandle.getCallbackListener() != null)
            {
                reqHandle.startTimeoutObserver();
            }

            return reqHandle;
        }


        /// <summary>
        /// IDs run from 1 to 100000 and then wrap back to 1; 0 is never assigned.
        /// </summary>
        private void setCorrelationId(Siemens.OptiClient.RemoteControlObjects.Request request)
        {
            lock (correlationIdLock)
            {
                if (correlationId >= 100000)
                {
                    correlationId = 0;
                }
                correlationId = correlationId + 1;
                request.correlationId = correlationId;
            }
        }

        /// <summary>
        /// This function is invoked when reply is received.
        /// </summary>
        /// <param name="reply">the reply received read from the socket.</param>
        /// <param name="replyContext">the reply context</param>
        public void onReplyReceived(Reply reply, ReplyContext replyContext)
        {
            if (reply != null)
            {
                RequestHandle reqHandle = null;
                lock (reqReplyTable)
                {
                    // A reply that is unknown or late leaves reqHandle null and is dropped without
                    // notice.
                    if (reqReplyTable.ContainsKey(reply.correlationId))
                    {
                        reqHandle = (RequestHandle)reqReplyTable[reply.correlationId];
                    }

                    reqReplyTable.Remove(reply.correlationId);
                    // Timed-out handles are removed only when some reply arrives; there is no
                    // separate cleanup.
                    if (reqReplyTable.Count != 0)
                    {
                        removeTimedOutRequestHandles();
                    }
                }

                // The callback runs outside the table lock, so a listener that sends a new request
                // cannot deadlock here.
                if (reqHandle != null)
                {
                    reqHandle.setReply(reply);

                    if (reqHandle.getCallbackListener() != null)
                    {
                        reqHandle.invokeCallbackListener();
                    }
                }
            }
        }

        /// <summary>
        /// The caller must hold the reqReplyTable lock. Keys are collected first because removing
        /// entries during enumeration would invalidate the enumerator.
        /// </summary>
        private void removeTimedOutRequestHandles()
        {
            List<int> reqHandlesToBeRemoved = new List<int>();
            Dictionary<int, RequestHandle>.Enumerator removeWhileIterating = reqReplyTable.GetEnumerator();

            while (removeWhileIterating.MoveNext())
            {
                RequestHandle requestHandle = removeWhileIterating.Current.Value;

                if (requestHandle != null && requestHandle.isTimedOut())
                {
                    reqHandlesToBeRemoved.Add(removeWhileIterating.Current.Key);
                }
            }

            foreach (int key in reqHandlesToBeRemoved)
            {
                reqReplyTable.Remove(key);
                
            }

        }

        //Logger
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
