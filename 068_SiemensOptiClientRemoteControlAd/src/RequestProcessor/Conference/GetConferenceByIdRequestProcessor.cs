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
  /// Get Conference By Id Servlet Request Processor
  /// </summary>
  internal class GetConferenceByIdRequestProcessor : ConferenceServletRequestProcessor
    {
        /// <summary>
        /// Registers one shared instance for GetConferenceByIdRequest with the factory.
        /// </summary>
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
                // The variable starts as null, so the search always runs and keeps the first
                // plugin service that implements ICallControl.
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = null;
                if(callControlService == null)
                {
                    foreach (object serv in PluginManager.GetServices<Service>())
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
                        // The second argument is passed as false for every request.
                        ConferenceData confDataResult = callControlService.GetConferenceById(request.conferenceId, false);
                        // The result is converted without a null check. A missing conference
                        // either yields whatever the converter returns for null or throws, and a
                        // throw is caught and logged below.
                        reply.conferenceData = ConferenceServletRequestProcessor.ConvertServeletConferenceDataToIPC(confDataResult);
                    }

                }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // The reply is always sent, with conferenceData left unset when no service was
                    // found.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
