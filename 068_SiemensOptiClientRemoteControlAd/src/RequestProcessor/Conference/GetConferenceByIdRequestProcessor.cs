/*
 * Fetches one conference by id for a remote-control client. The call-control service is found by
 * scanning the plugin manager's services for the first one implementing ICallControl. The
 * service's result is converted with the base-class helper into the remote-control form and placed
 * in the reply. The reply is stored as the response message whether or not the lookup succeeded.
 */
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services.CallControl;
using System;
using System.Linq.Expressions;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using ConferenceData = net.openscape.clientapi.ServletConnector.proto.ConferenceData;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Get Conference By Id Servlet Request Processor
  /// </summary>
  internal class GetConferenceByIdRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(GetConferenceByIdRequest), new GetConferenceByIdRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            GetConferenceByIdRequest request = requestToProcess as GetConferenceByIdRequest;

            if (request != null)
            {
                GetConferenceByIdReply reply = new GetConferenceByIdReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if(callControlService == null)
                {
                    // This is the same discovery as in the all-conferences processor. The first
                    // non-null ICallControl wins. If none is found, the reply carries only the
                    // correlation id.
                    foreach (object serv in PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>())
                    {
                        if (serv != null)
                        {
                            if (serv is ICallControl)
                            {
                                log.Debug("callControlService service found");
                                callControlService = (ICallControl)serv;
                                break;
                            }
                        }
                    }
                }
                reply.correlationId = request.correlationId;
                try
                {
                    if (callControlService != null)
                    {
                        // The service result goes straight to the converter with no null check
                        // here, unlike the create processor. How a null result is handled is left
                        // to that helper.
                        ConferenceData confDataResult = callControlService.GetConferenceById(request.conferenceId, false);
                        reply.conferenceData = ConferenceServletRequestProcessor.ConvertServeletConferenceDataToIPC(confDataResult);
                    }

                }
                catch (System.Exception ex)
                {
                    // Any exception from the lookup or the conversion is only logged.
                    // conferenceData then stays unset.
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs on every path past the cast, so the client always receives the
                    // reply.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
