using net.openscape.clientapi.ServletConnector.json;
using net.openscape.clientapi.ServletConnector.proto;
using siemens.openscape.ipc.conference;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Serialization.Impl;
using Siemens.Symphonia.Services.CallControl;
using siemens.tcs_ipc.schemas.conference;
using System;
using System.Collections.Generic;
using Elmerio.Symphonia.Services.SIPAdapter;
using Elmerio.OptiClient.DeviceService.DeviceControl;
using Elmerio.Symphonia.Common.Lib.Utils;
using Elmerio.Symphonia.Common.Lib.Service;
using Elmerio.Symphonia.Common.Port.Interface;
using Elmerio.Symphonia.Services.DeviceService;
using Siemens.OptiClient.RemoteControlAdapter.AdapterClient;
using Elmerio.OptiClient.DeviceService;
using System.Linq.Expressions;
using Siemens.OptiClient.Lib.Core;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Elmerio.OptiClient.DirectoryService;
using Elmerio.Symphonia.Services.BaseInterface;
using Elmerio.Symphonia.Services.ContactProviderPort;
using Elmerio.Symphonia.Services.DirectoryService;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Get All Conferences Servlet Request Processor
  /// </summary>
  internal class GetAllConferencesRequestProcessor : ConferenceServletRequestProcessor
    {
        /// <summary>
        /// Registers one shared instance for GetAllConferencesRequest with the factory.
        /// </summary>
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
                // The variable starts as null, so the search below always runs. It scans the
                // plugin services in order and keeps the first ICallControl found.
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if (callControlService == null)
                {
                    foreach (object serv in PluginManager.GetServices<Service>())
                    {
                        if (serv != null)
                        {
                            // Services that do not implement ICallControl are skipped. If none
                            // does, the reply carries only the correlation id.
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
                    log.Debug("Get all conferences via Servelet");

                  if (callControlService != null)
                  {
                    // The list is fetched but not put into the reply, so the caller gets only the
                    // correlation id even on success.
                    List<ConferenceData> confDataListResult = callControlService.GetAllConferences();
                    log.Info("to do: Send all conference data to OLK extension plugin - does it really needed?");
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // The reply is always sent, including after an exception from the server call.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
