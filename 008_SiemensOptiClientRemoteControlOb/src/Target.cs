/*
 * Declares the messages for a user's devices and preferred targets, as five request types under
 * TargetRequest, each mirrored by a reply of the same name under TargetReply. None of these types
 * declares a field, so a command is told apart only by the XML type written for it. The data these
 * commands concern, such as Device, DeviceList and PreferredTarget, lives in the TargetData types
 * rather than on these messages.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the user's devices and preferred targets.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class TargetRequest : Request { }

    /// <summary>
    /// Asks for the window that edits named device lists; its reply likewise has no result fields.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowNamedDeviceListsWindowRequest : TargetRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPreferredTargetRequest : TargetRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetPreferredTargetRequest : TargetRequest { }

    /// <summary>
    /// GetTargetsReply declares no Targets property, so no Targets object travels inside this
    /// exchange.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetTargetsRequest : TargetRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTargetConfigWindowRequest : TargetRequest { }

    /// <summary>
    /// Base of the replies to the requests about the user's devices and preferred targets.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class TargetReply : Reply { }

    /// <summary>
    /// Each reply mirrors the request of the same name and, like it, carries nothing but its type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowNamedDeviceListsWindowReply : TargetReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPreferredTargetReply : TargetReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetPreferredTargetReply : TargetReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetTargetsReply : TargetReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTargetConfigWindowReply : TargetReply { }
}
