using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum SubscriptionPreference
{
    USER_PREFERENCE_BLOCK,
    USER_PREFERENCE_ALLOW,
    USER_PREFERENCE_PROMPT,
    FilterBlocked,
    TrackChanges,
    Undefined,
}
