/*
 * Returns the user's conference invite HTML mode to a remote caller. register binds one instance
 * to GetConferenceInviteHTMLModeRequest in RequestProcessorFactory. ProcessRequest copies the
 * ConferenceInviteHTMLMode property of the IUserProfiles service from PluginManager into a reply
 * and places it in the inherited responseMessage.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Exception = System.Exception;
/// <summary>
/// Request Processor for the GetConferenceInviteHTMLModeRequest
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetConferenceInviteHTMLModeRequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetConferenceInviteHTMLModeRequest), new GetConferenceInviteHTMLModeRequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetConferenceInviteHTMLModeRequest request = requestToProcess as GetConferenceInviteHTMLModeRequest;
            // Requests of any other type are ignored, and responseMessage is left as it was.
            if (request != null)
            {
                GetConferenceInviteHTMLModeReply response = new GetConferenceInviteHTMLModeReply();
                response.correlationId = request.correlationId;
                try
                {
                    // If the service is missing or is not an IUserProfiles, the property read or
                    // the cast throws, and the catch builds an error reply.
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                    response.conferenceInviteHTMLMode = userProfiles.ConferenceInviteHTMLMode;
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetConferenceInviteHTMLModeRequest.";
                    log.Error(exceptionDescription, e);
                    // The same fixed description is logged with the exception and sent back, so
                    // the exception's own message is not passed to the caller here.
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Set in finally so success and error replies take the same path out.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
