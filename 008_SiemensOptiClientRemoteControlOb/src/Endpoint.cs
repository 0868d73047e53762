/*
 * Declares the XML-serializable request and reply messages for the user's device and its calls.
 * They cover audio channels and volume, device and call features and capabilities, call pickup,
 * and answering or releasing a call. Every request derives directly from EndpointRequest and every
 * reply from EndpointReply. No class here adds a member, so a message is told apart from its
 * siblings only by its class name, which XmlType makes its XML type name. The replies are declared
 * in the same order as the requests and with the same stems, so each request type has a reply
 * named to match.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the user's device and its calls.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class EndpointRequest : Request { }

    /// <summary>
    /// Renaming one of these classes changes what a peer sends or expects, so a request and its
    /// same-stem reply should be renamed together on both sides.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioChannelsRequest : EndpointRequest { }

    /// <summary>
    /// The Get and Set volume requests differ only by type, so a handler has to branch on the
    /// concrete class to tell them apart.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioChannelVolumeRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetAudioChannelVolumeRequest : EndpointRequest { }

    /// <summary>
    /// Sits under EndpointRequest, apart from the DeviceFeatureRequest family, so it inherits no
    /// FeatureId and is not in that family's XmlInclude list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureRequest : EndpointRequest { }

    /// <summary>
    /// The 2 forms are separate types, not subclasses of the plain forms, so a type check for
    /// GetDeviceFeaturesRequest does not match GetDeviceFeatures2Request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatures2Request : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeaturesRequest : EndpointRequest { }

    /// <summary>
    /// The singular GetDeviceFeatureRequest is its own type; the similarly named
    /// GetDeviceFeatureTextRequest and its siblings derive from DeviceFeatureRequest instead.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureRequest : EndpointRequest { }

    /// <summary>
    /// Capabilities follow the same plural, 2 and singular pattern as the feature requests above.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilities2Request : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilitiesRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilityRequest : EndpointRequest { }

    /// <summary>
    /// The call requests repeat the device pattern with Call in place of Device; below
    /// EndpointRequest they share no base with the device requests.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetCallFeatureRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeatures2Request : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeaturesRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeatureRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallCapabilities2Request : EndpointRequest { }

    /// <summary>
    /// GetCallCapabilityStatusRequest is a separate type from GetCallCapabilities2Request, and
    /// neither derives from the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallCapabilityStatusRequest : EndpointRequest { }

    /// <summary>
    /// CallPickupGroupRequest is unrelated by type to ActionGroupPickup, the group pickup feature
    /// among the device feature classes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallPickupGroupRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DirectCallPickupRequest : EndpointRequest { }

    /// <summary>
    /// ReleaseCallRequest and AnswerCallRequest add nothing to what EndpointRequest carries.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ReleaseCallRequest : EndpointRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AnswerCallRequest : EndpointRequest { }

    /// <summary>
    /// Base of the replies to the requests about the user's device and its calls.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class EndpointReply : Reply { }

    /// <summary>
    /// The replies follow the requests one for one, in the same order and with the same stems; each
    /// is empty, so beyond the base's members a receiver learns only its type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioChannelsReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAudioChannelVolumeReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetAudioChannelVolumeReply : EndpointReply { }

    /// <summary>
    /// SetDeviceFeatureReply answers SetDeviceFeatureRequest and is unrelated to
    /// DeviceFeatureReply, the base of the per-feature replies.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatures2Reply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeaturesReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilities2Reply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilitiesReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceCapabilityReply : EndpointReply { }

    /// <summary>
    /// SetCallFeatureReply and the call replies after it mirror the device replies above, but below
    /// EndpointReply they share no base with them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetCallFeatureReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeatures2Reply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeaturesReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallFeatureReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallCapabilities2Reply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallCapabilityStatusReply : EndpointReply { }

    /// <summary>
    /// The two pickup replies pair with the two pickup requests above.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallPickupGroupReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DirectCallPickupReply : EndpointReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ReleaseCallReply : EndpointReply { }

    /// <summary>
    /// A new pair added here should use the same XmlType namespace as its neighbours; otherwise it
    /// lands in a different XML namespace from the rest of the endpoint messages.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AnswerCallReply : EndpointReply { }
}
