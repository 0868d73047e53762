/*
 * Base class for request processors. The caller hands in the response message, the request, the
 * reply channel and a log prefix; these are stored in protected fields, and the subclass's
 * ProcessRequest(Request) reads them and fills in the response. ProcessRequestWrapped runs setup
 * and processing under one lock per instance. Because the factory keeps a single shared instance
 * per request type, two requests of the same type never interleave on these fields.
 * addSDKNotAuthorizedException writes an error reply into the stored response.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    [System.CLSCompliant(false)]
    abstract public class AbstractRequestProcessor: IRemoteControlRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        protected IpcMsg responseMessage;
        protected Request requestToProcess;
        protected IChannelWriter channelToUse;
        protected String logPrefix;
        public abstract void ProcessRequest(Request requestToProcess);
        protected abstract String getServiceIdentifier();

        /// <summary>
        /// Only the response message is replaced here. The request, the channel and the prefix keep
        /// the values from the previous SetUp, so a later addSDKNotAuthorizedException would use
        /// the old correlation id.
        /// </summary>
        void IRemoteControlRequestProcessor.SetUp(IpcMsg responseMessageToUse)
        {
            responseMessage = responseMessageToUse;
        }

        public void SetUp(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix) 
        {
            responseMessage = responseMessageToUse;
            this.logPrefix = logPrefix;
            this.requestToProcess = requestToProcess;
            channelToUse = channel;
        }

       /// <summary>
       /// Unless a subclass overrides this, calling it always throws.
       /// </summary>
       public virtual void ProcessRequest() 
        {
           throw new Exception("The method or operation is not implemented.");
        }

       /// <summary>
       /// The lock covers both SetUp and ProcessRequest. Without it, a second caller could
       /// overwrite the fields while the first request is still being processed.
       /// </summary>
       private object lockMultipleUseOfTheSameProcessorType = new object();
       public void ProcessRequestWrapped(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix)
       {
           lock (lockMultipleUseOfTheSameProcessorType)
           {
               this.SetUp(responseMessageToUse, requestToProcess, channel, logPrefix);
               this.ProcessRequest(requestToProcess);
           }
       }

        /// <summary>
        /// Needs a prior full SetUp: a null requestToProcess or responseMessage throws
        /// NullReferenceException. Any reply already placed in responseMessage.Item is replaced by
        /// the error reply, which carries the request's correlation id.
        /// </summary>
        protected internal void addSDKNotAuthorizedException(string feature)
        {
            string nlsMsg = "feature " + feature + " is not licenced";
            ErrorReply reply = new ErrorReply();
            reply.correlationId = this.requestToProcess.correlationId;
            reply.exceptionOccured = SDKExceptionFactory.getSDKNotAuthorizedException(nlsMsg);
            this.responseMessage.Item = reply;
            AbstractRequestProcessor.log.Error(nlsMsg);
        }
    }
}
