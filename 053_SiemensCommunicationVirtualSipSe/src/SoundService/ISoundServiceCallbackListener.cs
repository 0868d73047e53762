/*
 * Declares the completion callbacks for sound service requests, covering sound commands, channel
 * volume, audio device and controller queries, audio schemas, and voice recordings. It extends
 * CommonCallbackListener, and each method gets the ExecutionResult and a second object argument.
 */
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    /// <summary>
    /// Indicates that a class supports the <see cref="ISoundServiceDelegate"/> callback method mechanism.
    /// </summary>
    public interface ISoundServiceCallbackListener : CommonCallbackListener
    {
       /// <summary>
       /// Here the second argument is named reply, while the other callback listeners name it
       /// context.
       /// </summary>
       void onInvokeSoundCommand(ExecutionResult result, object reply);

        void onChangeChannelVolume(ExecutionResult result, object reply);

        void onGetAudioDeviceCollection(ExecutionResult result, object reply);

        void onGetAudioWaveGetNumDevs(ExecutionResult result, object reply);

        void onGetAudioControllers(ExecutionResult result, object reply);

        void onGetAudioSchemas(ExecutionResult result, object reply);

        void onSetAudioSchemaListConfigurationChanged(ExecutionResult result, object reply);

        void onPlayVoiceRecording(ExecutionResult result, object reply);

        void onDeleteVoiceRecording(ExecutionResult result, object reply);
    }
}
