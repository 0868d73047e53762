/*
 * Tells a remote caller whether WebRTC screen sharing may be used. register binds one instance to
 * GetWebRtcEnableScreenSharingRequest. ProcessRequest combines the profile's
 * EnableWebRTCScreenSharing switch with a permission check that only counts on web client V10R5FR3
 * or higher, then stores the reply or an error reply in the inherited responseMessage.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Exception = System.Exception;

/// <summary>
/// Request Processor for the GetWebRtcEnableScreenSharingRequest
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetWebRtcEnableScreenSharingRequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetWebRtcEnableScreenSharingRequest), new GetWebRtcEnableScreenSharingRequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetWebRtcEnableScreenSharingRequest request = requestToProcess as GetWebRtcEnableScreenSharingRequest;
            // Other request types get no reply.
            if (request != null)
            {
                GetWebRtcEnableScreenSharingReply response = new GetWebRtcEnableScreenSharingReply();
                response.correlationId = request.correlationId;
                try
                {
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                    // Worked cases: switch false gives false with no further calls; switch true
                    // with PERM-SCREENSHARE found gives true without the version check; switch
                    // true, no permission and an older client gives true; switch true, no
                    // permission and V10R5FR3 or higher gives false.
                    response.webRtcEnableScreenSharing = (userProfiles.EnableWebRTCScreenSharing && (userProfiles.FindUserProfile("PERM-SCREENSHARE") || !Siemens.OptiClient.PhoneControls.Utils.getInstance().IsWebClientV10R5FR3OrHigher()));
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetWebRtcEnableScreenSharingRequest.";
                    log.Error(exceptionDescription, e);
                    // Any exception, including one from the PhoneControls singleton, becomes a
                    // user delegate exception on the reply.
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Reached on every path through the matching branch.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
