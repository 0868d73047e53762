/*
 * Declares the messages about the user: a request for the user's own id, lookups by external id,
 * external system or ONS, and six yes/no setting queries. Each setting reply holds one bool, which
 * reads false when its element is absent. The XmlInclude attributes on UserRequest and on this
 * part of the partial UserReply name the six setting types. That lets XmlSerializer write and read
 * them where the declared type is the base, marking each with xsi:type.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallOutAllowedReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceInviteHTMLModeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIsUCV11Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMakeCallFromSoftphoneReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSurveyEnableReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebRtcEnableScreenSharingReply))]
    public partial class UserReply {
    }

    /// <summary>
    /// Base of the requests about the user and the user's settings.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallOutAllowedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceInviteHTMLModeRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIsUCV11Request))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMakeCallFromSoftphoneRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSurveyEnableRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebRtcEnableScreenSharingRequest))]
    public class UserRequest : Request { }

    /// <summary>
    /// Has no fields; asking for one's own id needs no input.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetOwnUserIdRequest : UserRequest { }

    /// <summary>
    /// Each FindUserBy request pairs with the reply of the same name further down, which derives
    /// from UserReply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByExternalIdRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByExternalSystemRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByONSRequest : UserRequest { }

    /// <summary>
    /// The lookup replies declare no fields, so receiving one tells only that the lookup was
    /// answered.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByExternalIdReply : UserReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByExternalSystemReply : UserReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FindUserByONSReply : UserReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallOutAllowedRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetCallOutAllowedReply : UserReply {
        /// <summary>
        /// False is also what a reader gets when the element is missing, so an absent value reads
        /// as not allowed.
        /// </summary>
        public bool calloutAllowed { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceInviteHTMLModeRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetConferenceInviteHTMLModeReply : UserReply {
        /// <summary>
        /// The only field this reply adds.
        /// </summary>
        public bool conferenceInviteHTMLMode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetIsUCV11Request : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetIsUCV11Reply : UserReply {
        /// <summary>
        /// Serialized as an element named isUCV11OrHigher, so renaming the property changes the XML
        /// on the wire.
        /// </summary>
        public bool isUCV11OrHigher { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetMakeCallFromSoftphoneRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetMakeCallFromSoftphoneReply : UserReply {
        /// <summary>
        /// The XML element takes this property name as it stands, Reply suffix included.
        /// </summary>
        public bool makeCallFromSoftphoneReply { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetSurveyEnableRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetSurveyEnableReply : UserReply {
        /// <summary>
        /// Same single-bool shape as the other setting replies; false when absent.
        /// </summary>
        public bool surveyEnableReply { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebRtcEnableScreenSharingRequest : UserRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetWebRtcEnableScreenSharingReply : UserReply {
        /// <summary>
        /// Last of the six setting pairs. A further pair must be added to the XmlInclude lists on
        /// UserRequest and UserReply before it can travel where the base type is declared.
        /// </summary>
        public bool webRtcEnableScreenSharing { get; set; }
    }
}
