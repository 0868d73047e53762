/*
 * Forwards a SendMessageSipServiceRequest's media types, command and id to Messenger.SendMessage
 * and answers with a SendMessageSipServiceReply. ProcessRequest casts the pending request, copies
 * its correlation id, calls ExecuteRequest, and maps a false result to a service-not-found
 * exception on the reply before storing it in responseMessage. Unlike the other SIP service
 * processors, ExecuteRequest here does not consult the SIP service provider at all.
 */
using System;
using Exception = System.Exception;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

namespace Elmerio.Softphone.SipServiceProvider
{
    /// <summary>
    /// requestProcessor for SendMessageSipServiceRequest
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeSendMessageSipServiceRequestProcessor : SipServiceRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(SendMessageSipServiceRequest), new InvokeSendMessageSipServiceRequestProcessor());
        }


        #region ISipServiceRequestProcessor Members

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // reply message to be sent... 
            String errorMsg = "";
            // A request of any other type leaves aRequest null and ends in the exception below,
            // with no reply stored.
            SendMessageSipServiceRequest aRequest = requestToProcess as SendMessageSipServiceRequest;
            if (aRequest != null)
            {
                SendMessageSipServiceReply reply = new SendMessageSipServiceReply();

                // copy correlationid from request to reply
                reply.correlationId = aRequest.correlationId;

                try
                {
                    // execute request
                    if (!ExecuteRequest(aRequest, ref errorMsg))
                    {
                        // in case of an error, check the error message and prepare the response
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle SendMessageSipServiceRequest";
                    // Only this path writes to the log; errors caught inside ExecuteRequest travel
                    // back solely in the reply's exception.
                    log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException(SipServiceDelegateExceptions.SIPSERVICE_DELEGATE_EXCEPTION, errorMsg);
                }
                finally
                {
                    // Assigned on every path out of the try, including after the catch.
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// executes the requested functionality for SendMessageSipServiceRequest to calls setting function
        /// </summary>
        /// <param name="aRequest"></param>
        /// <returns></returns>
        private bool ExecuteRequest(SendMessageSipServiceRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle SendMessageSipServiceRequest";
                    return false;
                }
                // The request's MediaTypes value is cast to the Siemens.OptiClient.Base MediaTypes
                // alias declared above; anything Messenger throws is turned into a false result by
                // the catch below.
                Messenger.SendMessage((MediaTypes)aRequest.MediaTypes, aRequest.Command, aRequest.Id);

            }
            catch (Exception ex)
            {
                // ex is concatenated via ToString, so the message carries the exception type, text
                // and stack trace.
                errorMsg = "unexpected exception during handle SendMessageSipServiceRequest: " + ex;                
                return false;
            }
            return true;
        }

        #endregion

    }
}
