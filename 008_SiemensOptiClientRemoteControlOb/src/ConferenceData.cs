/*
 * Plain data types describe a conference. ConferenceData holds the conference's times, PINs,
 * web-conference links and state. It points to a creator UserInfo, a BridgeNumbers object, a
 * Participant array and a ConferenceRecurrenceInformation series, which in turn lists
 * ConferenceRecurrenceException entries. Every class is marked serializable and is mapped by
 * XmlTypeAttribute into one XML namespace, so XmlSerializer reads and writes the public properties
 * by name. None of the classes holds logic or checks its values. MailContent is the only class
 * here that ConferenceData does not reach.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A conference held on the conference server.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceData {
        public string additionalInfo { get; set; }
        public BridgeNumbers bridgeNumbers { get; set; }
        public string conferenceId { get; set; }
        public UserInfo creator { get; set; }
        /// <summary>
        /// A plain long whose unit this type does not fix. It is not nullable, so an element
        /// missing from the XML leaves it at 0, which cannot be told apart from a 0 that was sent.
        /// </summary>
        public long duration { get; set; }
        public string fastviewerParticipantLink { get; set; }
        public string fastviewerSessionId { get; set; }
        public string fastviewerWebLink { get; set; }
        public bool isDeletable { get; set; }
        public bool isModerated { get; set; }
        public string moderatorPin { get; set; }
        public bool nameRecordingRequested { get; set; }
        /// <summary>
        /// Nullable, so null (no count given) differs from 0. Nothing in this class keeps it equal
        /// to the length of participants.
        /// </summary>
        public int? participantCount { get; set; }
        public Participant[] participants { get; set; }
        public string pin { get; set; }
        public bool readOnly { get; set; }
        /// <summary>
        /// Kept apart from startTime. Both default to 0 when absent, and neither unit is fixed
        /// here.
        /// </summary>
        public long realStartTime { get; set; }
        public ConferenceRecurrenceInformation recurrenceInformation { get; set; }
        public string sourceId { get; set; }
        public long startTime { get; set; }
        /// <summary>
        /// The three state properties use ConferenceStateServlet?, so null means no state was
        /// given. A cast of 0 yields Unknown instead, so null and Unknown are separate cases for
        /// callers.
        /// </summary>
        public ConferenceStateServlet? state { get; set; }
        public string title { get; set; }
        public bool videoEnabled { get; set; }
        public string webConferenceId { get; set; }
        public string webConferenceLink { get; set; }
        public string webConferencePassword { get; set; }
        public ConferenceStateServlet? webConferenceState { get; set; }
        public string webConferenceUrl { get; set; }
        public ConferenceStateServlet? webState { get; set; }
    }

    /// <summary>
    /// A participant of a conference.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Participant {
        public UserInfo user { get; set; }
        public string address { get; set; }
        public bool dialIn { get; set; }
        public string displayNumber { get; set; }
        public string email { get; set; }
        public string id { get; set; }
        public string intAddress { get; set; }
        public bool isDeviceA { get; set; }
        public bool isModerator { get; set; }
        public PermittedService[] servicePermitted { get; set; }
        /// <summary>
        /// A raw int, not an enum, so any number passes through unchanged. No mapping of its values
        /// is given here.
        /// </summary>
        public int state { get; set; }
        public string webUserLink { get; set; }
        public string webUserWebLink { get; set; }
    }

    /// <summary>
    /// A user known to the conference server.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UserInfo {
        public string contactId { get; set; }
        public string display { get; set; }
        public bool domainUser { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string userId { get; set; }
    }

    /// <summary>
    /// The invitation mail of a conference.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MailContent {
        public string body { get; set; }
        public string subject { get; set; }
    }

    /// <summary>
    /// The dial-in numbers of a conference.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BridgeNumbers {
        public string other { get; set; }
        public string toll { get; set; }
        public string tollfree { get; set; }
    }

    /// <summary>
    /// One changed or cancelled occurrence of a conference series.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceRecurrenceException {
        public long duration { get; set; }
        public string recurrenceId { get; set; }
        public long scheduleTime { get; set; }
        /// <summary>
        /// A raw int like Participant.state, so unknown values are kept as they are rather than
        /// rejected.
        /// </summary>
        public int type { get; set; }
    }

    /// <summary>
    /// The series of a recurring conference.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceRecurrenceInformation {
        /// <summary>
        /// XmlSerializer writes a byte array as base64 text. This type neither reads nor parses its
        /// content.
        /// </summary>
        public byte[] calendarData { get; set; }
        /// <summary>
        /// An int array with no meaning attached here. A null array and an empty one are both
        /// possible values.
        /// </summary>
        public int[] changeMask { get; set; }
        public long duration { get; set; }
        public ConferenceRecurrenceException[] exceptions { get; set; }
        public bool isSeries { get; set; }
        public long scheduleTime { get; set; }
    }

    /// <summary>
    /// The state of a conference as the conference server numbers it; the processors cast between
    /// the two by number.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum ConferenceStateServlet {
        /// <summary>
        /// The members take the implicit values Unknown 0, Scheduled 1, Active 2 and Ended 3.
        /// Because the processors cast by number, inserting or reordering members shifts those
        /// numbers. Because XmlSerializer writes enums by name, renaming one changes the XML.
        /// </summary>
        Unknown,
        Scheduled,
        Active,
        Ended,
    }

    /// <summary>
    /// A service a conference participant may use, numbered as by the conference server.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum PermittedService {
        /// <summary>
        /// The implicit values are Audio 0, Video 1 and Web 2. Adding a member anywhere but at the
        /// end renumbers the ones after it.
        /// </summary>
        Audio,
        Video,
        Web,
    }
}
