/*
 * Plays a voice recording named in a remote-control request. ProcessRequest casts the inherited
 * requestToProcess member, and ExecuteRequest passes its Filename to
 * SoundService.PlayVoiceRecording. A reply with the request's correlationId is stored in
 * responseMessage.Item. Failures are reported through the reply's exceptionOccured; the only
 * exception thrown is for a missing request or one of the wrong type.
 */
using System;
using Exception = System.Exception;

using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone.SoundService
{
    [CLSCompliant(false)]
    public class PlayVoiceRecordingRequestProcessor : SoundServiceRequestProcessor
    {
        internal static void register()
        {

            RequestProcessorFactory.registerProcessor(typeof(PlayVoiceRecordingRequest), new PlayVoiceRecordingRequestProcessor());

        }

        #region IRequestProcessor Members

        /// <summary>
        /// The argument is not passed on. The parameterless overload works on the inherited
        /// requestToProcess member, so that member must be set before this call.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            PlayVoiceRecordingRequest playVoiceRecordingRequest = requestToProcess as PlayVoiceRecordingRequest;

            if (playVoiceRecordingRequest != null)
            {
                string errMsg = "";
                PlayVoiceRecordingReply playVoiceRecordingReply = new PlayVoiceRecordingReply();
				playVoiceRecordingReply.correlationId = playVoiceRecordingRequest.correlationId; 
                try
                {
                    // A false return means SoundService was unavailable or playback threw, and
                    // errMsg is reported as a service-not-found exception.
                    if (ExecuteRequest(playVoiceRecordingRequest, ref errMsg) == false)
                    {
                        playVoiceRecordingReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                    }
                    // Returning inside try still runs the finally, so a successful call also
                    // stores its reply.
                    return;
                }
                catch (Exception ex)
                {
                    errMsg = "unexpected exception during handle PlayVoiceRecordingRequest";
                    log.Error(errMsg, ex);
                    playVoiceRecordingReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getDelegateException(SoundServiceDelegateExceptions.SOUNDSERVICE_DELEGATE_EXCEPTION, errMsg);
                }
                finally
                {
                    responseMessage.Item = playVoiceRecordingReply;
                } 
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(PlayVoiceRecordingRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle PlayVoiceRecordingRequest";
                    return false;
                }

                // SoundService is looked up through Softphone.Instance on each access, so it can
                // be null here.
                if (SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle PlayVoiceRecordingRequest";
                    return false;
                }

                // Filename is handed over as received; this code does not check it.
                SoundService.PlayVoiceRecording(aRequest.Filename);
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle PlayVoiceRecordingRequest:" + ex?.ToString();
                return false;
            }
            return true;
        }

        #endregion
    }
}
