/*
 * Declares eight requests about the client's status, windows and stopping, each derived from
 * LifecycleRequest, and eight replies derived from LifecycleReply, in the same order and with the
 * same name stems. All are XML-serializable in the remote-control namespace and declare no
 * members, so a receiver tells them apart by the type name the serializer writes.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the client's state and windows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LifecycleRequest : Request { }

    /// <summary>
    /// Every class in this file is a direct child of LifecycleRequest or LifecycleReply; none
    /// derives from another concrete message.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLimitedModeServiceStatusRequest : LifecycleRequest { }

    /// <summary>
    /// GetWebServiceStatusRequest and GetLimitedModeServiceStatusRequest are siblings, so a type
    /// check for one never matches the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebServiceStatusRequest : LifecycleRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetClientsConnectedRequest : LifecycleRequest { }

    /// <summary>
    /// ShowMessageWindowRequest declares no data, so any data it carries must come from members
    /// inherited through LifecycleRequest.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowMessageWindowRequest : LifecycleRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetSWUpdateInfoRequest : LifecycleRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetIndicatorRequest : LifecycleRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetComponentInfoRequest : LifecycleRequest { }

    /// <summary>
    /// StopOdcRequest has the same empty shape as the status requests, so its meaning rests on its
    /// type alone.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StopOdcRequest : LifecycleRequest { }

    /// <summary>
    /// Base of the replies to the requests about the client's state and windows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LifecycleReply : Reply { }

    /// <summary>
    /// Replies start here, one per request above, each named with Reply in place of Request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLimitedModeServiceStatusReply : LifecycleReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebServiceStatusReply : LifecycleReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetClientsConnectedReply : LifecycleReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowMessageWindowReply : LifecycleReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetSWUpdateInfoReply : LifecycleReply { }

    /// <summary>
    /// Public read/write properties added to a reply would be written as child elements named after
    /// the property.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetIndicatorReply : LifecycleReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetComponentInfoReply : LifecycleReply { }

    /// <summary>
    /// Renaming any class here changes its XML type name, since XmlTypeAttribute sets no TypeName,
    /// and messages written under the old name would no longer match.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StopOdcReply : LifecycleReply { }
}
