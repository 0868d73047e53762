namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// The envelope of every message on the remote-control channel: it carries one request, one
    /// reply or one event.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects", IsNullable=false)]
    public class IpcMsg {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("event", typeof(Event))]
        [System.Xml.Serialization.XmlElementAttribute("reply", typeof(Reply))]
        [System.Xml.Serialization.XmlElementAttribute("request", typeof(Request))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// The error a reply reports: the text and the name of the SDK exception type it stands for.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Exception {
        
        public string message { get; set; }
        
        public string type { get; set; }
    }

    /// <summary>
    /// The reply sent when a request could not be handed to a processor or its reply could not be
    /// written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ErrorReply : Reply {
        
        public string errorMsg { get; set; }
    }
}
