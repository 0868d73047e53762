/*
 * Declares the request and reply messages about call control and its windows, one pair per
 * operation on the CallControlRequest and CallControlReply bases. Only the extended view pair adds
 * members. Every other class is empty, so its XML carries the base members and its type name tells
 * the receiver what is asked. Each base's XmlInclude names the extended view type, so
 * XmlSerializer can write and read that type through a member declared as the base, marking it
 * with xsi:type.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about call control and its windows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowExtendedViewWindowRequest))]
    public class CallControlRequest : Request { }

    /// <summary>
    /// The XML type name is the class name, as for every type here, so renaming a class changes
    /// what a peer must send.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetNumberOfUnhearedVoiceMailsRequest : CallControlRequest { }

    /// <summary>
    /// Like the other empty requests, this one and the next send only what the Request base
    /// declares.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallFromGivenDeviceRequest : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallByNumberRequest : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowVoiceMailConfigurationWindowRequest : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowVoiceMailAccessWindowRequest : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowEMailConfigurationWindowRequest : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowDirectorySearchWindowRequest : CallControlRequest { }

    /// <summary>
    /// A sibling of ShowDirectorySearchWindowRequest, not derived from it, so each needs its own
    /// handling.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowDirectorySearchWindow2Request : CallControlRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowCallControlWindowRequest : CallControlRequest { }

    /// <summary>
    /// Base of the replies to the requests about call control and its windows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowExtendedViewWindowReply))]
    public class CallControlReply : Reply { }

    /// <summary>
    /// Replies mirror the requests by name, with Reply in place of Request; nothing in the types
    /// links a reply to its request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetNumberOfUnhearedVoiceMailsReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallFromGivenDeviceReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallByNumberReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowVoiceMailConfigurationWindowReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowVoiceMailAccessWindowReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowEMailConfigurationWindowReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowDirectorySearchWindowReply : CallControlReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowCallControlWindowReply : CallControlReply { }

    /// <summary>
    /// Named in the XmlInclude on CallControlRequest, so a member declared as that base can carry
    /// it with xsi:type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowExtendedViewWindowRequest : CallControlRequest {
        /// <summary>
        /// Property names are written as XML element names exactly as spelt, lower case included,
        /// so a peer must match them.
        /// </summary>
        public string tabname { get; set; }
        /// <summary>
        /// Plain ints: an unset position serializes as 0 and cannot be told apart from a real 0.
        /// </summary>
        public int positionX { get; set; }
        public int positionY { get; set; }
    }

    /// <summary>
    /// Named in the XmlInclude on CallControlReply, so it can travel through a member declared as
    /// that base.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowExtendedViewWindowReply : CallControlReply {
        /// <summary>
        /// A long holds a pointer-sized handle from a 64-bit process without loss; nothing here
        /// converts it back to a handle type.
        /// </summary>
        public long windowHandle { get; set; }
        public long windowProcessId { get; set; }
        public string windowTitle { get; set; }
    }
}
