using System.Collections.Generic;

using Siemens.Audio;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The controller for sound cards without a controlling device: the voice goes out on the
    /// speakers of the voice-out card (the free set) and comes in through the recording line
    /// of the voice-in card; there is no handset or headset.
    /// </summary>
    public class SoundcardController : IController
    {
        /// <summary>
        /// Not translated: schemas name their controller by this text.
        /// </summary>
        public const string ControllerText = "Standard";

        private static readonly string l_sFreeset = Siemens.Runtime.Lng.GetString("AudioManager", "ChannelFreeset.Text", "Lautsprecher");
        private static readonly string l_sMicrophone = Siemens.Runtime.Lng.GetString("AudioManager", "ChannelMicrophone.Text", "Mikrofon");

        private Device m_deviceVoiceOut;
        private Channel m_channelFreeset;
        private Channel m_channelMicrophone;
        private Siemens.Audio.Channel m_lineMicrophone;
        private Channels m_fOutChannels = Channels.Freeset;

        public string Text { get { return ControllerText; } }

        public string ActiveDeviceName
        {
            get { return m_deviceVoiceOut != null ? m_deviceVoiceOut.Name : ""; }
        }

        public IList<string> DeviceNameList
        {
            get { List<string> names = new List<string>(1); names.Add(ActiveDeviceName); return names; }
        }

        public bool IsAvailable { get { return true; } }
        public bool IsDetectable { get { return false; } }
        public bool FreesetAvailable { get { return true; } }
        public bool FreesetButtonVisible { get { return false; } }
        public bool HandsetAvailable { get { return false; } }
        public bool HeadsetAvailable { get { return false; } }

        /// <summary>
        /// Only the free set exists, so the voice always goes out there.
        /// </summary>
        public Channels OutChannels
        {
            get { return m_fOutChannels; }
            set { m_fOutChannels = value & Channels.Freeset; }
        }

        public Channels InChannel { get { return Channels.Freeset; } }

        public Channel ChannelMicrophone { get { return m_channelMicrophone; } }
        public Channel ChannelFreeset { get { return m_channelFreeset; } }
        public Channel ChannelHandset { get { return null; } }
        public Channel ChannelHeadset { get { return null; } }

        /// <summary>
        /// The mute of the voice-in card's recording line; false while not active.
        /// </summary>
        public bool MicrophoneMute
        {
            get { return m_lineMicrophone != null && m_lineMicrophone.Mute; }
            set
            {
                if (m_lineMicrophone != null)
                    m_lineMicrophone.Mute = value;
            }
        }

        public bool UseRinger { get { return false; } }
        public bool UseMixerForVoice { get { return true; } }
        public bool AllowToSetWaveOutMixerToMax { get { return false; } }
        public bool AllowToSetWaveInMixerToMax { get { return false; } }

        /// <summary>
        /// Takes the speakers of the voice-out card and the recording line of the voice-in card;
        /// false when a card lacks them.
        /// </summary>
        public bool Activate(Device deviceVoiceIn, Device deviceVoiceOut)
        {
            Deactivate();
            if (deviceVoiceIn == null || deviceVoiceOut == null)
                return false;
            Siemens.Audio.Channel lineSpeakers = deviceVoiceOut.GetChannel(Destinations.Speakers);
            Siemens.Audio.Channel lineRecording = deviceVoiceIn.GetChannel(Destinations.WaveIn);
            if (Trace.Active)
                T.W("SoundcardController.Activate - VoiceIn = '" + deviceVoiceIn.Name + "' - VoiceOut = '" + deviceVoiceOut.Name + "'");
            if (lineSpeakers == null || lineRecording == null)
                return false;
            m_deviceVoiceOut = deviceVoiceOut;
            m_lineMicrophone = lineRecording;
            m_channelFreeset = new Channel(ChannelTypes.Freeset, l_sFreeset, lineSpeakers);
            m_channelMicrophone = new Channel(ChannelTypes.Microphone, l_sMicrophone, lineRecording);
            return true;
        }

        public void Deactivate()
        {
            m_deviceVoiceOut = null;
            m_lineMicrophone = null;
            m_channelFreeset = null;
            m_channelMicrophone = null;
        }

        /// <summary>
        /// The cards have no ringer of their own; the ringer card plays the ringing.
        /// </summary>
        public void SetRinging(bool bIsRinging)
        {
        }

        public void SetRinging(bool bIsRinging, string sRemote)
        {
        }

        public void RefreshStatus()
        {
        }

        public void SetIdleStatus()
        {
        }

        public void SetClientCapability(CapabilityFlags capabilityFlags)
        {
        }

        public void Dispose()
        {
            Deactivate();
        }

        public override string ToString()
        {
            return ControllerText;
        }
    }
}
