/*
 * Deletes a whole conference by id for a remote-control client. ProcessRequest casts the request
 * and calls the call-control service. It then stores the reply, carrying a success flag, as the
 * response message.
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
  /// Delete Conference Servlet Request Processor
  /// </summary>
  internal class DeleteConferenceRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(DeleteConferenceServletRequest), new DeleteConferenceRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
          DeleteConferenceServletRequest request = requestToProcess as DeleteConferenceServletRequest;

            if (request != null)
            {
                DeleteConferenceServletReply reply = new DeleteConferenceServletReply();
                ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    // The result stays false unless the service reports success. It also stays
                    // false when no service is found or the call throws.
                    reply.result = false;
                    log.Debug("Delete the conference via Servelet mode");

                  if (callControlService != null)
                  {
                    // The conference id from the request is passed through as it arrived.
                    reply.result = callControlService.DeleteConference(request.conferenceId);
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs on every path past the cast, so the client gets the correlation id
                    // even when deletion failed.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
