using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum SubscriptionStatus
{
    SUBSCRIPTION_STATUS_ACTIVE,
    SUBSCRIPTION_STATUS_BLOCKED,
    SUBSCRIPTION_STATUS_PENDING,
    SUBSCRIPTION_STATUS_ALL,
    Undefined,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    Active = SUBSCRIPTION_STATUS_ACTIVE,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    Blocked = SUBSCRIPTION_STATUS_BLOCKED,
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    Pending = SUBSCRIPTION_STATUS_PENDING,
}
