/*
 * Joins a conference by id through the call control service. Instead of calling
 * GetCallControlIService, this processor finds the service by scanning the plugin services from
 * PluginManager. The value returned by JoinConference goes into the reply, which is assigned to
 * responseMessage.Item in the finally block.
 */
using net.openscape.clientapi.ServletConnector;
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services;
using System;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Plugins;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
    class JoinConferenceRequestProcessor : ConferenceServletRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(JoinConferenceRequest), new JoinConferenceRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            JoinConferenceRequest request = requestToProcess as JoinConferenceRequest;
            if (request != null)
            {
                JoinConferenceReply reply = new JoinConferenceReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if (callControlService == null)
                {
                    // The first registered Service that implements ICallControl is taken, and null
                    // entries are skipped. If none match, the service stays null and the reply is
                    // returned without a result.
                    foreach (Siemens.OptiClient.Plugins.Services.Service service in Siemens.OptiClient.Plugins.PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>())
                    {
                        if (service != null)
                        {
                            if (service is Siemens.Symphonia.Services.CallControl.ICallControl)
                            {
                                log.Debug("callControlService service found");
                                callControlService = (Siemens.Symphonia.Services.CallControl.ICallControl)service;
                                break;
                            }
                        }
                    }
                    
                }
                // This is set outside the try and before the join, so the correlation id is on the
                // reply even if JoinConference throws.
                reply.correlationId = request.correlationId;
                try
                {
                    log.Debug("Join conference via Servelet");
                    if (callControlService != null)
                    {
                        // An exception here is logged, and the reply is still assigned, with
                        // result at its default.
                        reply.result = callControlService.JoinConference(request.conferenceId);
                    }
                }
                catch (Exception E)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", E);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
