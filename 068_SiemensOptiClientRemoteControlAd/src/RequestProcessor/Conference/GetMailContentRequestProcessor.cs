/*
 * Fetches the subject and body of a conference mail notification for a conference id and a set of
 * locales. The call control service returns a proto MailContent, whose two fields are copied into
 * the remote-control MailContent on the reply. The reply, with the request's correlation id, is
 * assigned to responseMessage.Item in the finally block, whatever happens in between.
 */
using net.openscape.clientapi.ServletConnector;
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services;
using System;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
    class GetMailContentRequestProcessor : ConferenceServletRequestProcessor
    {
        /// <summary>
        /// Adds itself to the factory
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetMailContentRequest), new GetMailContentRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            GetMailContentRequest request = requestToProcess as GetMailContentRequest;
            if (request != null)
            {
                GetMailContentReply reply = new GetMailContentReply();
                // This is created before the try so the reply carries a MailContent object even
                // when the service is missing or the lookup fails. Only body and subject are
                // filled in later.
                reply.mailContent = new Siemens.OptiClient.RemoteControlObjects.MailContent();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = GetCallControlIService();
                try
                {
                // This is set first inside the try, so the correlation id is already on the reply
                // if a later step throws.
                reply.correlationId = request.correlationId;
                log.Debug("Get conference mail notification contents");
                    net.openscape.clientapi.ServletConnector.proto.MailContent mailContent;
                    if (callControlService != null)
                    {
                        // If this returns null, reading body throws. The exception is logged
                        // below, and the reply keeps the empty MailContent.
                        mailContent = callControlService.GetMailContent(request.conferenceId, request.locales);
                        reply.mailContent.body = mailContent.body;
                        reply.mailContent.subject = mailContent.subject;
                        
                }
                }
                catch (Exception E)
                {
                log.Error("Caught an unexpected exception while trying to load the CallControl service or retriving Conference details", E);
            }
            finally
            {

                    responseMessage.Item = reply;
                }
            }
        }
    }
}
