namespace Siemens.OptiClient.RemoteControlAdapter {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlAdapter")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlAdapter", IsNullable=false)]
    public partial class AdapterConfiguration {
        
        private string descriptionField;
        
        private ProcessorGroup[] requestProcessorGroupsField;
        
        private ProcessorGroup[] eventBridgeGroupsField;
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("requestProcessorGroup", IsNullable=false)]
        public ProcessorGroup[] requestProcessorGroups {
            get {
                return this.requestProcessorGroupsField;
            }
            set {
                this.requestProcessorGroupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("eventBridgeGroup", IsNullable=false)]
        public ProcessorGroup[] eventBridgeGroups {
            get {
                return this.eventBridgeGroupsField;
            }
            set {
                this.eventBridgeGroupsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlAdapter")]
    public partial class ProcessorGroup {
        
        private string descriptionField;
        
        private string assemblyField;
        
        private string[] processorField;
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string assembly {
            get {
                return this.assemblyField;
            }
            set {
                this.assemblyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("processor")]
        public string[] processor {
            get {
                return this.processorField;
            }
            set {
                this.processorField = value;
            }
        }
    }
}
