/*
 * Declares empty XML-serializable message types for escape calls and connection event filters.
 * APIEscapeRequest derives from EscapeRequest, and BComEscapeRequest and the set and delete filter
 * requests derive from BComRequest. BComEscapeReply is the one reply. No class here adds members,
 * so each is told apart only by its type name.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about features the API does not model.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class EscapeRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class APIEscapeRequest : EscapeRequest { }

    /// <summary>
    /// Base of the requests about connection events.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BComRequest : Request { }

    /// <summary>
    /// Pairs by name with BComEscapeReply at the end of this file.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BComEscapeRequest : BComRequest { }

    /// <summary>
    /// The Set and Delete filter requests are sibling types under BComRequest; neither derives from
    /// the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteConnectionEventFilterRequest : BComRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetConnectionEventFilterRequest : BComRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BComEscapeReply : BComReply { }
}
