using System;
using System.Threading;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.request
{
    /// <summary>
    /// This class is an implementation of RequestHandle.
    /// </summary>
    public class RequestHandleImpl : RequestHandle 
    {
        /// <summary>
        /// Successful result of a sent request if a reply was received 
        /// </summary>
        private const int SUCCESS = 1;
        /// <summary>
        /// Failure result of a sent request if no reply was received 
        /// </summary>
        private const int FAILURE = 2;

        /// <summary>
        /// The default request reply timeout in milliseconds. 
        /// </summary>
        public const int REPLY_TIMEOUT = 10000;

        /// <summary>
        /// Blocking waiters and the observer thread wait on this object's monitor; setReply wakes
        /// them.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.Request request;
        private Reply reply;
        private bool replySet;
        /// <summary>
        /// Whether the request reply timeout has occurred.
        /// </summary>
        private bool timedOut;
        /// <summary>
        /// Defaults to 10 seconds; only a non-zero value replaces it.
        /// </summary>
        private int timeout = REPLY_TIMEOUT;
        private RequestParams reqParams = null;
        private CallbackListener listener;
        /// <summary>
        /// Background thread for timeout checking.
        /// </summary>
        private Thread timeoutObserver;

        /// <summary>
        /// Specify whether the user defined CallbackListener object needs to be used
        /// when response is received or timed out.
        /// </summary>
        /// <param name="listener">the callback listener</param>
        public void setCallbackListener(CallbackListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Retrieves the callback listener that gets notified when a response is received or the request has timed out.
        /// </summary>
        /// <returns>the callback listener</returns>
        public CallbackListener getCallbackListener()
        {
            return listener;
        }

        /// <summary>
        /// Set the timeout of the reply in milliseconds.
        /// </summary>
        /// <param name="timeout">the timeout of the reply in milliseconds</param>
        public virtual void setTimeout(int timeout)
        {
            // 0 is treated as not set, which keeps the earlier value.
            if (timeout != 0)
            {
                this.timeout = timeout;
            }
        }

        /// <summary>
        /// Get the timeout of the reply in milliseconds
        /// </summary>
        /// <returns></returns>
        public virtual int getTimeout()
        {
            return timeout;
        }

        /// <summary>
        /// Whether this reply request has timed out
        /// </summary>
        /// <returns></returns>
        public virtual bool isTimedOut()
        {
            return timedOut;
        }


        /// <summary>
        /// set the request params
        /// </summary>
        /// <param name="reqParams">the request params</param>
        public virtual void setRequestParams(RequestParams reqParams)
        {
            if (reqParams != null)
            {
                this.reqParams = reqParams;
                setTimeout(reqParams.getTimeout());
            }
        }

        /// <summary>
        /// get the request params
        /// </summary>
        /// <returns>the request params</returns>
        public virtual RequestParams getRequestParams()
        {
            return reqParams;
        }

        /// <summary>
        /// set the request that has been send.
        /// </summary>
        /// <param name="request">the request that has been send.</param>
        public void setRequest(Siemens.OptiClient.RemoteControlObjects.Request request)
        {
            this.request = request;
        }

        /// <summary>
        /// set the corresponding reply to a request
        /// </summary>
        /// <param name="reply">the corresponding reply to a request</param>
        public virtual void setReply(Reply reply)
        {
            // PulseAll wakes both awaitReply callers and the observer thread waiting in
            // awaitResult.
            lock (this)
            {
                this.reply = reply;
                replySet = true;
                Monitor.PulseAll(this);
            }
        }

        /// <summary>
        /// get the corresponding reply to a request
        /// </summary>
        /// <returns>the corresponding reply to a request</returns>
        public virtual Reply getReply()
        {
            return reply;
        }

        /// <summary>
        /// get the exceptional faults if getting failure result.
        /// </summary>
        /// <returns>the exceptional faults</returns>
        public virtual System.Exception getFault()
        {
            // Determine whether there is an exceptional fault happened
            if (replySet == true && reply != null)
            {
                if (reply.exceptionOccured != null)
                {
                    return ExecutionResultMapper.getInstance().createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message);
                }
            }
            else
            {
                // Timeout reached and no reply received
                string correlationId = "";
                if (request != null)
                {
                    correlationId = request.correlationId.ToString();
                }
                return new SDKRequestTimedoutException("No reply to request with correlation ID " + correlationId + " received!");
            }

            return null;
        }

        /// <summary>
        /// get the request result: success or failure
        /// </summary>
        /// <returns>the request result: success or failure</returns>
        public virtual int getResult()
        {
            int result = SUCCESS;

            // Determine whether there is an exceptional fault happened
            if (replySet == true && reply != null)
            {
                // An ErrorReply counts as failure even if it carries no exception; in that case
                // getFault returns null.
                if (reply is Siemens.OptiClient.RemoteControlObjects.ErrorReply)
                {
                    result = FAILURE;
                }
                else if (reply.exceptionOccured != null)
                {
                    // A reply with exceptionOccured fails only if the mapper turns it into an
                    // exception.
                    if (ExecutionResultMapper.getInstance().createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message) != null)
                    {
                        result = FAILURE;
                    }
                }
            }
            else
            {
                // Without a reply the result is always FAILURE, which getFault reports as a
                // timeout.
                result = FAILURE;
            }

            return result;
        }

        /// <summary>
        /// awaits the result for request sent operation.
        /// </summary>
        protected virtual void awaitResult()
        {
            // The replySet check and the wait happen under the same lock, so a reply cannot be
            // missed between them.
            lock (this)
            {
                if (!replySet)
                {
                    try
                    {
                        // Monitor.Wait with a timeout of 0 would return at once. This does not
                        // happen, because setTimeout never stores 0.
                        Monitor.Wait(this, timeout);
                    }
                    catch (ThreadInterruptedException e)
                    {
                        throw new System.Exception("Interrupted during wait" + e.Message);
                    }
                    finally
                    {
                        // The finally block runs even when the wait is interrupted. If no reply
                        // came, the handle is marked timed out and the callback reports the fault.
                        if (!replySet)
                        {
                            timedOut = true;

                            if (listener != null)
                            {
                                invokeCallbackListener();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Awaits the reply by commanding the request object to freeze the calling thread and waiting for the arrival 
        /// of a reply to the previously sent request or until the request timed out.
        /// If the reply arrives in deadline, this function will return the Reply object or throw the exception if any exceptional fault happened.
        /// If request is timed out, an exceptional reply will be delivered.
        /// </summary>
        /// <returns>In case of successful response the method returns the reply.</returns>
        public Siemens.OptiClient.RemoteControlObjects.Reply awaitReply()
        {
            // Blocks the caller for up to the timeout. On failure it throws the mapped fault, or
            // returns null when there is no fault to throw.
            Reply reply = null;
            // Wait for reply
            awaitResult();

            // Process result
            int result = getResult();

            // Check result
            switch (result)
            {
                case SUCCESS:
                    {
                        // Get reply
                        reply = getReply();
                        break;
                    }
                case FAILURE:
                    {
                        // Get fault
                        System.Exception fault = getFault();

                        // Check fault
                        if (fault != null)
                        {
                            throw fault;
                        }

                        break;
                    }
            }

            return reply;
        }

        /// <summary>
        /// This function would invoke the callback listener after retrieving the result.
        /// </summary>
        /// <returns></returns>
        public void invokeCallbackListener()
        {
            // The callback runs on the reply thread or the observer thread. Exceptions from the
            // listener are logged, not passed on.
            Object cntxt = null;

            try
            {
                if (reqParams != null)
                {
                    cntxt = reqParams.getContext();
                }
                if (listener != null)
                {
                    int result = getResult();
                    if (result == SUCCESS)
                    {
                        listener.onReply(getReply(), cntxt);
                    }
                    else if (result == FAILURE)
                    {
                        listener.onFault(getFault(), cntxt);
                    }
                }
            }
            catch (System.Exception e)
            {
                log.error("Error during callback listener invocation! {0}", e);
            }
        }

        /// <summary>
        /// start the time out observer.
        /// </summary>
        public void startTimeoutObserver()
        {
            // Do not create a new thread if there is already one running
            if (timeoutObserver == null || ((timeoutObserver != null) && !timeoutObserver.IsAlive))
            {
                timeoutObserver = new Thread(new ThreadStart(awaitResult));
                // Background threads do not keep the process alive while they wait for a reply.
                timeoutObserver.IsBackground = true;
                timeoutObserver.Name = "TimeoutObserver";
                timeoutObserver.Start();
            }
        }

        //Logger
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
