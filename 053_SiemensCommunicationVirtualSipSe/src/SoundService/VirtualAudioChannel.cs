using Siemens.Platform.VirtualChannel.Communication;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    /// <summary>
    /// This class stores channel information for play/mute of a sound type
    /// </summary>
    class VirtualAudioChannel : Siemens.OptiClient.SoundService.Audio.Channel
    {
        /// <summary>
        /// Copies type, volume and text from the remote channel, converting only the type to the
        /// local channel type enumeration.
        /// </summary>
        public VirtualAudioChannel(SoundService_Audio_Channel remoteChannel)
        {
            m_channelType = SoundServiceHelper.ToChannelType(remoteChannel.ChannelType);
            m_iVolume = remoteChannel.Volume;
            m_sText = remoteChannel.Text;
        }
    }
}
