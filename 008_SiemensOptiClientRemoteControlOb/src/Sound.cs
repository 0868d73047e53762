namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// An audio device of the machine the phone runs on.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Audio_Device {
        public int apiindex { get; set; }
        public SoundService_Audio_Channel[] channels { get; set; }
        public string driverversion { get; set; }
        public string name { get; set; }
        public int waveinid { get; set; }
        public int waveoutid { get; set; }
    }

    /// <summary>
    /// A headset or phone controller the sound service knows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Audio_Controller { }

    /// <summary>
    /// A named choice of the sound cards for voice and ringing.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AudioScheme {
        public string ControllerName { get; set; }
        public Audio_Soundcard RingerSoundcard { get; set; }
        public Audio_Soundcard SecondSetSoundcard { get; set; }
        public string Text { get; set; }
        public Audio_Soundcard VoiceInSoundcard { get; set; }
        public Audio_Soundcard VoiceOutSoundcard { get; set; }
    }

    /// <summary>
    /// A sound card named in an audio scheme.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Audio_Soundcard {
        public string Text { get; set; }
    }

    /// <summary>
    /// One volume channel of an audio device.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundService_Audio_Channel {
        public ChannelTypes ChannelType { get; set; }
        public int Volume { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// The volume channels of the sound service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum ChannelTypes {
        MAIN,
        MICROPHONE,
        RINGER,
        HANDSET,
        HEADSET,
        FREESET,
        SECONDSET,
    }
}
