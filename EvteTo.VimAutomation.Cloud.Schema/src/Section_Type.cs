namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GuestCustomizationSectionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VirtualHardwareSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EulaSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperatingSystemSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DiskSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NetworkSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnnotationSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartupSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstallSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSectionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeploymentOptionSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RuntimeInfoSectionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NetworkConnectionSectionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeaseSettingsSectionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceAllocationSection_Type))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NetworkConfigSectionType))]
    [System.Xml.Serialization.XmlRootAttribute("Section", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
    public abstract class Section_Type {
        
        private Msg_Type infoField;
        
        private bool requiredField;
        
        private bool requiredFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public Section_Type() {
            this.requiredField = true;
        }
        
        /// <remarks/>
        public Msg_Type Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiredSpecified {
            get {
                return this.requiredFieldSpecified;
            }
            set {
                this.requiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
