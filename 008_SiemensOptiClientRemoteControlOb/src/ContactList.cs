namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConnectorsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedGroupsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedContactsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteGroupRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyGroupRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddGroupRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByUserIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNameRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNumberRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByEmailRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamSettingsWindowRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamWindowRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowContactListWindowRequest))]
    public class ContactListRequest : Request {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConnectorsRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedGroupsRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedContactsRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupsRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetContactRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteGroupRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyGroupRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddGroupRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateContactRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteContactRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyContactRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddContactRequest : ContactListRequest {
        public Contact contact { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByUserIdRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNameRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNumberRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByEmailRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamSettingsWindowRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamWindowRequest : ContactListRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowContactListWindowRequest : ContactListRequest {
    }

    /// <summary>
    /// Base of the replies to the requests about the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConnectorsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedContactsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNameReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNumberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByEmailReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamSettingsWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowContactListWindowReply))]
    public class ContactListReply : Reply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConnectorsReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedGroupsReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetModifiedContactsReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupsReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetGroupReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetContactReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteGroupReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyGroupReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddGroupReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UpdateContactReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteContactReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifyContactReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddContactReply : ContactListReply {
        public ContactId contactId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByUserIdReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNameReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByNumberReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindContactByEmailReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamSettingsWindowReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowTeamWindowReply : ContactListReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowContactListWindowReply : ContactListReply {
    }
}
