using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum JournalFilter
{
    FILTER_UNKNOWN,
    FILTER_ALL_CALLS,
    FILTER_INCOMING_CALLS,
    FILTER_OUTGOING_CALLS,
    FILTER_MISSED_CALLS,
}
