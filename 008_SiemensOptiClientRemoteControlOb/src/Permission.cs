using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum Permission
{
    ALLOWED,
    BLOCKED,
    PENDING,
    NONE,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    Always = ALLOWED,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    Never = BLOCKED,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    AskForPermission = PENDING,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    UNDEFINED = NONE,
}
