/*
 * Declares four licence requests derived from LicenseRequest and four matching replies derived
 * from LicenseReply, all XML-serializable in the remote-control namespace. No class adds members,
 * so each message is identified only by its type name.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the licence.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LicenseRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetHlmConfigurationRequest : LicenseRequest { }

    /// <summary>
    /// GetLicenseProfile2Request and GetLicenseProfileRequest are sibling types, not base and
    /// derived, so a handler that checks for one will not match the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseProfile2Request : LicenseRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseProfileRequest : LicenseRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseRequest : LicenseRequest { }

    /// <summary>
    /// Replies begin here; each takes the name of the request it answers, with Reply in place of
    /// Request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetHlmConfigurationReply : LicenseReply { }

    /// <summary>
    /// GetLicenseProfile2Reply and GetLicenseProfileReply are likewise separate siblings under
    /// LicenseReply.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseProfile2Reply : LicenseReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseProfileReply : LicenseReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetLicenseReply : LicenseReply { }
}
