/*
 * Defines the request and reply messages for the sound commands, as plain property bags that
 * XmlSerializer writes as XML in the namespace given by each XmlType attribute. The requests form
 * two families: AudioDeviceRequest queries the machine's audio hardware and schemes, and
 * SoundServiceRequest acts on volumes, recordings, schemes and commands. Each family has a
 * matching reply family. A request and its reply share a name up to the Request or Reply suffix;
 * nothing in these types links them beyond that naming. The payloads reuse Audio_Device,
 * Audio_Controller, AudioScheme and ChannelTypes.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the audio devices of the phone's machine.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioSchemasRequest))]
    public class AudioDeviceRequest : Request { }

    /// <summary>
    /// Has no fields, so the type alone selects the query; the answer comes back as
    /// GetAudioControllersReply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioControllersRequest : AudioDeviceRequest { }

    /// <summary>
    /// Has no fields; the matching reply holds one count for input devices and one for output
    /// devices.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioWaveGetNumDevsRequest : AudioDeviceRequest { }

    /// <summary>
    /// Asks for the full device list, answered by GetAudioDeviceCollectionReply with one
    /// Audio_Device per device plus the machine name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioDeviceCollectionRequest : AudioDeviceRequest { }

    /// <summary>
    /// Base of the requests about the sound service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundServiceRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteVoiceRecordingRequest : SoundServiceRequest {
        /// <summary>
        /// Sent as plain text; when it is null, XmlSerializer leaves the element out instead of
        /// writing an empty one.
        /// </summary>
        public string Filename { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PlayVoiceRecordingRequest : SoundServiceRequest {
        /// <summary>
        /// Names the recording in the same way as DeleteVoiceRecordingRequest.Filename.
        /// </summary>
        public string Filename { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetChannelVolumeRequest : SoundServiceRequest {
        /// <summary>
        /// Serialized by enum member name, e.g. RINGER, so renaming a ChannelTypes member changes
        /// the XML on the wire.
        /// </summary>
        public ChannelTypes ChannelType { get; set; }
        /// <summary>
        /// No range is checked here, and a request whose Volume was never set sends 0.
        /// </summary>
        public int Volume { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetAudioSchemaListConfigurationChangedRequest : SoundServiceRequest {
        /// <summary>
        /// Each entry names its controller and four sound cards, each by Audio_Soundcard.Text.
        /// </summary>
        public AudioScheme[] schemas { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeSoundCommandRequest : SoundServiceRequest {
        /// <summary>
        /// Free text; these types define no fixed set of valid command ids.
        /// </summary>
        public string CommandId { get; set; }
    }

    /// <summary>
    /// Base of the replies to the requests about the audio devices of the phone's machine.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioSchemasReply))]
    public class AudioDeviceReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioControllersReply : AudioDeviceReply {
        /// <summary>
        /// Audio_Controller has no properties, so each entry serializes as an empty element and
        /// only the number of entries carries information.
        /// </summary>
        public Audio_Controller[] controllers { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioWaveGetNumDevsReply : AudioDeviceReply {
        /// <summary>
        /// Reads 0 both when the machine reports no input devices and when the element is absent.
        /// </summary>
        public int waveingetnumdevs { get; set; }
        public int waveoutgetnumdevs { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioDeviceCollectionReply : AudioDeviceReply {
        /// <summary>
        /// Each device carries its own channels array, so one reply gives both the devices and
        /// their current volumes.
        /// </summary>
        public Audio_Device[] audiodevices { get; set; }
        public string machinename { get; set; }
    }

    /// <summary>
    /// Base of the replies to the requests about the sound service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundServiceReply : Reply { }

    /// <summary>
    /// The delete and play replies add no fields, so receiving one tells only that the command was
    /// answered.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteVoiceRecordingReply : SoundServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PlayVoiceRecordingReply : SoundServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetChannelVolumeReply : SoundServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetAudioSchemaListConfigurationChangedReply : SoundServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeSoundCommandReply : SoundServiceReply { }

    /// <summary>
    /// Declared after the replies but named in the XmlInclude on AudioDeviceRequest, so a member
    /// typed as AudioDeviceRequest can hold it; XmlSerializer then marks the element with xsi:type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioSchemasRequest : AudioDeviceRequest { }

    /// <summary>
    /// Also named in the XmlInclude on AudioDeviceReply. It returns the same AudioScheme shape that
    /// SetAudioSchemaListConfigurationChangedRequest sends, so a list read here can be edited and
    /// sent back.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioSchemasReply : AudioDeviceReply {
        public AudioScheme[] schemas { get; set; }
    }
}
