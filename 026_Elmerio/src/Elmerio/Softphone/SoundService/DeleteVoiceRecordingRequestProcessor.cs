/*
 * Handles a remote request to delete a voice recording file. register() hands a processor instance
 * to the factory, and ProcessRequest(Request) forwards to the parameterless overload. That
 * overload casts the inherited requestToProcess, builds a reply carrying the same correlationId,
 * and lets ExecuteRequest call SoundService.DeleteVoiceRecording. ExecuteRequest reports failures
 * as false plus a message rather than throwing, and the reply is published to responseMessage.Item
 * on every outcome. Unlike the device-query processors here, this one takes no lock on the sound
 * service.
 */
using System;
using Exception = System.Exception;
using Siemens.Diagnostics;
using Siemens.Audio;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.Platform.VirtualChannel.Communication;

namespace Elmerio.Softphone.SoundService
{
    /// <summary>
    /// This class is used to process request - DeleteVoiceRecordingRequest. It delete audio media file.
    /// </summary>
    [CLSCompliant(false)]
    public class DeleteVoiceRecordingRequestProcessor : SoundServiceRequestProcessor
    {

        /// <summary>
        /// The registration.
        /// </summary>
        internal new static void register()
        {
            // Creates one instance and registers it with the factory as the handler for
            // DeleteVoiceRecordingRequest.
            RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingRequest), new DeleteVoiceRecordingRequestProcessor());
        }

        /// <summary>
        /// Used for processing the DeleteVoiceRecordingRequest 
        /// </summary>
        /// <param name="requestToProcess">
        /// The request to process.
        /// </param>
        public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess)
        {
            // The argument is not used here; the parameterless overload reads the request from the
            // inherited requestToProcess member.
            ProcessRequest();
        }

        /// <summary>
        /// A base class method that is overridden here to process the request 
        /// DeleteVoiceRecordingRequest
        /// </summary>
        public override void ProcessRequest()
        {
            // The as-cast yields null for a missing request or one of another type, and that case
            // falls through to the throw at the end.
            Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingRequest request = requestToProcess as Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingRequest;
            if (request != null)
            {

                String logmessage = "";

                Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingReply response = new Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingReply();

                // Copying correlationId lets the remote side match this reply to its request.
                response.correlationId = request.correlationId;

                try
                {
                    bool executeOk = ExecuteRequest(request, ref logmessage);
                    if (!executeOk)
                    {
                        // Every false result, whether from a null SoundService or an exception
                        // caught inside ExecuteRequest, is reported as a service-not-found
                        // exception carrying the collected message.
                        response.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(logmessage);
                    }
                    return;

                }
                catch (Exception ex)
                {
                    logmessage = "unexpected exception during handle DeleteVoiceRecordingRequest";
                    log.Error(logmessage, ex);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", logmessage);
                    return;

                }
                finally
                {
                    // Runs on both return paths, so a valid request always gets its reply
                    // published, with or without an exception set.
                    responseMessage.Item = response;
                }
            }

            // Reached only when the cast failed, because both paths inside the if return.
            throw new Exception("There is no vaild request to process");
        }

        /// <summary>
        /// Execute request
        /// </summary>
        /// <param name="aRequest">
        /// received request
        /// </param>
        /// <param name="errorMsg">
        /// error message if any errors occur
        /// </param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.DeleteVoiceRecordingRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle DeleteVoiceRecordingRequest";
                    return false;
                }

                // The checks report through errorMsg and a false return instead of throwing, so
                // the caller can still send a reply.
                if (this.SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle DeleteVoiceRecordingRequest";
                    return false;
                }

                this.SoundService.DeleteVoiceRecording(aRequest.Filename);
                return true;

            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle DeleteVoiceRecordingRequest:" + ex.ToString();
                return false;
            }
        }

    }
}
