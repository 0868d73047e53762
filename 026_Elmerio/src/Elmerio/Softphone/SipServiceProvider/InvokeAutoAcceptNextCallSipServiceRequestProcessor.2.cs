using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

namespace Elmerio.Softphone.SipServiceProvider
{
    /// <summary>
    /// requestProcessor for AutoAcceptNextCallSipServiceRequest, this request will be sent from client, if there is a 
    /// call comming, the incoming call will be accepted silently. the parameter in the request is the media types that
    /// client doesn't act, Siehpome will get this parameter and decide to act or not, for example, if AutoAcceptNextCallSipServiceRequest
    /// sends MASK_VOICE_COMMUNICATION, the next comming call will be accepted silently
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeAutoAcceptNextCallSipServiceRequestProcessor : SipServiceRequestProcessor
    {

        /// <summary>
        /// Adds this processor to RequestProcessorFactory under
        /// AutoAcceptNextCallSipServiceRequest, so one shared instance serves every request of that
        /// type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(AutoAcceptNextCallSipServiceRequest), new InvokeAutoAcceptNextCallSipServiceRequestProcessor());
        }


        #region ISipServiceRequestProcessor Members

        /// <summary>
        /// The argument is not used; ProcessRequest() reads requestToProcess, which has to be set
        /// before this is called.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // reply message to be sent... 
            String errorMsg = "";
            // A request of any other type, or none at all, gives null here and ends in the
            // exception below, so no reply is stored.
            AutoAcceptNextCallSipServiceRequest aRequest = requestToProcess as AutoAcceptNextCallSipServiceRequest;
            if (aRequest != null)
            {
                AutoAcceptNextCallSipServiceReply reply = new AutoAcceptNextCallSipServiceReply();

                // copy correlationid from request to reply
                reply.correlationId = aRequest.correlationId;

                // The finally block stores the reply in every case, including when ExecuteRequest
                // reports an error or throws.
                try
                {
                    // execute Initialize
                    if (!ExecuteRequest(aRequest, ref errorMsg))
                    {
                        // in case of an error, check the error message and prepare the response
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    // This text names RegisterSipServiceRequest even though it is logged while
                    // handling AutoAcceptNextCallSipServiceRequest.
                    errorMsg = "unexpected exception during handle RegisterSipServiceRequest";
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
        /// executes the requested functionality for InitializeSipServiceRequest
        /// </summary>
        /// <param name="aRequest"></param>
        /// <returns></returns>
        private bool ExecuteRequest(AutoAcceptNextCallSipServiceRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle AutoAcceptNextCallSipServiceRequest";
                    return false;
                }
                // _SipService reads Softphone.Instance.SipServiceProvider on every access, so it
                // can be null here even after it was set earlier.
                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle AutoAcceptNextCallSipServiceRequest";
                    return false;
                }
                //isSilent means if client change the value of AutoAcceptMediaTypes ,Siemphome will get true, otherwise,Siemphome will get false. Siemphome will decide whether to hide the incoming call window.
                if ((uint)aRequest.AcceptedMediaTypes != (uint)MediaTypes.MASK_VOICE_COMMUNICATION)
            		{ ((Siemens.Communication.SipServiceProvider.ServiceProvider)(_SipService)).AutoAcceptMediaTypes = (Siemens.Communication.MediaTypes.Type)(uint)aRequest.AcceptedMediaTypes; }
                else
            			((Siemens.Communication.SipServiceProvider.ServiceProvider)(_SipService)).AutoAcceptMediaTypes = (Siemens.Communication.MediaTypes.Type)(uint)aRequest.AcceptedMediaTypes;

            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes into errorMsg and from there
                // into the reply sent to the client.
                errorMsg = "unexpected exception during handle AutoAcceptNextCallSipServiceRequest: " + ex;                
                return false;
            }
            // Returning true means the reply carries no exceptionOccured.
            return true;
        }

        #endregion

    }
}
