/*
 * Answers an UnRegisterSipServiceRequest in one of two ways chosen by its shutdown flag:
 * unregistering the softphone's SIP service provider, or scheduling a shutdown of the whole
 * process. ProcessRequest type-checks the request, copies the correlation id, runs ExecuteRequest
 * and stores the UnRegisterSipServiceReply in responseMessage, mapping a false result to a
 * service-not-found exception. For shutdown, ExecuteRequest returns true straight away and a
 * DelayThread calls Shutdown one second later, which uninitializes the provider and exits the
 * process.
 */
using System;
using Exception = System.Exception;
using Siemens.Runtime.Threading;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

namespace Elmerio.Softphone.SipServiceProvider
{
    /// <summary>
    /// requestProcessor for UnRegisterSipServiceRequest
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeUnRegisterSipServiceRequestProcessor : SipServiceRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(UnRegisterSipServiceRequest), new InvokeUnRegisterSipServiceRequestProcessor());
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
            // Null for any other request type, which ends in the exception below with no reply.
            UnRegisterSipServiceRequest aRequest = requestToProcess as UnRegisterSipServiceRequest;
            if (aRequest != null)
            {
                UnRegisterSipServiceReply reply = new UnRegisterSipServiceReply();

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
                    // Reached only when something outside ExecuteRequest's catch throws; logged
                    // and reported as a delegate exception.
                    errorMsg = "unexpected exception during handle UnRegisterSipServiceRequest";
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
        /// executes the requested functionality for UnRegisterSipServiceRequest with setting function
        /// </summary>
        /// <param name="aRequest"></param>
        /// <returns></returns>
        private bool ExecuteRequest(UnRegisterSipServiceRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle UnRegisterSipServiceRequest";
                    return false;
                }
                // Checked before the shutdown flag, so a missing provider blocks the shutdown path
                // too and yields a false result.
                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle UnRegisterSipServiceRequest";
                    return false;
                }

                if (aRequest.shutdown)
                {
                    log.Debug("Shutdown was requested, and it will run in 1 second.");

                    // The 1000 ms delay lets this method return true and ProcessRequest store the
                    // reply before Shutdown runs on the delay thread.
                    DelayThread delay = new DelayThread("Shutdown thread", 1000, new ShutdownDelegate(Shutdown), null);
                    delay.Start();
                }
                else
                {
                    // Without the shutdown flag the provider is only unregistered; UnInitialize is
                    // not called on this path.
                    _SipService.UnRegister();
                }
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle UnRegisterSipServiceRequest: " + ex;                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Its signature matches Shutdown so the method can be handed to DelayThread.
        /// </summary>
        delegate void ShutdownDelegate();

        /// <summary>
        /// Executed after 1-second delay and set to shut down the entire Softphone process.
        /// Used for granular Softphone shutdown.
        /// </summary>
        private void Shutdown()
        {
            log.Debug("Shutdown.");

            try
            {
                // Goes through Softphone.Instance.SipServiceProvider directly, the same object
                // _SipService returns.
                Softphone.Instance.SipServiceProvider.UnInitialize();
            }
            catch (Exception ex)
            {
                // A failed UnInitialize is only logged at debug level; the exit below still
                // happens.
                log.Debug("UnInitialize has failed: " + ex.ToString());
            }

            log.Debug("Uninitialized. Exiting current process.");

            // Exit code 0 is used whether or not UnInitialize succeeded.
            Environment.Exit(0);
        }
        #endregion

    }
}
