/*
 * Tells a remote caller whether the phone side reports UC V11 or higher. register binds one
 * instance to GetIsUCV11Request. ProcessRequest asks the PhoneControls Utils singleton for the
 * version check, and on any exception returns the reply with a user delegate exception attached.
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
/// Request Processor for the GetIsUCV11Request
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetIsUCV11RequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetIsUCV11Request), new GetIsUCV11RequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetIsUCV11Request request = requestToProcess as GetIsUCV11Request;
            // Only a GetIsUCV11Request gets a reply, and other types pass through with no effect.
            if (request != null)
            {
                GetIsUCV11Reply response = new GetIsUCV11Reply();
                // Set first, outside the try, so the caller can pair even an error reply with its
                // request.
                response.correlationId = request.correlationId;
                try
                {
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                    // The answer comes from the PhoneControls Utils singleton, not from the user
                    // profile.
                    response.isUCV11OrHigher = Siemens.OptiClient.PhoneControls.Utils.getInstance().IsUCV11OrHigher();
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetIsUCV11Request.";
                    log.Error(exceptionDescription, e);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Hands the reply to the inherited responseMessage whether or not the check
                    // threw.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
