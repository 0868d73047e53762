/*
 * Declares a request and reply pair that derive directly from Request and Reply, with no group
 * base, and add no members.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SendPingRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SendPingReply : Reply { }
}
