/*
 * Answers whether a moderated conference requires a dial-out to the moderator. register passes a
 * new instance to RequestProcessorFactory for GetModConfDialOutRequest. ProcessRequest reads the
 * flag from the call control service returned by GetCallControlIService and puts it on the reply.
 * The reply is assigned in a finally block, so one is produced on every path.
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
    class GetModConfReqDialoutModRequestProcessor : ConferenceServletRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(GetModConfDialOutRequest), new GetModConfReqDialoutModRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            GetModConfDialOutRequest request = requestToProcess as GetModConfDialOutRequest;
            if (request != null)
            {
                GetModConfDialOutReply reply = new GetModConfDialOutReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Get moderated required dial out");
                    if (callControlService != null)
                    {
                        // Without a service, dialOut keeps the reply type's default value.
                        reply.dialOut = callControlService.GetModeratedConferenceRequiresDialoutModerator();
                    }
                }
                catch (Exception E)
                {
                    log.Error("Caught an unexpected exception while trying to get Call Control service", E);
                }
                finally
                {
                     // Because this runs in finally, a reply with the correlation id is produced
                     // even when the service call throws.
                     responseMessage.Item = reply;
                }
            }
        }
    }
}
