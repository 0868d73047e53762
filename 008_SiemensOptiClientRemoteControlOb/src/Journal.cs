/*
 * Declares six call-journal requests derived from JournalRequest and six replies derived from
 * JournalReply, all XML-serializable in the remote-control namespace. Each reply takes its
 * request's name with Reply in place of Request, as GetJournalRecordsRequest and
 * GetJournalRecordsReply. No class adds members, so the receiving side learns which journal
 * operation is meant from the type name alone.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the call journal.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class JournalRequest : Request { }

    /// <summary>
    /// Public read/write properties added to any of these classes would be written as child
    /// elements named after the property.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetNumberOfUnreadMissedCallsRequest : JournalRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteJournalRecordsByFilterRequest : JournalRequest { }

    /// <summary>
    /// DeleteJournalRecordsRequest and DeleteJournalRecordsByFilterRequest are siblings, not base
    /// and derived, so a type check for one never matches the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteJournalRecordsRequest : JournalRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetJournalRecordsRequest : JournalRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetJournalingRequest : JournalRequest { }

    /// <summary>
    /// ShowJournalWindowRequest closes the request list; like the rest, it relies on its type name
    /// to select the operation.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowJournalWindowRequest : JournalRequest { }

    /// <summary>
    /// Base of the replies to the requests about the call journal.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class JournalReply : Reply { }

    /// <summary>
    /// The replies follow in the same order as the requests above.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetNumberOfUnreadMissedCallsReply : JournalReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteJournalRecordsByFilterReply : JournalReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteJournalRecordsReply : JournalReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetJournalRecordsReply : JournalReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetJournalingReply : JournalReply { }

    /// <summary>
    /// XmlTypeAttribute sets no TypeName, so each class's name is its XML type name; renaming one
    /// breaks messages written under the old name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowJournalWindowReply : JournalReply { }
}
