/*
 * Defines the XML-serializable requests and replies that act on a single device feature.
 * DeviceFeatureRequest adds the FeatureId that every request here inherits, and DeviceFeatureReply
 * is the base of the replies. The first six requests cover forward mode, destination, the checked
 * state, removing and adding a forward, and invoking a feature; each has an empty reply with the
 * same stem. The XmlInclude list on DeviceFeatureRequest names the Add, Remove, Clear and Get/Set
 * requests at the end. Any other subclass must be added to that list, or passed to the serializer
 * as an extra type, before a base-typed member can carry it.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about one device feature.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddDeviceFeatureRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveDeviceFeatureRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClearDeviceFeaturesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureCheckedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureCheckedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureDescriptionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureDescriptionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureEnabledRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureEnabledRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureTextRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureTextRequest))]
    public class DeviceFeatureRequest : Request {
        /// <summary>
        /// A null FeatureId is left out of the XML, and reading a request without the element
        /// leaves it null; nothing here checks that the id exists.
        /// </summary>
        public string FeatureId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardModeChangedRequest : DeviceFeatureRequest {
        /// <summary>
        /// The new Mode travels as a plain string; the feature it applies to is identified only by
        /// the inherited FeatureId.
        /// </summary>
        public string Mode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardDestinationChangedRequest : DeviceFeatureRequest {
        /// <summary>
        /// Same shape as the mode request, with Destination in place of Mode.
        /// </summary>
        public string Destination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureCheckedChangedRequest : DeviceFeatureRequest {
        /// <summary>
        /// A bool, so it is always written, and a missing element reads back as false, the same as
        /// an explicit false.
        /// </summary>
        public bool Checked { get; set; }
    }

    /// <summary>
    /// Carries nothing beyond FeatureId; its type name alone tells it apart from the other
    /// requests.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RemoveDeviceForwardRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddDeviceForwardRequest : DeviceFeatureRequest {
        /// <summary>
        /// Carries both the inherited FeatureId and a whole DeviceForward with its own Id; no code
        /// here requires the two ids to match.
        /// </summary>
        public DeviceForward DeviceForward { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeDeviceFeatureRequest : DeviceFeatureRequest {
        /// <summary>
        /// Separate from the Parameters array on DeviceFeature; nothing here copies one into the
        /// other, so the sender fills this array itself.
        /// </summary>
        public CommandParameter[] Parameters { get; set; }
    }

    /// <summary>
    /// Base of the replies to the requests about device features.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureReply : Reply { }

    /// <summary>
    /// These six replies add no members, so beyond what the base carries, a receiver learns only
    /// which request type they answer.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardModeChangedReply : DeviceFeatureReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardDestinationChangedReply : DeviceFeatureReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureCheckedChangedReply : DeviceFeatureReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RemoveDeviceForwardReply : DeviceFeatureReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddDeviceForwardReply : DeviceFeatureReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeDeviceFeatureReply : DeviceFeatureReply { }

    /// <summary>
    /// These eleven requests carry only FeatureId, and they are the ones named in the XmlInclude
    /// list on DeviceFeatureRequest.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddDeviceFeatureRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RemoveDeviceFeatureRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ClearDeviceFeaturesRequest : DeviceFeatureRequest { }

    /// <summary>
    /// The Get and Set requests come in pairs for Checked, Description, Enabled and Text, which
    /// match the DeviceFeature properties of those names.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureCheckedRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureCheckedRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureDescriptionRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureDescriptionRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureEnabledRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureEnabledRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeviceFeatureTextRequest : DeviceFeatureRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetDeviceFeatureTextRequest : DeviceFeatureRequest { }
}
