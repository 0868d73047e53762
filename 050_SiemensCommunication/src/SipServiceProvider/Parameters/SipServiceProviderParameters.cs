using System;
using System.Collections.Generic;

namespace Siemens.Communication.SipServiceProvider.Parameters
{
    /// <summary>
    /// Everything the SIP service provider is set up with: its lines, the features it offers, the
    /// dial plan and the settings of the SIP stack. Sections of the client's own parameters (audio
    /// schemes, tones, ringer...) travel as attached parameters.
    /// </summary>
    public class SipServiceProviderParameters : Siemens.Communication.Parameter
    {
        public SipServiceProviderParameters()
        {
            SignallingProtocol = "UDP";
            Lines = new List<Line>();
            Forwards = new List<DeviceForward>();
            EnabledStates = new List<DeviceState.Features>();
            Actions = new List<DeviceFeature>();
            Dialplan = new Dialplan();
            AutoAnswer = new AutoAnswer();
            VoiceRecording = new VoiceRecording();
            Services = new Services();
            ServerFeatures = new ServerFeatures();
            Local = new Adress("", 5060);
            PortRange = new PortRange();
            Qos = new Qos();
            SessionExpireTime = 1800;
            TransactionTimer = 32;
        }

        /// <summary>
        /// The transport: UDP, TCP or TLS.
        /// </summary>
        public string SignallingProtocol { get; set; }

        /// <summary>
        /// The primary line first, then secondary lines and stations.
        /// </summary>
        public List<Line> Lines { get; private set; }

        public List<DeviceForward> Forwards { get; private set; }

        /// <summary>
        /// The device states the user may switch, e.g. do not disturb.
        /// </summary>
        public List<DeviceState.Features> EnabledStates { get; private set; }

        /// <summary>
        /// The actions and indications the switch offers (pickup, callback, message waiting...).
        /// </summary>
        public List<DeviceFeature> Actions { get; private set; }

        public Dialplan Dialplan { get; private set; }
        public AutoAnswer AutoAnswer { get; private set; }
        public VoiceRecording VoiceRecording { get; private set; }
        public Services Services { get; private set; }
        public ServerFeatures ServerFeatures { get; private set; }

        /// <summary>
        /// The local address the SIP stack listens on.
        /// </summary>
        public Adress Local { get; private set; }

        public PortRange PortRange { get; private set; }
        public Qos Qos { get; private set; }
        public int SessionExpireTime { get; set; }
        public int TransactionTimer { get; set; }
        public int TLSConnectivityCheckInterval { get; set; }
    }

    public enum LineType
    {
        Primary,
        Secondary,
        Station,
    }

    [Flags]
    public enum DialplanOptions
    {
        None = 0,
    }

    /// <summary>
    /// A host and port, e.g. of a registrar or proxy.
    /// </summary>
    public class Adress
    {
        public Adress()
            : this("", 0)
        {
        }

        public Adress(string host, int port)
        {
            Host = host ?? "";
            Port = port;
        }

        public string Host { get; set; }
        public int Port { get; set; }

        public override string ToString()
        {
            return Port > 0 ? Host + ":" + Port : Host;
        }
    }

    /// <summary>
    /// One line: the user it registers, where it registers and how it is shown.
    /// </summary>
    public class Line
    {
        public Line()
        {
            User = "";
            DisplayName = "";
            Description = "";
            Proxy = new Adress();
            Registrar = new Adress();
            Outbound = new Outbound();
            Authentification = new Authentification();
            HotLine = new HotLine();
            RegistrationExpire = 3600;
            LineModes = Siemens.Communication.LineModes.Primary;
        }

        public string User { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public Adress Proxy { get; set; }
        public Adress Registrar { get; set; }
        public Outbound Outbound { get; private set; }
        public Authentification Authentification { get; private set; }

        /// <summary>
        /// Seconds a registration lasts.
        /// </summary>
        public int RegistrationExpire { get; set; }

        public HotLine HotLine { get; private set; }
        public bool ServerBasedForward { get; set; }
        public Siemens.Communication.LineModes LineModes { get; set; }
        public LineType Type { get; set; }
        public bool IsPrivate { get; set; }
    }

    public class Outbound
    {
        public bool Enabled { get; set; }
        public string Domain { get; set; }
        public Adress Gateway { get; set; }
    }

    public class Authentification
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Realm { get; set; }
    }

    public class HotLine
    {
        public string Destination { get; set; }

        /// <summary>
        /// Seconds after seizing the line before the hot line destination is called.
        /// </summary>
        public int Delay { get; set; }
    }

    /// <summary>
    /// The audio codecs in order of preference (e.g. "G711", "G722", "G729").
    /// </summary>
    public class AudioParameters
    {
        public string PrimaryAudioCodec { get; set; }
        public string SecondaryAudioCodec { get; set; }
        public string ThirdAudioCodec { get; set; }
        public int JitterBufferSize { get; set; }
        public int PacketLength { get; set; }
        public bool MusicOnHold { get; set; }
    }

    /// <summary>
    /// The video codecs in order of preference and the bandwidths in kBit/s.
    /// </summary>
    public class VideoParameters
    {
        public string PrimaryVideoCodec { get; set; }
        public string SecondaryVideoCodec { get; set; }
        public int DownloadBandwith { get; set; }
        public int UploadBandwidth { get; set; }
    }

    /// <summary>
    /// How international numbers become dialled ones (see E164AdressTranslator).
    /// </summary>
    public class Dialplan
    {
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
        public DialplanOptions Options { get; set; }
    }

    /// <summary>
    /// Incoming calls are answered at once, from the address only when one is given.
    /// </summary>
    public class AutoAnswer
    {
        public bool Enabled { get; set; }
        public string Adress { get; set; }
    }

    public class VoiceRecording
    {
        public bool Disabled { get; set; }
    }

    public class Services
    {
        public bool BlindTransferDisabled { get; set; }
        public bool DeflectCallDisabled { get; set; }
        public bool HuntGroupViaSipSubscription { get; set; }
    }

    public class ServerFeatures
    {
        public ServerFeatures()
        {
            HuntingGroup = new HuntingGroup();
        }

        public bool AutoReconnect { get; set; }
        public HuntingGroup HuntingGroup { get; private set; }
    }

    /// <summary>
    /// The access codes of the hunting group the user belongs to.
    /// </summary>
    public class HuntingGroup
    {
        public string AccessCodeStop { get; set; }
        public string AccessCodeBusy { get; set; }
        public string AccessCodeLogin { get; set; }
        public string AccessCodeLogoff { get; set; }
    }

    public class PortRange
    {
        public int MinAudio { get; set; }
        public int MaxAudio { get; set; }
        public int MinVideo { get; set; }
        public int MaxVideo { get; set; }
    }

    public class Qos
    {
        public Qos()
        {
            Layer2 = new QosLayer();
            Layer3 = new QosLayer();
        }

        public QosLayer Layer2 { get; private set; }
        public QosLayer Layer3 { get; private set; }
    }

    /// <summary>
    /// The priority values a layer marks signalling and voice packets with.
    /// </summary>
    public class QosLayer
    {
        public bool Enabled { get; set; }
        public int CallSignalling { get; set; }
        public int VoicePayload { get; set; }
    }
}
