/*
 * Updates a conference in three steps. The remote-control conference data in the request is mapped
 * to proto ConferenceData with ConvertRCODataToServeletConferenceData. That data is passed to
 * UpdateConference along with the preventEMailNotification flag. The returned data is converted
 * back with ConvertServeletConferenceDataToIPC and placed on the reply. On every path, the reply
 * with the correlation id is assigned to responseMessage.Item in the finally block.
 */
using net.openscape.clientapi.ServletConnector;
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Siemens.Symphonia.Services;
using System;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
    class UpdateConferenceRequestProcessor : ConferenceServletRequestProcessor
    {

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(UpdateConferenceRequest), new UpdateConferenceRequestProcessor());
        }
        public override void ProcessRequest(Request requestToProcess)
        {
            UpdateConferenceRequest request = requestToProcess as UpdateConferenceRequest;
            if (request != null)
            {
                UpdateConferenceReply reply = new UpdateConferenceReply();
                Siemens.Symphonia.Services.CallControl.ICallControl callControlService = GetCallControlIService();
                try
                {
                    reply.correlationId = request.correlationId;
                    log.Debug("Update conference via Servelet mode");
                    if (callControlService != null)
                    {
                        net.openscape.clientapi.ServletConnector.proto.ConferenceData conferenceData = null;
                        // A mapping failure is caught here on its own and logged as a mapper
                        // error. The update call below still runs, with conferenceData left null.
                        try
                        {
                            conferenceData = ConvertRCODataToServeletConferenceData(request.conferenceData);
                        }
                        catch (Exception E)
                        {
                            log.Error("Mapper error", E);
                        }

                        // An exception from UpdateConference or from the conversion back reaches
                        // the outer catch, which leaves reply.conferenceData unset.
                        net.openscape.clientapi.ServletConnector.proto.ConferenceData conferenceConfigData = callControlService.UpdateConference(conferenceData, request.preventEMailNotification);
                        // A null result from the update also leaves conferenceData unset on the
                        // reply.
                        if (conferenceConfigData != null)
                        {
                            reply.conferenceData = ConvertServeletConferenceDataToIPC(conferenceConfigData);
                        }
                    }
                }
                catch (Exception E)
                {
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", E);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
        }
    }
}
