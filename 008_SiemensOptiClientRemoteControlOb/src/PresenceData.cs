/*
 * Defines the presence data shapes as plain property bags for XmlSerializer. PresenceStatus is the
 * base status, and PresenceStatus2 extends it with an array of PresenceMediaStatus.
 * UserPresenceInfo2 pairs a user id with a status that may be either form.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A presence subscription of one user.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Subscription {
        public string userId { get; set; }
        public SubscriptionStatus status { get; set; }
    }

    /// <summary>
    /// The presence of a user.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceStatus2))]
    public class PresenceStatus {
        /// <summary>
        /// userStatus is a plain int, so the serializer writes and reads any value. It reads back
        /// as 0 when the element is absent.
        /// </summary>
        public int userStatus { get; set; }
        public string location { get; set; }
        public string note { get; set; }
        public string timezone { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PresenceStatus2 : PresenceStatus {
        /// <summary>
        /// PresenceStatus lists this type in XmlInclude. That lets a PresenceStatus2 stored in a
        /// PresenceStatus property, such as UserPresenceInfo2.status, serialize with an xsi:type
        /// marker and read back as PresenceStatus2.
        /// </summary>
        public PresenceMediaStatus[] mediaStatus { get; set; }
    }

    /// <summary>
    /// The presence of a user on one medium.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PresenceMediaStatus {
        public int status { get; set; }
        public int type { get; set; }
    }

    /// <summary>
    /// The presence of one user.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UserPresenceInfo2 {
        public string userId { get; set; }
        public PresenceStatus status { get; set; }
    }

    /// <summary>
    /// The media presence of one user.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MediaPresenceInfo {
        /// <summary>
        /// userID differs in case from the userId of Subscription and UserPresenceInfo2. XML names
        /// are case-sensitive, so these elements do not match one another.
        /// </summary>
        public string userID { get; set; }
        public PresenceMediaStatus[] status { get; set; }
    }
}
