/*
 * Returns a snapshot of one conference. The call control service is found by scanning
 * PluginManager services. Its SnapshotConference result is converted with
 * ConvertServeletConferenceDataToIPC and placed on the reply. Failures while taking or converting
 * the snapshot are logged and leave conferenceData unset, but the reply is still assigned to
 * responseMessage.Item.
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
    class SnapshotConferenceRequestProcessor : ConferenceServletRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(SnapshotConferenceRequest), new SnapshotConferenceRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            SnapshotConferenceRequest request = requestToProcess as SnapshotConferenceRequest;
            if (request != null)
            {
                SnapshotConferenceReply reply = new SnapshotConferenceReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if (callControlService == null)
                {
                    // The first non-null service implementing ICallControl is used. If none is
                    // registered, no snapshot is attempted.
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
                if (callControlService != null)
                {
                    // An exception from this call or the conversion is logged, and a reply is still
                    // assigned below.
                    try
                    {
                        // The second argument is true on every request, since the request supplies
                        // only the conference id.
                        net.openscape.clientapi.ServletConnector.proto.ConferenceData conferenceData = callControlService.SnapshotConference(request.conferenceId, true);
                        // If conversion throws, reply.conferenceData stays unassigned. A failed
                        // conversion and a missing service therefore look the same in the reply.
                        reply.conferenceData = ConvertServeletConferenceDataToIPC(conferenceData);
                    }
                    catch (Exception E)
                    {
                        log.Error("Caught an unexpected exception while trying to get the conference snapshot", E);
                    }
                }
                // Set after the snapshot, which is reached even if the snapshot or conversion
                // threw.
                reply.correlationId = request.correlationId;
                try
                {
                    log.Debug("Get all conferences via Servelet");
                }
                catch (Exception E)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", E);
                }
                finally
                {
                    // This finally runs after the snapshot step, so the reply is assigned once and
                    // carries whatever the snapshot managed to set.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
