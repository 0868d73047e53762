/*
 * Declares the instant-messaging request types for XML serialization in the remote-control
 * namespace. Neither concrete request adds members, so each is told apart only by its type name.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about instant messaging.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class IMRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowIMWindowRequest : IMRequest { }

    /// <summary>
    /// A sibling of ShowIMWindowRequest, not derived from it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateIMSessionRequest : IMRequest { }
}
