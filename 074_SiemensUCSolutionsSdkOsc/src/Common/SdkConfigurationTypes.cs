namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// One delegate implementation: the target name, its assembly and its class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
    public class DelegateTarget
    {
        public string target;
        public string assembly;
        public string instance;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
    public class WebServerURL
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
    public class ClientURL
    {
    }

    /// <summary>
    /// The inter-process communication settings: milliseconds a request waits for its reply.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
    public class IPC
    {
        public int replyTimeout;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
    public class ODC
    {
    }
}
