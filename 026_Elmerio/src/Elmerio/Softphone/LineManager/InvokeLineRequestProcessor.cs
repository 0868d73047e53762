/*
 * Handles a remote request to invoke one softphone line. A registered processor instance receives
 * InvokeLineRequest messages and answers each one with an InvokeLineReply that carries the
 * request's correlation id. ExecuteRequest looks the line up through the inherited LineManager
 * indexer and calls Invoke on it. Failures it reports become a service-not-found exception in the
 * reply, while exceptions thrown outside it become a delegate exception.
 */
#pragma warning disable 1591
namespace Elmerio.Softphone.LineManager
{
    using System;
    using Exception = System.Exception;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
    using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;

    [System.CLSCompliant(false)]
    public class InvokeLineRequestProcessor : LineManagerRequestProcessor
    {
        /// <summary>
        /// Registers a new instance with the request factory under InvokeLineRequest, so the
        /// factory can route that message type to this processor.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(InvokeLineRequest),
                new InvokeLineRequestProcessor());
        }

        /// <summary>
        /// Delegates to the parameterless overload, which reads the request from the inherited
        /// requestToProcess member, not from this argument.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // A request of another type, or a null one, gives null here and ends in the exception
            // at the bottom instead of a reply.
            InvokeLineRequest request = requestToProcess as InvokeLineRequest;

            if (request != null)
            {
                string errorMsg = "";
                var resp = new InvokeLineReply();
                resp.correlationId = request.correlationId;

                try
                {
                    if (!ExecuteRequest(request, ref errorMsg))
                    {
                        // ExecuteRequest returns false only for a null request, a missing
                        // LineManager, an unknown line or an exception, and the reason goes back
                        // as errorMsg.
                        resp.exceptionOccured =
                            SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle InvokeLineRequest";
                    log.Error(errorMsg, ex);
                    resp.exceptionOccured =
                        SDKExceptionFactory.getDelegateException("LineManager.LineManagerDelegateException", errorMsg);
                }
                finally
                {
                    // Assigned in finally so the reply is set on responseMessage both on success
                    // and after either failure branch has filled exceptionOccured.
                    responseMessage.Item = resp;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(InvokeLineRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle InvokeLineRequest";
                    return false;
                }

                if (LineManager == null)
                {
                    errorMsg = "LineManager object is null during handle InvokeLineRequest";
                    return false;
                }

                var line = LineManager[aRequest.LineId];
                // An unknown line id is reported as failed.
                if (line == null)
                {
                    errorMsg = "no line found for the given LineId during handle InvokeLineRequest";
                    return false;
                }
                line.Invoke();
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or from Invoke are turned into message text and a
                // false result rather than rethrown, so the caller's catch only sees failures
                // outside this method.
                errorMsg = "unexpected exception during handle InvokeLineRequest:" + ex;
                return false;
            }
            return true;
        }
    }
}
