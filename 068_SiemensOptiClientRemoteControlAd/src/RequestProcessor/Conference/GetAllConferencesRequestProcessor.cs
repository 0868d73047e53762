/*
 * Returns every conference known to the call-control service to a remote-control client. This
 * processor does not use the base-class lookup. Instead, it finds the service by scanning the
 * plugin manager's registered services for one that implements ICallControl. The service's list is
 * converted element by element with the base-class converter and placed into the reply as an
 * array. The reply is then stored as the response message.
 */
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services.CallControl;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using ConferenceData = net.openscape.clientapi.ServletConnector.proto.ConferenceData;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Get All Conferences Servlet Request Processor
  /// </summary>
  internal class GetAllConferencesRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(GetAllConferencesRequest), new GetAllConferencesRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            GetAllConferencesRequest request = requestToProcess as GetAllConferencesRequest;

            if (request != null)
            {
                GetAllConferencesReply reply = new GetAllConferencesReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if (callControlService == null)
                {
                    // The scan takes the first non-null service that implements ICallControl. If
                    // none does, the variable stays null and the reply goes out with only the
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
                // This is set before the try so it is present even if the retrieval below throws.
                reply.correlationId = request.correlationId;
                try
                {
                    log.Debug("Get all conferences via Servelet");

                  if (callControlService != null)
                  {
                    // Every conference goes into the reply in the remote-control form.
                    System.Collections.Generic.List<ConferenceData> confDataListResult = callControlService.GetAllConferences();
                    // ConvertAll keeps the order and count of the service's list, so three
                    // conferences become a three-element array. An exception here or in the
                    // service is caught below, and conferenceData stays unset.
                    reply.conferenceData = confDataListResult.ConvertAll(ConvertServeletConferenceDataToIPC).ToArray();
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs after success or a caught exception alike, so a reply is always
                    // stored for a correctly typed request.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
