/*
 * Answers a request for the conference entrance grace period. register passes a new instance to
 * RequestProcessorFactory, keyed by the request type. ProcessRequest then fills a reply from the
 * call control service returned by GetCallControlIService. The reply is assigned to
 * responseMessage.Item in a finally block, so a reply with the correlation id is set even when the
 * service is missing or the call throws.
 */
using net.openscape.clientapi.ServletConnector;
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services;
using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
    class GetEntranceGracePeriodRequestProcessor : ConferenceServletRequestProcessor
    {

        internal static void register()
        {
            // A single instance is handed to the factory for this request type, and the class
            // keeps no per-request data in fields.
            RequestProcessorFactory.registerProcessor(typeof(GetEntranceGracePeriodRequest), new GetEntranceGracePeriodRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            GetEntranceGracePeriodRequest request = requestToProcess as GetEntranceGracePeriodRequest;
            // A request of any other type is ignored and leaves responseMessage untouched.
            if (request != null)
            {
                GetEntranceGracePeriodReply reply = new GetEntranceGracePeriodReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Get Entrance Grace Period via Servelet mode");
                    if (callControlService != null)
                    {
                        // When no service is available, gracePeriod keeps the reply type's default
                        // value.
                        reply.gracePeriod = callControlService.GetEntranceGracePeriod();
                    }
                }
                catch (Exception E)
                {
                    log.Error("Caught an unexpected exception while trying to get Call Control service", E);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
