/*
 * Data types for the contact list. A Contact is keyed by a ContactId, which pairs a contactId
 * string with a directoryConnector string. It holds a Person, one PostalAddress and arrays of
 * email, phone, fax and SIP entries. ContactGroup refers to its members only through ContactId
 * values, not through Contact objects, and ModifiedElement reports an id with a deleted flag. Like
 * the other types in this namespace, all are serializable and share one XML namespace, with no
 * logic or validation.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A directory connector of the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Connector {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// The enabled and writable flags are independent, and nothing here stops a disabled
        /// connector from being marked writable.
        /// </summary>
        public bool enabled { get; set; }
        public bool writable { get; set; }
    }

    /// <summary>
    /// The id of a contact or group in a directory connector.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ContactId {
        /// <summary>
        /// Both strings together form the key. The class does not override Equals, so two ContactId
        /// objects with equal strings are still unequal under == or Equals; to match ids, compare
        /// both strings.
        /// </summary>
        public string contactId { get; set; }
        public string directoryConnector { get; set; }
    }

    /// <summary>
    /// A contact of the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Contact {
        public string decorator { get; set; }
        public Property[] decoratorProperties { get; set; }
        public string description { get; set; }
        public EmailAddress[] emailList { get; set; }
        public FaxAddress[] faxList { get; set; }
        public ContactId id { get; set; }
        public string oscUserIdOfContact { get; set; }
        public string oscUserIdOfOwner { get; set; }
        public Person person { get; set; }
        public PhoneAddress[] phoneList { get; set; }
        /// <summary>
        /// A single object, unlike the arrays for email, phone, fax and SIP, so a contact carries
        /// at most one postal address.
        /// </summary>
        public PostalAddress postalAddress { get; set; }
        public SipAddress[] sipList { get; set; }
    }

    /// <summary>
    /// A group of the contact list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ContactGroup {
        public string description { get; set; }
        public ContactId groupId { get; set; }
        /// <summary>
        /// Members are held as ids only. Turning them into Contact objects takes a separate lookup
        /// by each ContactId.
        /// </summary>
        public ContactId[] memberIds { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// The postal address of a contact.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PostalAddress {
        public string building { get; set; }
        public string city { get; set; }
        public string companyName { get; set; }
        public string countryCode { get; set; }
        public string department { get; set; }
        public string homeURL { get; set; }
        public string postalCode { get; set; }
        public string room { get; set; }
        public string stateOrProvince { get; set; }
        public string street { get; set; }
    }

    /// <summary>
    /// A contact or group changed since a given time.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifiedElement {
        public ContactId id { get; set; }
        /// <summary>
        /// A plain bool, so an absent element reads as false, that is, as not deleted.
        /// </summary>
        public bool deleted { get; set; }
    }

    /// <summary>
    /// The personal data of a contact.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Person {
        public string alias { get; set; }
        public string description { get; set; }
        public string displayName { get; set; }
        /// <summary>
        /// A non-nullable enum, so an absent element leaves it at the enum's default value rather
        /// than null.
        /// </summary>
        public Gender gender { get; set; }
        public string givenName { get; set; }
        public string lastName { get; set; }
        public string middleName { get; set; }
        public string salutation { get; set; }
        public string title { get; set; }
    }

    /// <summary>
    /// All four address types have the same three strings but are separate classes. XmlSerializer
    /// writes each under its own type name, and one cannot be assigned where another is expected.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class EmailAddress {
        public string name { get; set; }
        /// <summary>
        /// Stored beside value. Nothing here derives one from the other, so code that changes value
        /// must also set normalizedValue.
        /// </summary>
        public string normalizedValue { get; set; }
        public string value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PhoneAddress {
        public string name { get; set; }
        public string normalizedValue { get; set; }
        public string value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class FaxAddress {
        public string name { get; set; }
        public string normalizedValue { get; set; }
        public string value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipAddress {
        public string name { get; set; }
        public string normalizedValue { get; set; }
        public string value { get; set; }
    }
}
