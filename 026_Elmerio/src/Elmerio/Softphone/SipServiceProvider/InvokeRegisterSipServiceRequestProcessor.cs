/*
 * Handles a remote-control RegisterSipServiceRequest by calling Register on the softphone's SIP
 * service provider and storing a RegisterSipServiceReply in the inherited responseMessage.
 * register adds an instance of this processor to RequestProcessorFactory under the request type.
 * ProcessRequest casts the pending request, runs ExecuteRequest and turns a false result into an
 * exception on the reply. The reply keeps the request's correlation id so the client can pair the
 * two.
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
    /// requestProcessor for RegisterSipServiceRequest
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeRegisterSipServiceRequestProcessor : SipServiceRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(RegisterSipServiceRequest), new InvokeRegisterSipServiceRequestProcessor());
        }


        #region ISipServiceRequestProcessor Members

        public override void ProcessRequest(Request requestToProcess)
        {
            // The parameterless overload does the work, reading the request from the inherited
            // requestToProcess member.
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // reply message to be sent... 
            String errorMsg = "";
            // as yields null for any other request type, which sends control to the throw below
            // with no reply stored.
            RegisterSipServiceRequest aRequest = requestToProcess as RegisterSipServiceRequest;
            if (aRequest != null)
            {
                RegisterSipServiceReply reply = new RegisterSipServiceReply();

                // copy correlationid from request to reply
                reply.correlationId = aRequest.correlationId;

                // ExecuteRequest reports failures through its return value and errorMsg; any false
                // result, whatever the cause, becomes a service-not-found exception on the reply.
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
                    // Reached only for exceptions thrown outside ExecuteRequest's own catch, such
                    // as from the exception factory; these are logged and reported as a delegate
                    // exception.
                    errorMsg = "unexpected exception during handle RegisterSipServiceRequest";
                    log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException(SipServiceDelegateExceptions.SIPSERVICE_DELEGATE_EXCEPTION, errorMsg);
                }
                finally
                {
                    // Runs on every path out of the try, so a reply is stored whether the call
                    // succeeded, failed or threw.
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// executes the requested functionality for RegisterSipServiceRequest with setting function
        /// </summary>
        /// <param name="aRequest"></param>
        /// <returns></returns>
        private bool ExecuteRequest(RegisterSipServiceRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle RegisterSipServiceRequest";
                    return false;
                }
                // _SipService reads Softphone.Instance.SipServiceProvider on each access, so this
                // catches a softphone that has no provider at that moment.
                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle RegisterSipServiceRequest";
                    return false;
                }
                _SipService.Register();
            }
            catch (Exception ex)
            {
                // Concatenating ex appends its full ToString text, including the stack trace, to
                // the message that goes into the reply's exception.
                errorMsg = "unexpected exception during handle RegisterSipServiceRequest: " + ex;                
                return false;
            }
            return true;
        }

        #endregion

    }
}
