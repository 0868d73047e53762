/*
 * Declares the SIP service messages and the settings tree that initialization carries. Requests
 * derive from SipServiceRequest and replies from SipServiceReply. Only two requests declare data:
 * UnRegisterSipServiceRequest holds a shutdown flag, and InitializeSipServiceRequest holds a
 * SipServiceProviderParameters root. That root nests the line, host, audio, video, dial plan,
 * state, service, port range, QoS and action classes. All are property bags for XmlSerializer with
 * no checks, so any value passes through as given, including a null nested object.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the softphone's SIP service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnRegisterSipServiceRequest : SipServiceRequest {
        /// <summary>
        /// When the XML omits shutdown, deserialization leaves it at false. A sender that writes no
        /// value therefore produces the same request as one that writes false.
        /// </summary>
        public bool shutdown { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RegisterSipServiceRequest : SipServiceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnInitializeSipServiceRequest : SipServiceRequest { }

    /// <summary>
    /// The settings the softphone is initialized with.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceProviderParameters {
        /// <summary>
        /// SignallingProtocol is free text, and nothing here restricts it to particular values. A
        /// null string is left out of the XML.
        /// </summary>
        public string SignallingProtocol { get; set; }
        public SipLineParameters PrimaryLine { get; set; }
        public bool Keyset { get; set; }
        /// <summary>
        /// SecondaryLines and Stations use SipLineParameters, the same type as PrimaryLine, so
        /// every kind of line has the same fields. A null array is left out of the XML, and an
        /// absent one reads back as null.
        /// </summary>
        public SipLineParameters[] SecondaryLines { get; set; }
        public SipLineParameters[] Stations { get; set; }
        public SipAudioParameters Audio { get; set; }
        public SipVideoParameters Video { get; set; }
        public DeviceForward[] Forwards { get; set; }
        /// <summary>
        /// NoAnswerTime is a bare int. No unit or range is declared or checked here, so zero and
        /// negative values pass through unchanged.
        /// </summary>
        public int NoAnswerTime { get; set; }
        public SipDialplanParameters Dialplan { get; set; }
        public SipEnabledStates EnabledStates { get; set; }
        public SipAutoAnswerParameters AutoAnswer { get; set; }
        public SipVoiceRecordingParameters VoiceRecording { get; set; }
        public SipServicesParameters Services { get; set; }
        public SipServerFeatures ServerFeatures { get; set; }
        /// <summary>
        /// Local uses SipHost, the same host-and-port type as a line's Proxy and Registrar and the
        /// outbound Gateway. A change to SipHost therefore alters all four.
        /// </summary>
        public SipHost Local { get; set; }
        /// <summary>
        /// SessionExpireTime, TransactionTimer and TLSConnectivityCheckInterval are bare ints like
        /// NoAnswerTime. Each reads back as 0 when its element is absent.
        /// </summary>
        public int SessionExpireTime { get; set; }
        public int TransactionTimer { get; set; }
        public int TLSConnectivityCheckInterval { get; set; }
        public SipPortRange PortRange { get; set; }
        public SipQosParameters Qos { get; set; }
        public SipActionParameters SipActions { get; set; }
        public AudioScheme[] AudioSchemes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InitializeSipServiceRequest : SipServiceRequest {
        /// <summary>
        /// The whole settings tree travels under this one property. A missing element deserializes
        /// to null, and then none of the nested settings exist on the receiving side.
        /// </summary>
        public SipServiceProviderParameters parameters { get; set; }
    }

    /// <summary>
    /// Base of the replies to the requests about the softphone's SIP service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AutoAcceptNextCallSipServiceReply : SipServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SendMessageSipServiceReply : SipServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnRegisterSipServiceReply : SipServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RegisterSipServiceReply : SipServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnInitializeSipServiceReply : SipServiceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InitializeSipServiceReply : SipServiceReply { }

    /// <summary>
    /// One line (primary, secondary or station) of the SIP settings.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipLineParameters {
        public string User { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public SipHost Proxy { get; set; }
        public SipHost Registrar { get; set; }
        public SipOutboundParameters Outbound { get; set; }
        /// <summary>
        /// XML element names come straight from property names. Renaming Authentification, or
        /// Adress and DownloadBandwith further down, changes the XML elements that are read and
        /// written.
        /// </summary>
        public SipAuthentification Authentification { get; set; }
        /// <summary>
        /// RegistrationExpire and Type are bare ints. Neither has a range check, and each reads
        /// back as 0 when its element is absent.
        /// </summary>
        public int RegistrationExpire { get; set; }
        public SipHotLineParameters HotLine { get; set; }
        public bool ServerBasedForward { get; set; }
        public LineModes LineModes { get; set; }
        public int Type { get; set; }
        public bool IsPrivate { get; set; }
    }

    /// <summary>
    /// A host and port.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipHost {
        public string Host { get; set; }
        /// <summary>
        /// Port is a plain int with no range check. Any value, including 0 or a value above 65535,
        /// is stored and serialized as given.
        /// </summary>
        public int Port { get; set; }
    }

    /// <summary>
    /// The outbound proxy of a line.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipOutboundParameters {
        /// <summary>
        /// Enabled does not gate Domain or Gateway. All three are serialized whatever value Enabled
        /// holds.
        /// </summary>
        public bool Enabled { get; set; }
        public string Domain { get; set; }
        public SipHost Gateway { get; set; }
    }

    /// <summary>
    /// The credentials of a line.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipAuthentification {
        public string User { get; set; }
        public string Password { get; set; }
        public string Realm { get; set; }
    }

    /// <summary>
    /// The hot line of a line: the number dialled after the delay.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipHotLineParameters {
        public string Destination { get; set; }
        /// <summary>
        /// The code gives Delay no unit. It is a bare int that reads back as 0 when absent.
        /// </summary>
        public int Delay { get; set; }
    }

    /// <summary>
    /// The audio codecs and buffers.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipAudioParameters {
        /// <summary>
        /// The codecs sit in three fixed string slots rather than an array, so a fourth codec would
        /// need a new property. An empty slot is null and is left out of the XML.
        /// </summary>
        public string PrimaryAudioCodec { get; set; }
        public string SecondaryAudioCodec { get; set; }
        public string ThirdAudioCodec { get; set; }
        public int JitterBufferSize { get; set; }
        public int PacketLength { get; set; }
        public bool MusicOnHold { get; set; }
    }

    /// <summary>
    /// The video codecs and bandwidths.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipVideoParameters {
        public string PrimaryVideoCodec { get; set; }
        public string SecondaryVideoCodec { get; set; }
        /// <summary>
        /// DownloadBandwith and UploadBandwidth are separate ints, and no relation between them is
        /// enforced.
        /// </summary>
        public int DownloadBandwith { get; set; }
        public int UploadBandwidth { get; set; }
    }

    /// <summary>
    /// The dial plan used to complete numbers.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipDialplanParameters {
        /// <summary>
        /// Enabled sits beside the dial plan strings but does not control them. Every string is
        /// serialized whether Enabled is true or false.
        /// </summary>
        public bool Enabled { get; set; }
        public string AccessCode { get; set; }
        public string AreaCode { get; set; }
        public string CountryCode { get; set; }
        public string PrefixInternational { get; set; }
        public string PrefixLongDistance { get; set; }
        public string PrefixSameArea { get; set; }
        public string TruncId { get; set; }
        public string TruncRange { get; set; }
        public string CarrierInternational { get; set; }
        public string CarrierLongDistance { get; set; }
        public string CarrierSameArea { get; set; }
        /// <summary>
        /// Options is a bare int. This class gives its values no meaning and checks none of them.
        /// </summary>
        public int Options { get; set; }
    }

    /// <summary>
    /// The device states the user may switch on.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipEnabledStates {
        /// <summary>
        /// Each state is a separate bool, so any combination can be set at once. Nothing here makes
        /// two of them exclusive.
        /// </summary>
        public bool SecondCallWaiting { get; set; }
        public bool DoNotDisturb { get; set; }
        public bool Silence { get; set; }
        public bool SecondCallWithoutTone { get; set; }
        public bool NameDialing { get; set; }
    }

    /// <summary>
    /// Automatic answering for one address.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipAutoAnswerParameters {
        public bool Enabled { get; set; }
        public string Adress { get; set; }
    }

    /// <summary>
    /// Whether voice recording is switched off.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipVoiceRecordingParameters {
        /// <summary>
        /// Disabled has the opposite polarity to the Enabled flags elsewhere in this file. Its
        /// default of false, which is also what an absent element yields, means not disabled.
        /// </summary>
        public bool Disabled { get; set; }
    }

    /// <summary>
    /// The call services switched off by the server.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServicesParameters {
        /// <summary>
        /// These bools default to false when absent. A missing element therefore reads as the
        /// service not being disabled.
        /// </summary>
        public bool BlindTransferDisabled { get; set; }
        public bool DeflectCallDisabled { get; set; }
        public bool HuntGroupViaSipSubscription { get; set; }
    }

    /// <summary>
    /// Reconnection and hunting group codes of the server.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServerFeatures {
        public bool AutoReconnect { get; set; }
        /// <summary>
        /// HuntingGroup adds one more level of nesting. A null value is left out of the XML and
        /// reads back as null, so code that reads its access codes must allow for that.
        /// </summary>
        public SipHuntingGroup HuntingGroup { get; set; }
    }

    /// <summary>
    /// The access codes of a hunting group.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipHuntingGroup {
        /// <summary>
        /// The four access codes are strings, not numbers. Leading zeros or symbols in them survive
        /// the round trip unchanged.
        /// </summary>
        public string AccessCodeStop { get; set; }
        public string AccessCodeBusy { get; set; }
        public string AccessCodeLogin { get; set; }
        public string AccessCodeLogoff { get; set; }
    }

    /// <summary>
    /// The RTP port range for audio and video.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipPortRange {
        /// <summary>
        /// The setters accept any ints. Nothing keeps MinAudio at or below MaxAudio, or MinVideo at
        /// or below MaxVideo, and unset values are 0.
        /// </summary>
        public int MaxAudio { get; set; }
        public int MaxVideo { get; set; }
        public int MinAudio { get; set; }
        public int MinVideo { get; set; }
    }

    /// <summary>
    /// The quality-of-service marks on layers 2 and 3.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipQosParameters {
        /// <summary>
        /// Layer2 and Layer3 are two separate SipQosLayer instances, each with its own Enabled
        /// flag. One layer can therefore be on while the other is off.
        /// </summary>
        public SipQosLayer Layer2 { get; set; }
        public SipQosLayer Layer3 { get; set; }
    }

    /// <summary>
    /// The marks for call signalling and voice payload on one layer.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipQosLayer {
        public bool Enabled { get; set; }
        /// <summary>
        /// CallSignalling and VoicePayload are bare ints. No range is checked, and an absent
        /// element yields 0.
        /// </summary>
        public int CallSignalling { get; set; }
        public int VoicePayload { get; set; }
    }

    /// <summary>
    /// The server action ids: pickup group, message waiting, large conference and callback.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipActionParameters {
        /// <summary>
        /// The six action ids are independent strings, and no rule links them. Each is left out of
        /// the XML when it is null.
        /// </summary>
        public string Pickupid { get; set; }
        public string Userid { get; set; }
        public string Server { get; set; }
        public string SetForBusyid { get; set; }
        public string SetForNoAnswerid { get; set; }
        public string Clearid { get; set; }
    }
}
