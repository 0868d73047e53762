using System;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace olkContactCardLibrary {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/contactList.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/contactList.xsd", IsNullable=false)]
    public class ContactCardList {
        
        private ContactCardType[] contactField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        public ContactCardType[] Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/contactList.xsd")]
    public class ContactCardType {
        
        private string nameField;
        
        private string userIDField;
        
        private string uRIField;
        
        private string primaryemailField;
        
        private string presencestatusField;
        
        private string presencecustomlocationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string primaryemail {
            get {
                return this.primaryemailField;
            }
            set {
                this.primaryemailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string presencestatus {
            get {
                return this.presencestatusField;
            }
            set {
                this.presencestatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string presencecustomlocation {
            get {
                return this.presencecustomlocationField;
            }
            set {
                this.presencecustomlocationField = value;
            }
        }
    }

}
