/*
 * Tears down the softphone's SIP service provider when an UnInitializeSipServiceRequest arrives,
 * calling UnInitialize on it and replying with an UnInitializeSipServiceReply. ProcessRequest
 * type-checks the pending request, copies the correlation id into the reply and lets
 * ExecuteRequest make the call. A false result with its errorMsg becomes a service-not-found
 * exception on the reply, and the reply is placed in responseMessage in a finally block.
 */
using System;
using Exception = System.Exception;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

namespace Elmerio.Softphone.SipServiceProvider
{
    /// <summary>
    /// requestProcessor for UnInitializeSipServiceRequest
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeUnInitializeSipServiceRequestProcessor : SipServiceRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(UnInitializeSipServiceRequest), new InvokeUnInitializeSipServiceRequestProcessor());
        }

        #region ISipServiceRequestProcessor Members

        public override void ProcessRequest(Request requestToProcess)
        {
            // Delegates to the parameterless overload, which works on the inherited
            // requestToProcess member.
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // reply message to be sent... 
            String errorMsg = "";
            // Null for any other request type, which leads to the throw at the end instead of a
            // reply.
            UnInitializeSipServiceRequest aRequest = requestToProcess as UnInitializeSipServiceRequest;
            if (aRequest != null)
            {
                UnInitializeSipServiceReply reply = new UnInitializeSipServiceReply();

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
                    // Only exceptions escaping ExecuteRequest's own catch land here; they are
                    // logged and reported as a delegate exception rather than service-not-found.
                    errorMsg = "unexpected exception during handle UnInitializeSipServiceRequest";
                    log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException(SipServiceDelegateExceptions.SIPSERVICE_DELEGATE_EXCEPTION, errorMsg);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// executes the requested functionality for UnInitializeSipServiceRequest
        /// </summary>
        /// <param name="aRequest"></param>
        /// <returns></returns>
        private bool ExecuteRequest(UnInitializeSipServiceRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle UnInitializeSipServiceRequest";
                    return false;
                }
                // No provider is reported as a failure rather than treated as already
                // uninitialized.
                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle UnInitializeSipServiceRequest";
                    return false;
                }
                // Any exception from UnInitialize is caught below and becomes a false result
                // carrying its text.
                _SipService.UnInitialize();
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle UnInitializeSipServiceRequest: " + ex;                
                return false;
            }
            return true;
        }

        #endregion

    }
}
