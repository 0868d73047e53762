/*
 * Declares the request and reply messages about conferences: window requests, web conference
 * provider and connector queries, and operations that create, read, update and delete conferences.
 * Each operation is a pair on ConferenceRequest and ConferenceReply. The pairs declared first add
 * no members, while those after ShowConferenceWindowReply carry ids, flags or ConferenceData. The
 * XmlInclude lists on both bases name these later types, so XmlSerializer can write and read them
 * through a base-typed member marked with xsi:type. Every type uses its class name as its XML type
 * name in one shared namespace.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about conferences.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddWebConferenceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateConferenceServletRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConferenceServletRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteOccurenceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllConferencesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceByIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEntranceGracePeriodRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFastviewerExecutableLinkRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMailContentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModConfDialOutRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JoinConferenceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SnapshotConferenceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateConferenceRequest))]
    public class ConferenceRequest : Request { }

    /// <summary>
    /// This request and those down to ShowConferenceWindowRequest add no members. The XML type
    /// alone tells the receiver what is asked, and any data rides in the base members.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowScheduleConferenceWindowRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowCreateAdHocConferenceWindowRequest : ConferenceRequest { }

    /// <summary>
    /// SetWebConnectorUserPropertiesRequest and GetWebConnectorUserPropertiesRequest are two
    /// separate empty types, each with its own reply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetWebConnectorUserPropertiesRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebConnectorUserPropertiesRequest : ConferenceRequest { }

    /// <summary>
    /// GetConferencesRequest and GetConferenceRequest are distinct from GetAllConferencesRequest
    /// and GetConferenceByIdRequest below; only the later two carry or return data.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferencesRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceRequest : ConferenceRequest { }

    /// <summary>
    /// StopConferenceRequest, StartConferenceRequest and StartConference2Request are unrelated
    /// siblings on ConferenceRequest. None derives from another, so a handler for one never
    /// receives the others.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StopConferenceRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartConference2Request : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartConferenceRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SaveConferenceRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteConferenceRequest : ConferenceRequest { }

    /// <summary>
    /// Empty and separate from CreateConferenceServletRequest, which is the one that carries
    /// ConferenceData.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateConferenceRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConfiguredWebConferenceProviderInstancesRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAvailableWebConferenceProviderTypesRequest : ConferenceRequest { }

    /// <summary>
    /// Does not derive from StartAdHocConferenceRequest, so code that tests for one with is or as
    /// misses the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartAdHocConference2Request : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartAdHocConferenceRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowConferenceWindowRequest : ConferenceRequest { }

    /// <summary>
    /// Base of the replies to the requests about conferences.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddWebConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateConferenceServletReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConferenceServletReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteOccurenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllConferencesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceByIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEntranceGracePeriodReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFastviewerExecutableLinkReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMailContentReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModConfDialOutReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JoinConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SnapshotConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateConferenceReply))]
    public class ConferenceReply : Reply { }

    /// <summary>
    /// Replies mirror the requests above, with Reply in place of Request, and likewise add no
    /// members.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowScheduleConferenceWindowReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowCreateAdHocConferenceWindowReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetWebConnectorUserPropertiesReply : ConferenceReply { }

    /// <summary>
    /// Renaming this class changes its XML type name, which a peer must use exactly as spelt here.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebConnectorUserPropertiesReplyt : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferencesReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StopConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartConference2Reply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SaveConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConfiguredWebConferenceProviderInstancesReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAvailableWebConferenceProviderTypesReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartAdHocConference2Reply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StartAdHocConferenceReply : ConferenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowConferenceWindowReply : ConferenceReply { }

    /// <summary>
    /// Listed in the XmlInclude on ConferenceRequest. Property names here are lower case and become
    /// the XML element names as written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddWebConferenceRequest : ConferenceRequest {
        /// <summary>
        /// A plain string with no format checked in these types. A null value leaves the element
        /// out of the XML.
        /// </summary>
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddWebConferenceReply : ConferenceReply {
        /// <summary>
        /// A bool defaults to false, so a reply whose XML lacks this element reads as false.
        /// </summary>
        public bool result { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateConferenceServletRequest : ConferenceRequest {
        /// <summary>
        /// Deserializing the reply builds a new ConferenceData, so the answer does not change the
        /// object sent in the request.
        /// </summary>
        public ConferenceData conferenceData { get; set; }
        /// <summary>
        /// Defaults to false when unset or absent from the XML.
        /// </summary>
        public bool preventEMailNotification { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateConferenceServletReply : ConferenceReply {
        public ConferenceData conferenceData { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteConferenceServletRequest : ConferenceRequest {
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteConferenceServletReply : ConferenceReply {
        /// <summary>
        /// Follows the same rule as the other result flags: a missing element reads as false.
        /// </summary>
        public bool result { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteOccurenceRequest : ConferenceRequest {
        /// <summary>
        /// Two separate strings; nothing here ties recurrenceId to conferenceId.
        /// </summary>
        public string conferenceId { get; set; }
        public string recurrenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteOccurenceReply : ConferenceReply {
        public bool result { get; set; }
    }

    /// <summary>
    /// Takes no parameters; the matching reply carries an array.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllConferencesRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllConferencesReply : ConferenceReply {
        /// <summary>
        /// Written as a wrapper element named conferenceData with one ConferenceData child per
        /// entry. An empty wrapper reads back as an empty array, and a missing one as null.
        /// </summary>
        public ConferenceData[] conferenceData { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceByIdRequest : ConferenceRequest {
        /// <summary>
        /// Takes a single string id, the same shape as the other id-only requests.
        /// </summary>
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceByIdReply : ConferenceReply {
        public ConferenceData conferenceData { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetEntranceGracePeriodRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetEntranceGracePeriodReply : ConferenceReply {
        /// <summary>
        /// An int with no unit given in these types; a missing element reads as 0.
        /// </summary>
        public int gracePeriod { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetFastviewerExecutableLinkRequest : ConferenceRequest {
        /// <summary>
        /// The reply returns a single string, webLink, which is not validated here.
        /// </summary>
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetFastviewerExecutableLinkReply : ConferenceReply {
        public string webLink { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetMailContentRequest : ConferenceRequest {
        public string conferenceId { get; set; }
        /// <summary>
        /// A single string; these types set no format for it.
        /// </summary>
        public string locales { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetMailContentReply : ConferenceReply {
        /// <summary>
        /// MailContent is written as a nested element of this reply.
        /// </summary>
        public MailContent mailContent { get; set; }
    }

    /// <summary>
    /// Takes no parameters; the reply answers with one bool.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModConfDialOutRequest : ConferenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModConfDialOutReply : ConferenceReply {
        /// <summary>
        /// Reads as false when missing, the same as an explicit false.
        /// </summary>
        public bool dialOut { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class JoinConferenceRequest : ConferenceRequest {
        /// <summary>
        /// An id in the request and a bool result in the reply, the same shape as AddWebConference
        /// and DeleteConferenceServlet.
        /// </summary>
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class JoinConferenceReply : ConferenceReply {
        public bool result { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SnapshotConferenceRequest : ConferenceRequest {
        public string conferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SnapshotConferenceReply : ConferenceReply {
        /// <summary>
        /// Holds a ConferenceData like GetConferenceByIdReply, but as a separate type.
        /// </summary>
        public ConferenceData conferenceData { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateConferenceRequest : ConferenceRequest {
        /// <summary>
        /// Has the same members as CreateConferenceServletRequest but is a separate type, so
        /// handling written for one does not accept the other.
        /// </summary>
        public ConferenceData conferenceData { get; set; }
        public bool preventEMailNotification { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateConferenceReply : ConferenceReply {
        /// <summary>
        /// Like the create reply, this returns its own ConferenceData rather than updating the one
        /// sent.
        /// </summary>
        public ConferenceData conferenceData { get; set; }
    }
}
