/*
 * There are twenty request classes for the contact list, derived from ContactListRequest and so
 * from Request. There are twenty replies with matching names, derived from ContactListReply and so
 * from Reply. Only AddContactRequest and AddContactReply declare members of their own: the Contact
 * to add and a ContactId. Every other subclass is empty, so its class alone tells the operation
 * apart. Each type is serializable and placed in the shared XML namespace.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ContactListRequest : Request { }

    /// <summary>
    /// Declares no members, so it conveys nothing beyond its type and inherited members.
    /// GetConnectorsReply is its counterpart.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConnectorsRequest : ContactListRequest { }

    /// <summary>
    /// Declares no time or filter property of its own. GetModifiedContactsRequest below has the
    /// same empty shape.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedGroupsRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedContactsRequest : ContactListRequest { }

    /// <summary>
    /// GetGroupsRequest and GetGroupRequest differ only by name. Neither declares a group id, so no
    /// member of the singular form names the group.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupsRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupRequest : ContactListRequest { }

    /// <summary>
    /// Has no ContactId field of its own, so no member of this class names the contact to fetch.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetContactRequest : ContactListRequest { }

    /// <summary>
    /// DeleteGroupRequest, ModifyGroupRequest and AddGroupRequest declare no ContactGroup or
    /// ContactId. By contrast, AddContactRequest carries its contact.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteGroupRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyGroupRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddGroupRequest : ContactListRequest { }

    /// <summary>
    /// UpdateContactRequest and ModifyContactRequest are separate types with the same empty shape.
    /// A handler must tell them apart by type, not by content.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateContactRequest : ContactListRequest { }

    /// <summary>
    /// Like GetContactRequest, it declares no id, so the contact to delete is not named by a member
    /// here.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteContactRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyContactRequest : ContactListRequest { }

    /// <summary>
    /// The only request in this file with a payload of its own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddContactRequest : ContactListRequest {
        /// <summary>
        /// The contact to add. This type does not reject null, so a handler receiving it must check
        /// for null.
        /// </summary>
        public Contact contact { get; set; }
    }

    /// <summary>
    /// The four Find requests declare no search value. UserId, name, number and email appear only
    /// in their type names.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByUserIdRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNameRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNumberRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByEmailRequest : ContactListRequest { }

    /// <summary>
    /// The three Show window requests carry no data of their own. Their type is the whole request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamSettingsWindowRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamWindowRequest : ContactListRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowContactListWindowRequest : ContactListRequest { }

    /// <summary>
    /// Base of the replies to the requests about the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ContactListReply : Reply { }

    /// <summary>
    /// Declares no Connector array, so no member of this class holds the connectors.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConnectorsReply : ContactListReply { }

    /// <summary>
    /// Declares no ModifiedElement array of its own. The same holds for GetModifiedContactsReply
    /// below.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedGroupsReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedContactsReply : ContactListReply { }

    /// <summary>
    /// Declares no ContactGroup array, so no member of this class holds the groups.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupsReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupReply : ContactListReply { }

    /// <summary>
    /// Declares no Contact property of its own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetContactReply : ContactListReply { }

    /// <summary>
    /// DeleteGroupReply, ModifyGroupReply and AddGroupReply are empty. In particular, AddGroupReply
    /// has no group id, unlike AddContactReply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteGroupReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyGroupReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddGroupReply : ContactListReply { }

    /// <summary>
    /// UpdateContactReply and ModifyContactReply, like their requests, differ only by type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateContactReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteContactReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyContactReply : ContactListReply { }

    /// <summary>
    /// The only reply in this file with a member of its own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddContactReply : ContactListReply {
        /// <summary>
        /// A full ContactId rather than one string, so it holds both the contactId and its
        /// directoryConnector. Keep both when using it to refer to the new contact.
        /// </summary>
        public ContactId contactId { get; set; }
    }

    /// <summary>
    /// The four Find replies declare no result array of their own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByUserIdReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNameReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNumberReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByEmailReply : ContactListReply { }

    /// <summary>
    /// The Show window replies are empty, so they convey nothing beyond their type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamSettingsWindowReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamWindowReply : ContactListReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowContactListWindowReply : ContactListReply { }
}
