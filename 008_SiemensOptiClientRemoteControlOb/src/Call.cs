/*
 * Declares the data shapes of a call as exchanged in XML: the call with its commands, parties,
 * media and state. The classes hold only settable properties and keep the implicit parameterless
 * constructor that XmlSerializer needs, and all types share one XML namespace. Uri here is this
 * namespace's own class, so inside the namespace the name hides System.Uri.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A call as the remote side sees it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Call {
        /// <summary>
        /// Not a flags enum, so a call holds one mode. None, value 0, is also what a new Call
        /// holds.
        /// </summary>
        public CallModes CallModes { get; set; }
        public CallCommand[] Commands { get; set; }
        /// <summary>
        /// Times are kept as strings. These types fix no format, so parsing is up to the reader.
        /// </summary>
        public string CreationTime { get; set; }
        public CallCommand DefaultCommand { get; set; }
        public Uri DestinationUri { get; set; }
        public string Direction { get; set; }
        public string DisconnectReason { get; set; }
        public string Id { get; set; }
        public bool IsCallbackCall { get; set; }
        public string Line { get; set; }
        /// <summary>
        /// Arrays stay null when their element is missing from the XML, so readers must check for
        /// null as well as for empty.
        /// </summary>
        public MediaHandler[] MediaHandler { get; set; }
        public MediaTypes[] MediaTypes { get; set; }
        public string Reason { get; set; }
        public Uri RemoteUri { get; set; }
        public CallState State { get; set; }
        public string StateTime { get; set; }
        public bool ThirdPartyControlled { get; set; }
    }

    /// <summary>
    /// A command a call offers, such as hold or transfer.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommand {
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public bool Handled { get; set; }
        public string Id { get; set; }
        public CommandParameter[] Parameters { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// One named value of a call command or device feature.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CommandParameter {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// An address of a call party.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Uri {
        public string Address { get; set; }
        public string Domain { get; set; }
        public string Format { get; set; }
        public string FullUri { get; set; }
        public string Local { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string QualifiedAddress { get; set; }
        public string User { get; set; }
    }

    /// <summary>
    /// The state of one medium of a call.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MediaHandler {
        /// <summary>
        /// A plain int rather than an enum; no type here names its values.
        /// </summary>
        public int MediaDirections { get; set; }
        public bool Secure { get; set; }
        public MediaHandlerType Type { get; set; }
    }

    /// <summary>
    /// Separate from MediaTypes although both name Audio, Video and Chat. The values do not match
    /// by number: Chat is 2 here but 4 in MediaTypes, so convert by name, not by cast.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum MediaHandlerType {
        Audio,
        Video,
        Chat,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum CallState {
        /// <summary>
        /// XmlSerializer writes enum values by member name, so renaming or removing a member breaks
        /// exchange with a peer using the old name. Reordering alone leaves the XML unchanged.
        /// </summary>
        None,
        Unknown,
        Alerting,
        CallerHeld,
        Connected,
        DestinationHeld,
        Disconnected,
        ExclusivelyHeld,
        Held,
        HotlineAlerting,
        Queued,
        RemotelyOnHold,
        WaitCallerAnswered,
        WaitConference,
        WaitDestHold,
        WaitDestinationAnswered,
        WaitDestRelease,
        WaitDialtone,
        WaitOutgoing,
        WaitOutgoingAnswered,
        WaitOutgoingConference,
        WaitOutgoingDivert,
        WaitRelease,
        WaitRingback,
        WaitTransfer,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum CallModes {
        None,
        Hotline,
        Hotkey,
    }

    /// <summary>
    /// One medium of a call or line; a set of media travels as an array.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum MediaTypes {
        /// <summary>
        /// None is 0, so a default MediaTypes value is None.
        /// </summary>
        None,
        Audio,
        Video,
        MailTo,
        Chat,
        FeatureActivation,
    }
}
