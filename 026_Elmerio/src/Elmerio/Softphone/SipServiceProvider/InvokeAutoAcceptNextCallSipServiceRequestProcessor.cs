/*
 * Carries out a remote-control request to auto-accept the next incoming call. The static register
 * method gives RequestProcessorFactory an instance of this processor for
 * AutoAcceptNextCallSipServiceRequest. ProcessRequest casts the inherited requestToProcess member,
 * and ExecuteRequest calls AutoAcceptNextCall on the inherited _SipService. The outcome goes into
 * responseMessage.Item as a reply that carries the request's correlationId, and its
 * exceptionOccured is set when something failed.
 */
using System;
using Exception = System.Exception;

using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone.SipServiceProvider
{
    [CLSCompliant(false)]
    public class InvokeAutoAcceptNextCallSipServiceRequestProcessor : SipServiceRequestProcessor
    {
        internal static void register()
        {

            RequestProcessorFactory.registerProcessor(typeof(AutoAcceptNextCallSipServiceRequest), new InvokeAutoAcceptNextCallSipServiceRequestProcessor());

        }

        #region IRequestProcessor Members

        /// <summary>
        /// The argument is not passed on. The parameterless overload reads the inherited
        /// requestToProcess member, so that member must already hold the request when this is
        /// called.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        /// <summary> 
        /// Process the AutoAcceptNextCallSipServiceRequest sent
        /// </summary>
        public override void ProcessRequest()
        {
            // The as-cast yields null for a missing request or one of another type. That takes the
            // else branch, which throws without setting any reply.
            AutoAcceptNextCallSipServiceRequest InvokeAutoAcceptNextCallRequest = requestToProcess as AutoAcceptNextCallSipServiceRequest;

            if (InvokeAutoAcceptNextCallRequest != null)
            {
                string errMsg = "";
                AutoAcceptNextCallSipServiceReply InvokeAutoAcceptNextCallReply = new AutoAcceptNextCallSipServiceReply();
				InvokeAutoAcceptNextCallReply.correlationId = InvokeAutoAcceptNextCallRequest.correlationId; 
                try
                {
                    // A false return means a precondition failed or the SIP call threw; errMsg
                    // then holds the text, and the reply reports it as a service-not-found
                    // exception.
                    if (ExecuteRequest(InvokeAutoAcceptNextCallRequest, ref errMsg) == false)
                    {
                        InvokeAutoAcceptNextCallReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                    }
                }
                catch (Exception ex)
                {
                    // ExecuteRequest catches its own exceptions, so only ones thrown outside it
                    // reach here, such as one from the exception factory.
                    errMsg = "unexpected exception during handle AutoAcceptNextCallSipServiceRequest";
                    log.Error(errMsg, ex);
                    InvokeAutoAcceptNextCallReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getDelegateException("SipService.SipServiceDelegateException", errMsg);
                }
                finally
                {
                    // Because this runs in finally, the reply is stored on success, on a false
                    // return and after an exception alike.
                    responseMessage.Item = InvokeAutoAcceptNextCallReply;
                } 
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(AutoAcceptNextCallSipServiceRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle AutoAcceptNextCallSipServiceRequest";
                    return false;
                }

                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle AutoAcceptNextCallSipServiceRequest";
                    return false;
                }

              
                _SipService.AutoAcceptNextCall();
            }
            catch (Exception ex)
            {
                
                // ex.ToString() includes the exception type and stack trace, so the reply's
                // message carries the full details.
                errorMsg = "unexpected exception during handle AutoAcceptNextCallSipServiceRequest: " + ex?.ToString();
                return false;
            }
            return true;
        }

        #endregion
    }
}
