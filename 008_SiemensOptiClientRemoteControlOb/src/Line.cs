/*
 * Holds a line's descriptive data as public properties that XmlSerializer writes as child elements
 * named after each property, in the remote-control namespace.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// A phone line as the remote side sees it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Line {
        /// <summary>
        /// A string property left null is omitted from the XML and reads back as null.
        /// </summary>
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public bool IsPrivate { get; set; }
        public string LineConditions { get; set; }
        public LineModes LineModes { get; set; }
        public string OnsId { get; set; }
        public string State { get; set; }
        public string StateText { get; set; }
        /// <summary>
        /// Each array becomes a wrapper element with one child per entry.
        /// </summary>
        public MediaTypes[] SupportedMediaTypes { get; set; }
        public string[] SupportedProtocols { get; set; }
        public string UserId { get; set; }
    }
}
