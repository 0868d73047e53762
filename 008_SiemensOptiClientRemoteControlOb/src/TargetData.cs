/*
 * Holds the data of a user's reachability setup. Targets groups all devices, the named device
 * lists built from them, and separate incoming and outgoing preferences. A PreferredTarget carries
 * an id plus a flag for device versus list, so resolving it means looking the id up among the
 * devices or the deviceLists of a Targets. The enums serialize by member name, and their first
 * member is the value an unset field takes.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// The preferred device or device list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PreferredTarget {
        /// <summary>
        /// Compared with Device.id or DeviceList.id, according to isDeviceField.
        /// </summary>
        public string idField { get; set; }
        /// <summary>
        /// An unset flag is false, so a PreferredTarget with no flag element reads as a device
        /// list.
        /// </summary>
        public bool isDeviceField { get; set; }
    }

    /// <summary>
    /// The devices, device lists and preferred targets of a user.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Targets {
        public DeviceList[] deviceLists { get; set; }
        public Device[] devices { get; set; }
        /// <summary>
        /// Incoming and outgoing preferences are stored apart, so they can point at different
        /// devices or lists.
        /// </summary>
        public PreferredTarget incomingTarget { get; set; }
        public PreferredTarget outgoingTarget { get; set; }
    }

    /// <summary>
    /// A device a user can be reached at.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Device {
        public string id { get; set; }
        public bool isONS { get; set; }
        public bool isReadOnly { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        /// <summary>
        /// A plain int; an absent element reads as 0.
        /// </summary>
        public int rnaTimeout { get; set; }
        public DeviceSubType subType { get; set; }
        public DeviceType type { get; set; }
    }

    /// <summary>
    /// A named list of devices.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceList {
        /// <summary>
        /// Holds full Device objects, not ids, and XmlSerializer keeps no references. A device in a
        /// list is therefore its own object after reading, separate from the entry with the same id
        /// in Targets.devices.
        /// </summary>
        public Device[] devices { get; set; }
        public string id { get; set; }
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum DeviceType {
        /// <summary>
        /// devNA is member 0, so an unset type reads as devNA.
        /// </summary>
        devNA,
        devEmail,
        devFax,
        devPhone,
        devSip,
        devVirtual,
        devVoicemail,
        devOsmo,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum DeviceSubType {
        /// <summary>
        /// invalid is member 0, so an unset subType reads as invalid.
        /// </summary>
        invalid,
        cell,
        conferenceRoom,
        home,
        office,
        pc,
        mobile,
        mobileCellular,
        automaticPilot,
    }
}
