/*
 * Handles a remote-control request to add a web conference. One instance is registered with the
 * factory for the AddWebConferenceRequest type. ProcessRequest casts the incoming request and asks
 * the call-control service to add the web conference for the request's conference id. It then
 * stores the reply in the inherited response message.
 */
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services.CallControl;
using System;
using System.Linq.Expressions;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Add WebConference Request Processor
  /// </summary>
  internal class AddWebConferenceRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(AddWebConferenceRequest), new AddWebConferenceRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            AddWebConferenceRequest request = requestToProcess as AddWebConferenceRequest;

            // A request of another type fails the cast, and the response message is left
            // untouched.
            if (request != null)
            {
                AddWebConferenceReply reply = new AddWebConferenceReply();
                ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Add the web conference via Servelet");

                  // With no service, reply.result keeps whatever value the new reply holds.
                  if (callControlService != null)
                  {
                      reply.result = callControlService.AddWebConference(request.conferenceId);
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs even after a caught exception, so the caller still gets a reply
                    // carrying the correlation id.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
