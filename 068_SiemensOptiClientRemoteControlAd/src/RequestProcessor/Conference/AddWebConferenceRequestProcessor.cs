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
using Elmerio.OptiClient.DirectoryService;
using Elmerio.Symphonia.Services.BaseInterface;
using Elmerio.Symphonia.Services.ContactProviderPort;
using Elmerio.Symphonia.Services.DirectoryService;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Add WebConference Request Processor
  /// </summary>
  internal class AddWebConferenceRequestProcessor : ConferenceServletRequestProcessor
    {
        /// <summary>
        /// Registers one shared instance for AddWebConferenceRequest with the factory.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(AddWebConferenceRequest), new AddWebConferenceRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            // A request of any other type fails the cast and produces no reply.
            AddWebConferenceRequest request = requestToProcess as AddWebConferenceRequest;

            if (request != null)
            {
                AddWebConferenceReply reply = new AddWebConferenceReply();
                // The service is looked up before the try, so an exception from this lookup is not
                // caught here and no reply is sent.
                ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Add the web conference via Servelet");

                  if (callControlService != null)
                  {
                      // reply.result stays at its default unless the call-control service is found
                      // and returns a value.
                      reply.result = callControlService.AddWebConference(request.conferenceId);
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // The reply is always sent, whether the add succeeded, threw or had no
                    // service.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
