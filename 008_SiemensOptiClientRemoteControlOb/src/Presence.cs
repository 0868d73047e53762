/*
 * Declares the message types for presence operations as a two-level hierarchy: every request
 * derives from PresenceRequest and every reply from PresenceReply, and these two derive in turn
 * from Request and Reply. None of the classes declares a member, so each message carries only what
 * its base classes carry and differs from its siblings only by its type. All are marked for
 * runtime serialization and share one XmlType namespace, so XmlSerializer names each one in XML by
 * its class name inside that namespace.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about presence.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PresenceRequest : Request { }

    /// <summary>
    /// DeletePresenceForUserEventFilterRequest and the two event filter requests after it are
    /// independent siblings under PresenceRequest. None derives from another, so a type test for
    /// one of them never matches the others.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeletePresenceForUserEventFilterRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyPresenceForUserEventFilterRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetPresenceForUserEventFilterRequest : PresenceRequest { }

    /// <summary>
    /// The user preference requests come in Get and Set pairs, but no Set request declares a value
    /// property. A serialized SetUserPreferenceMaxCallsRequest therefore writes only the members it
    /// inherits from Request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceMaxCallsRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceMaxCallsRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceReciprocateRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceReciprocateRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceSubscriptionRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceSubscriptionRequest : PresenceRequest { }

    /// <summary>
    /// XmlType sets only Namespace, so XmlSerializer takes the XML type name from the class name.
    /// Renaming GetACLForUserRequest, or any class here, changes the name that is written into and
    /// expected from the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetACLForUserRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetACLForSingleSubscriberRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteACLRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetACLRequest : PresenceRequest { }

    /// <summary>
    /// Every type here shares one XML namespace, so a new message class needs a name that no other
    /// type in it uses. If two types with the same name and namespace end up in one serializer
    /// mapping, XmlSerializer throws.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetTransmittedSubscriptionsRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetReceivedSubscriptionsRequest : PresenceRequest { }

    /// <summary>
    /// The Serializable attribute matters only to runtime formatters, and XmlSerializer ignores it.
    /// XmlSerializer instead needs a public class with a public parameterless constructor, which
    /// each class here gets implicitly because it declares no constructor.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RejectSubscriberRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BlockSubscriberRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AcceptSubscriberRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnsubscribeForSingleUserRequest : PresenceRequest { }

    /// <summary>
    /// SubscribeForMultipleUserRequest and SubscribeForSingleUserRequest have the same empty shape.
    /// Only the type name tells the multiple-user form from the single-user form in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SubscribeForMultipleUserRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SubscribeForSingleUserRequest : PresenceRequest { }

    /// <summary>
    /// GetPresenceInfoForUserRequest, GetPresenceInfo2Request and GetPresenceInfoRequest are three
    /// unrelated siblings. PresenceStatus2 derives from PresenceStatus, but the 2 here marks a
    /// separate type, not an extension of GetPresenceInfoRequest.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPresenceInfoForUserRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPresenceInfo2Request : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPresenceInfoRequest : PresenceRequest { }

    /// <summary>
    /// SetTimeZoneRequest and the three Set requests after it declare nothing of their own. A
    /// serialized instance therefore writes no time zone, note, location or state value beyond what
    /// Request holds.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetTimeZoneRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetNoteRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetLocationRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetPresenceStateRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeploymentModeRequest : PresenceRequest { }

    /// <summary>
    /// The four Show...WindowRequest types have no common base below PresenceRequest. No single
    /// type other than PresenceRequest covers all four, so a check for them must name each one.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowPresenceLocationWindowRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowStatusTextWindowRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowPresenceConfigurationWindowRequest : PresenceRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowAccessControlListWindowRequest : PresenceRequest { }

    /// <summary>
    /// Base of the replies to the requests about presence.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PresenceReply : Reply { }

    /// <summary>
    /// This reply shares its stem with DeletePresenceForUserEventFilterRequest. Like that request,
    /// it declares nothing and derives straight from PresenceReply, so it serializes only the
    /// members inherited from Reply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeletePresenceForUserEventFilterReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyPresenceForUserEventFilterReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetPresenceForUserEventFilterReply : PresenceReply { }

    /// <summary>
    /// GetUserPreferenceMaxCallsReply and the other Get preference replies declare no result
    /// property. Their own XML adds nothing to what Reply writes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceMaxCallsReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceMaxCallsReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceReciprocateReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceReciprocateReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetUserPreferenceSubscriptionReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetUserPreferenceSubscriptionReply : PresenceReply { }

    /// <summary>
    /// The four ACL replies match the four ACL requests one to one by stem. Each is an empty
    /// subclass of PresenceReply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetACLForUserReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetACLForSingleSubscriberReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteACLReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetACLReply : PresenceReply { }

    /// <summary>
    /// GetTransmittedSubscriptionsReply and GetReceivedSubscriptionsReply declare no array
    /// property. Any list they carry would have to come from members inherited from Reply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetTransmittedSubscriptionsReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetReceivedSubscriptionsReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RejectSubscriberReply : PresenceReply { }

    /// <summary>
    /// RejectSubscriberReply, BlockSubscriberReply and AcceptSubscriberReply match their three
    /// requests by stem. Like those requests, they differ from one another only by type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BlockSubscriberReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AcceptSubscriberReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnsubscribeForSingleUserReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SubscribeForMultipleUserReply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SubscribeForSingleUserReply : PresenceReply { }

    /// <summary>
    /// GetPresenceInfo2Reply is not a subclass of GetPresenceInfoReply; both derive straight from
    /// PresenceReply. Code that expects one of these types does not receive the other through
    /// inheritance.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPresenceInfo2Reply : PresenceReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetPresenceInfoReply : PresenceReply { }

    /// <summary>
    /// To extend a reply, add properties to its class. A subclass used where this type is declared
    /// must first be made known to XmlSerializer, for example with XmlInclude as PresenceStatus
    /// does.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetDeploymentModeReply : PresenceReply { }
}
