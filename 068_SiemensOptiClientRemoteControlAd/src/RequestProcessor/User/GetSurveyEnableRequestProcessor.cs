/*
 * Tells a remote caller whether surveys are on for the user. register binds one instance to
 * GetSurveyEnableRequest. ProcessRequest combines the IUserProfiles survey switch with the
 * PERM-SURVEY profile entry, and the reply, plain or carrying a user delegate exception, is put in
 * the inherited responseMessage.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Exception = System.Exception;

/// <summary>
/// Request Processor for the GetSurveyEnableRequest
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    internal sealed class GetSurveyEnableRequestProcessor : UserRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
                                                                  
        /// <summary>
        /// Registers a request processor for the request type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetSurveyEnableRequest), new GetSurveyEnableRequestProcessor());
        }
        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="requestToProcess">the request to be processed</param>
        public override void ProcessRequest(Request requestToProcess)
        {
            GetSurveyEnableRequest request = requestToProcess as GetSurveyEnableRequest;
            // Anything other than a GetSurveyEnableRequest produces no reply.
            if (request != null)
            {
                GetSurveyEnableReply response = new GetSurveyEnableReply();
                response.correlationId = request.correlationId;
                try
                {
                    IUserProfiles userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                    // Both conditions must hold: with IsSurveyEnabled false the && skips
                    // FindUserProfile and the reply is false, and with it true the answer is
                    // whatever the PERM-SURVEY lookup returns.
                    response.surveyEnableReply = (userProfiles.IsSurveyEnabled)&&(userProfiles.FindUserProfile("PERM-SURVEY"));
                }
                catch (Exception e)
                {
                    String exceptionDescription = "Unexpected exception while processing a GetSurveyEnableRequest.";
                    log.Error(exceptionDescription, e);
                    // The description sent back is the fixed text above, and the exception details
                    // go only to the log.
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException(UserDelegateExceptions.USER_DELEGATE_EXCEPTION, exceptionDescription);
                }
                finally
                {
                    // Runs after either branch, so a reply is set for every matching request.
                    responseMessage.Item = response;
                }
            }
        }
    }
}
