/*
 * These request and reply types read and write a plugin's configuration text. A Get request names
 * the plugin, and its reply returns that name with the configuration string. A Put request sends
 * both, and its reply carries only the name. The XmlInclude attributes on the two base classes
 * register the four derived types with XmlSerializer, so instances passed as a
 * ConfigurationRequest or ConfigurationReply are written with their concrete type and read back as
 * it.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetODCConfigurationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PutODCConfigurationRequest))]
    public partial class ConfigurationRequest {
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetODCConfigurationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PutODCConfigurationReply))]
    public partial class ConfigurationReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetODCConfigurationRequest : ConfigurationRequest {
        public string pluginName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PutODCConfigurationRequest : ConfigurationRequest {
        public string pluginName { get; set; }
        /// <summary>
        /// The configuration travels as one opaque string. No format is parsed or checked here.
        /// </summary>
        public string pluginConfiguration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetODCConfigurationReply : ConfigurationReply {
        public string pluginName { get; set; }
        public string pluginConfiguration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PutODCConfigurationReply : ConfigurationReply {
        public string pluginName { get; set; }
    }
}
