/*
 * Sets the volume of one audio channel on remote request. ProcessRequest casts the inherited
 * requestToProcess member, and ExecuteRequest checks that SoundService is available.
 * GetAudioChannelByType maps the remote ChannelTypes value to the matching AudioManager channel,
 * and the requested Volume is assigned to it. The reply is stored in responseMessage.Item with the
 * request's correlationId, and it carries an exception only when a check failed or something
 * threw.
 */
using System;
using Exception = System.Exception;

using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.SoundService.Audio;
using ChannelTypes = Siemens.OptiClient.RemoteControlObjects.ChannelTypes;

namespace Elmerio.Softphone.SoundService
{
    [CLSCompliant(false)]
    public class SetChannelVolumeRequestProcessor : SoundServiceRequestProcessor
    {
        internal static void register()
        {

            RequestProcessorFactory.registerProcessor(typeof(SetChannelVolumeRequest), new SetChannelVolumeRequestProcessor());

        }

        #region IRequestProcessor Members

        /// <summary>
        /// The argument is not passed on. The parameterless overload reads the inherited
        /// requestToProcess member, so that member must already hold the request.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            SetChannelVolumeRequest setChannelVolumeRequest = requestToProcess as SetChannelVolumeRequest;

            if (setChannelVolumeRequest != null)
            {
                string errMsg = "";
                SetChannelVolumeReply setChannelVolumeReply = new SetChannelVolumeReply();
				setChannelVolumeReply.correlationId = setChannelVolumeRequest.correlationId; 
                try
                {
                    // A false return means SoundService was unavailable or setting the volume
                    // threw; errMsg is then reported as a service-not-found exception.
                    if (ExecuteRequest(setChannelVolumeRequest, ref errMsg) == false)
                    {
                        setChannelVolumeReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                    }
                }
                catch (Exception ex)
                {
                    errMsg = "unexpected exception during handle SetChannelVolumeRequest";
                    log.Error(errMsg, ex);
                    setChannelVolumeReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getDelegateException(SoundServiceDelegateExceptions.SOUNDSERVICE_DELEGATE_EXCEPTION, errMsg);
                }
                finally
                {
                    // Because this runs in finally, the reply is stored on every path through the
                    // try.
                    responseMessage.Item = setChannelVolumeReply;
                } 
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(SetChannelVolumeRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle SetChannelVolumeRequest";
                    return false;
                }

                if (SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle SetChannelVolumeRequest";
                    return false;
                }

                // If the channel type has no mapping, or AudioManager returns a null channel, the
                // volume is left untouched and the request still counts as a success, so the reply
                // carries no exception.
                Channel audioChannel = GetAudioChannelByType(aRequest.ChannelType);
                if (audioChannel != null)
                {
                    // The value is assigned as received, with no range check or clamping here, so
                    // any limits are up to Channel.
                    audioChannel.Volume = aRequest.Volume;
                }
            }
            catch (Exception ex)
            { 
                errorMsg = "unexpected exception during handle SetChannelVolumeRequest:" + ex?.ToString();
                return false;
            }
            return true;
        }

         
        #endregion

        #region Private methods

        /// <summary>
        /// Seven remote channel types map one to one onto AudioManager's channel properties, and
        /// any other value returns null. Each call reads the property afresh through SoundService,
        /// so a channel that AudioManager has replaced is picked up.
        /// </summary>
        private Channel GetAudioChannelByType(ChannelTypes remoteChannelType)
        {
            switch (remoteChannelType)
            {
				case ChannelTypes.FREESET:  return SoundService.AudioManager.ChannelFreeset;
				case ChannelTypes.HANDSET:  return SoundService.AudioManager.ChannelHandset;
				case ChannelTypes.HEADSET:  return SoundService.AudioManager.ChannelHeadset;
				case ChannelTypes.MAIN:     return SoundService.AudioManager.ChannelMain;
				case ChannelTypes.MICROPHONE:  return SoundService.AudioManager.ChannelMicrophone;
				case ChannelTypes.RINGER:   return SoundService.AudioManager.ChannelRinger;
				case ChannelTypes.SECONDSET:  return SoundService.AudioManager.ChannelSecondset;
                default: return null;
            }
        }

        #endregion

    }
}
