using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects;

[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
public enum DeviceFeatureEnum
{
    DEVICE_FEATURE_UNKNOWN,
    DEVICE_FEATURE_DONOTDISTURB,
    DEVICE_FEATURE_SILENCE,
    DEVICE_FEATURE_SECONDCALLWITHOUTTONE,
    DEVICE_FEATURE_SECONDCALLWAITING,
    DEVICE_FEATURE_NAMEDIALING,
    DEVICE_FEATURE_CAMERA,
    DEVICE_FEATURE_VIDEOCALL,
}
