/*
 * Tells a remote caller whether outgoing calls should be made from the softphone. register binds
 * one instance to GetMakeCallFromSoftphoneRequest. ProcessRequest reduces the user profile's
 * PreferredWayOutgoingCall setting to a boolean, wraps it in a reply tagged with the request's
 * correlation id and stores it in the inherited responseMessage.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Exception = System.Exception;

/// <summary>
/// Request Processor for the GetMakeCallFromSoftphoneRequest
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetMakeCallFromSoftphoneRequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetMakeCallFromSoftphoneRequest), new GetMakeCallFromSoftphoneRequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetMakeCallFromSoftphoneRequest request = requestToProcess as GetMakeCallFromSoftphoneRequest;
            // A request of another type leaves responseMessage untouched.
            if (request != null)
            {
                GetMakeCallFromSoftphoneReply response = new GetMakeCallFromSoftphoneReply();
                response.correlationId = request.correlationId;
                try
                {
                    // The setting below is cut to a boolean: 0 gives false, and any other value,
                    // for example 1 or 2, gives true.
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));

                    // Get the preferred way outgoing call
                    response.makeCallFromSoftphoneReply = (userProfiles.PreferredWayOutgoingCall != 0);
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetMakeCallFromSoftphoneRequest.";
                    log.Error(exceptionDescription, e);
                    // A failed service lookup or property read turns into a user delegate
                    // exception on the reply, logged with the original exception.
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Always reached for a matching request, so the caller gets a reply even after
                    // an error.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
