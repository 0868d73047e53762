/*
 * Declares the line requests and replies as XML-serializable types in the remote-control
 * namespace. LineRequest adds LineId, which every request class here has, and MakeCallRequest adds
 * a destination and media types; the other requests and all replies add nothing. The XmlInclude
 * attributes on LineRequest name seven of its subclasses, so an XmlSerializer built for
 * LineRequest can write and read them, marking the concrete type with xsi:type.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about one line.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddLineRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveLineRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClearLinesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegisterLineRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnregisterLineRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CanMakeCallRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFocusedCallRequest))]
    public class LineRequest : Request {
        /// <summary>
        /// Written as a LineId element; when null, the element is omitted and the property reads
        /// back as null.
        /// </summary>
        public string LineId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallRequest : LineRequest {
        /// <summary>
        /// Property names are used as written, so these elements are destination and mediaTypes,
        /// while the inherited one stays LineId.
        /// </summary>
        public string destination { get; set; }
        /// <summary>
        /// The array becomes a mediaTypes wrapper with one child per entry; a null array writes
        /// nothing, while an empty array writes an empty wrapper and reads back empty.
        /// </summary>
        public MediaTypes[] mediaTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeLineRequest : LineRequest { }

    /// <summary>
    /// Base of the replies to the requests about lines.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class MakeCallReply : LineReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class InvokeLineReply : LineReply { }

    /// <summary>
    /// This request and the next six are the types listed in XmlInclude on LineRequest; each
    /// carries only the inherited LineId.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AddLineRequest : LineRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RemoveLineRequest : LineRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ClearLinesRequest : LineRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RegisterLineRequest : LineRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class UnregisterLineRequest : LineRequest { }

    /// <summary>
    /// CanMakeCallRequest and MakeCallRequest are siblings under LineRequest, so a type check for
    /// one never matches the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CanMakeCallRequest : LineRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetFocusedCallRequest : LineRequest { }
}
