/*
 * Models the features of a phone device as XML-serializable data. DeviceFeature holds the members
 * that all features share. DeviceForward, DeviceAction, DeviceIndication and DeviceState extend
 * it, and ActionGroupPickup extends DeviceAction. Each class here is named in the XmlInclude list
 * of its direct base, which lets a member typed as the base carry the derived object, so a new
 * subclass needs an entry there too.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A feature of the phone device, such as do-not-disturb; the base of forwards, actions,
    /// indications and states.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForward))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceIndication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceState))]
    public class DeviceFeature {
        /// <summary>
        /// Checked and Enabled are bools, so they are always written, and a missing element reads
        /// back as false.
        /// </summary>
        public bool Checked { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// A null array is left out of the XML; an empty one is written as an empty element and
        /// reads back as empty, not null.
        /// </summary>
        public CommandParameter[] Parameters { get; set; }
        public string Tag { get; set; }
        public string Text { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForward : DeviceFeature {
        public string Destination { get; set; }
        public string Mode { get; set; }
        /// <summary>
        /// Reads back as 0 when its element is missing; no unit or range is checked here.
        /// </summary>
        public int NoAnswerTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionGroupPickup))]
    public class DeviceAction : DeviceFeature {
        public string LocalDisplayName { get; set; }
        public string LocalUser { get; set; }
        public string RemoteDisplayName { get; set; }
        public string RemoteUser { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceIndication : DeviceFeature { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceState : DeviceFeature { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ActionGroupPickup : DeviceAction { }
}
