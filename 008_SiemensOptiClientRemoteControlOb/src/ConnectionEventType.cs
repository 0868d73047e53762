using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum ConnectionEventType
{
    ALERTING,
    BUSY,
    CONNECTED,
    FAILED,
    INITIATED,
    TERMINATED,
    DIALTONE,
    HELD,
    RINGBACK,
    TRANSFER_PENDING,
    MOVED,
    DISPLAY_INFO_CHANGED,
    NEW_COMMUNICATION,
    NEW_CONNECTION,
    ALL,
    BCOM_EVENT1,
    BCOM_EVENT2,
    BCOM_EVENT3,
    BCOM_EVENT4,
    BCOM_EVENT5,
}
