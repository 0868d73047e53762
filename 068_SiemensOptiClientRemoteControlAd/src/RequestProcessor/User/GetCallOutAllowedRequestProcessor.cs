/*
 * Answers a remote query on whether the user may place call-outs. register puts one instance into
 * RequestProcessorFactory for GetCallOutAllowedRequest. ProcessRequest reads the flag from the
 * IUserProfiles service found through PluginManager and leaves the reply in the inherited
 * responseMessage.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Exception = System.Exception;
/// <summary>
/// Request Processor for the GetCallOutAllowedRequest
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetCallOutAllowedRequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetCallOutAllowedRequest), new GetCallOutAllowedRequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetCallOutAllowedRequest request = requestToProcess as GetCallOutAllowedRequest;
            // A null or differently typed request yields null from the as-cast, so no reply is
            // written.
            if (request != null)
            {
                GetCallOutAllowedReply response = new GetCallOutAllowedReply();
                // Copied before the try so an error reply still matches its request.
                response.correlationId = request.correlationId;

                try
                {
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));

                    response.calloutAllowed = userProfiles.UserCallOutAllowed();
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetCallOutAllowedRequest.";
                    log.Error(exceptionDescription, e);
                    // On failure the reply carries a delegate exception instead of a flag, and the
                    // caught exception itself only goes to the log.
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Runs on success and failure alike, so each matching request leaves one
                    // reply.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
