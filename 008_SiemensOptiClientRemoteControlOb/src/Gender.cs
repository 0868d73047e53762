using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum Gender
{
    Male,
    Female,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    male = Male,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    female = Female,
}
