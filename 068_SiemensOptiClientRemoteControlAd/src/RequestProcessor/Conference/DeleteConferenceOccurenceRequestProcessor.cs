/*
 * Deletes a single occurrence of a conference, identified by conference id and recurrence id, for
 * a remote-control client. ProcessRequest casts the request and passes both ids to the
 * call-control service. It then stores the reply, carrying the service's outcome, as the response
 * message.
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
  /// Delete Conference Occurece Servlet Request Processor
  /// </summary>
  internal class DeleteConferenceOccurenceRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(DeleteOccurenceRequest), new DeleteConferenceOccurenceRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            DeleteOccurenceRequest request = requestToProcess as DeleteOccurenceRequest;

            if (request != null)
            {
                DeleteOccurenceReply reply = new DeleteOccurenceReply();
                ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    // The result starts as false, so a missing service or an exception thrown by
                    // the call reports failure to the client.
                    reply.result = false;
                    log.Debug("Delete the conference occurence via Servelet mode");

                  if (callControlService != null)
                  {
                    // Both ids are passed through unchecked, so validating them is left to the
                    // service.
                    reply.result = callControlService.DeleteConferenceOccurance(request.conferenceId, request.recurrenceId);
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs even after a caught exception, so the false result and correlation
                    // id still reach the caller.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
