/*
 * Holds two XML-serializable data types: a key and value pair of strings, and a presence type with
 * no members.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A key and value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Property {
        /// <summary>
        /// key and value are written as XML elements spelled exactly so, in lower case; a null
        /// string is left out of the XML.
        /// </summary>
        public string key { get; set; }
        public string value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UserPresenceInfo { }
}
