/*
 * Returns the web link for a conference's viewer executable to a remote-control client.
 * ProcessRequest casts the request and asks the call-control service for the link using the
 * conference id. It then stores the reply, carrying that link, as the response message.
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
  /// Get Fast Viewer Executable Link Request Processor
  /// </summary>
  internal class GetFastviewerExecutableLinkRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(GetFastviewerExecutableLinkRequest), new GetFastviewerExecutableLinkRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            GetFastviewerExecutableLinkRequest request = requestToProcess as GetFastviewerExecutableLinkRequest;

            if (request != null)
            {
                GetFastviewerExecutableLinkReply reply = new GetFastviewerExecutableLinkReply();
                ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Get fast viewer executable weblink");

                  if (callControlService != null)
                  {
                    // webLink stays unset when no service is found or the call throws. The client
                    // then sees only the correlation id.
                    reply.webLink = callControlService.GetFastviewerExecutableLink(request.conferenceId);
                  }

              }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);
                }
                finally
                {
                    // This runs even after a caught exception, so the reply is still delivered.
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
