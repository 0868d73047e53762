/*
 * Declares the request and reply messages about calls and about the commands a call offers.
 * CallRequest and CallCommandRequest both derive directly from Request, and their replies from
 * Reply. A command request is therefore not a call request, and handlers for one do not see the
 * other. Only the invoke-command request carries data.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about calls.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClearCallsRequest))]
    public class CallRequest : Request { }

    /// <summary>
    /// Empty, so the XML holds only base members and the type name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AcceptCallRequest : CallRequest { }

    /// <summary>
    /// Base of the requests about the commands of a call.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommandRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeCallCommandRequest : CallCommandRequest {
        /// <summary>
        /// Plain strings matched by the receiver; nothing in these types checks them against a Call
        /// or its CallCommand entries.
        /// </summary>
        public string callId { get; set; }
        public string commandId { get; set; }
        /// <summary>
        /// Reuses CommandParameter from the call types. It stays null when the XML has no such
        /// element.
        /// </summary>
        public CommandParameter[] commandParams { get; set; }
    }

    /// <summary>
    /// Base of the replies to the requests about calls.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AcceptCallReply : CallReply { }

    /// <summary>
    /// Base of the replies to the requests about the commands of a call.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommandReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeCallCommandReply : CallCommandReply { }

    /// <summary>
    /// Named in the XmlInclude on CallRequest, so a member declared as CallRequest can carry it
    /// with xsi:type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ClearCallsRequest : CallRequest { }
}
