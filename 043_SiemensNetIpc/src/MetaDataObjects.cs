namespace Siemens.Net.Ipc.MetaDataObjects
{
    /// <summary>
    /// The envelope of the messages the pipe layer exchanges for itself, before and after the
    /// payload messages.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.Ipc.MetaDataObjects")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.Net.Ipc.MetaDataObjects", IsNullable=false)]
    public class MetaDataMsg {
        
        [System.Xml.Serialization.XmlElementAttribute("CreateClientConnectionRequest", typeof(CreateClientConnectionRequest))]
        [System.Xml.Serialization.XmlElementAttribute("ReleaseClientConnectionRequest", typeof(ReleaseClientConnectionRequest))]
        public object Item { get; set; }
    }

    /// <summary>
    /// The first message on a new request pipe: it names the pipe the server connects back to for
    /// replies and events.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.Ipc.MetaDataObjects")]
    public class CreateClientConnectionRequest {
        
        public int correlationId { get; set; }
        
        public string pipeName { get; set; }
    }

    /// <summary>
    /// Asks the server to answer on the reply pipe, so that the client's blocked read returns and
    /// its listener can end.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.Ipc.MetaDataObjects")]
    public class ReleaseClientConnectionRequest {
    }
}
