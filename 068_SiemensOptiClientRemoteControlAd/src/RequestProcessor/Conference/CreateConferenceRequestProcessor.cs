/*
 * Creates a conference for a remote-control client. The shared base-class helper converts the
 * request's conference data from the remote-control form to the servlet form. That data goes to
 * the call-control service together with the e-mail suppression flag, and the created conference
 * is converted back into the reply. A failed conversion or creation is only logged and leaves the
 * reply's conference data empty. Missing input puts an exception object into the reply. A
 * correctly typed request always ends with the reply stored as the response message.
 */
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services.CallControl;
using System;
using System.Linq;
using System.Linq.Expressions;
using Siemens.Diagnostics.Logging;
using ConferenceData = net.openscape.clientapi.ServletConnector.proto.ConferenceData;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
  /// <summary>
  /// Create Conference Servlet Request Processor
  /// </summary>
  internal class CreateConferenceRequestProcessor : ConferenceServletRequestProcessor
    {
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(CreateConferenceServletRequest), new CreateConferenceRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            CreateConferenceServletRequest request = requestToProcess as CreateConferenceServletRequest;

            if (request != null)
            {
                CreateConferenceServletReply reply = new CreateConferenceServletReply();
                ICallControl callControlService = GetCallControlIService();
                // This is set outside the try so the correlation id is in place whatever happens
                // below.
                reply.correlationId = request.correlationId;
                try
                {
                  log.Debug("Create conference via Servlet mode");

                  if (callControlService != null)
                    {
                        // Missing conference data is the only case reported back to the client
                        // through exceptionOccured. Every other failure is only logged.
                        if (request.conferenceData != null)
                        {
                            ConferenceData confData = ConferenceServletRequestProcessor.ConvertRCODataToServeletConferenceData(request.conferenceData);
                            ConferenceData confDataResult = null;
                            // The conversion can return null. In that case the failure is logged,
                            // no service call is made, and confDataResult stays null.
                            if (confData != null)
                            {
                                // This log line reads confData.creator. A null creator throws
                                // here, before the create call, and control passes to the catch.
                                log.Info(string.Format("Create the Conference via Servlet mode by {0} at {1}", confData.creator.contactId, confData.realStartTime));
                                // The request's preventEMailNotification flag is passed through to
                                // the service as it arrived.
                                confDataResult = callControlService.CreateConference(confData, request.preventEMailNotification);
                            }
                            else
                            {
                                log.Error("Wrong mapper from RCO do servlet format");
                            }
                            // A null result, whether from a failed mapping or from the service,
                            // leaves reply.conferenceData unset.
                            if (confDataResult != null)
                            {
                                reply.conferenceData = ConferenceServletRequestProcessor.ConvertServeletConferenceDataToIPC(confDataResult);
                            }
                            else
                            {
                                log.Error("Conference not create via servlet");
                            }
                        }
                        else
                        {
                            // The fully qualified name is needed because the System namespace is
                            // also imported and has its own Exception type.
                            Siemens.OptiClient.RemoteControlObjects.Exception exp = new Siemens.OptiClient.RemoteControlObjects.Exception();
                            exp.message = "None conference data received via RCO";
                            reply.exceptionOccured = exp;
                        }

                    }
                }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view or servelet error", ex);
                }
                finally
                {
                    // This runs on every path, including after a caught exception, so the client
                    // always receives the reply object.
                    responseMessage.Item = reply;
                }
            }
        }

    }
}
