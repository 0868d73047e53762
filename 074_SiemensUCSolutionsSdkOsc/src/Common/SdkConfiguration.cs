using System.Xml.Serialization;
namespace Siemens.UCSolutions.Sdk.Osc.Common
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common", IsNullable=false)]
public class SdkConfiguration
{

    private DelegateTargets[] targetsField;

    private WebServerURL webServerURLField;

    private ClientURL[] clientURLsField;

    private IPC ipcField;

    private ODC odcField;

    [System.Xml.Serialization.XmlArrayItemAttribute("delegateTargets", IsNullable=false)]
    public DelegateTargets[] targets
    {
        get
        {
            return this.targetsField;
        }
        set
        {
            this.targetsField = value;
        }
    }

    public WebServerURL webServerURL
    {
        get
        {
            return this.webServerURLField;
        }
        set
        {
            this.webServerURLField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("clientURL", IsNullable=false)]
    public ClientURL[] clientURLs
    {
        get
        {
            return this.clientURLsField;
        }
        set
        {
            this.clientURLsField = value;
        }
    }

    public IPC ipc
    {
        get
        {
            return this.ipcField;
        }
        set
        {
            this.ipcField = value;
        }
    }

    public ODC odc
    {
        get
        {
            return this.odcField;
        }
        set
        {
            this.odcField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common")]
public class DelegateTargets
{

    private string currentTargetField;

    private string delegateTypeField;

    private DelegateTarget[] delegateTargetField;

    public string currentTarget
    {
        get
        {
            return this.currentTargetField;
        }
        set
        {
            this.currentTargetField = value;
        }
    }

    public string delegateType
    {
        get
        {
            return this.delegateTypeField;
        }
        set
        {
            this.delegateTypeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("delegateTarget")]
    public DelegateTarget[] delegateTarget
    {
        get
        {
            return this.delegateTargetField;
        }
        set
        {
            this.delegateTargetField = value;
        }
    }
}
}
