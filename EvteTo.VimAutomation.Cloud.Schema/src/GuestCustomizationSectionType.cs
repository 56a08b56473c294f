namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("GuestCustomizationSection", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class GuestCustomizationSectionType : Section_Type {
        
        private bool enabledField;
        
        private bool enabledFieldSpecified;

        private bool changeSidField;
        
        private bool changeSidFieldSpecified;

        private string virtualMachineIdField;

        private bool joinDomainEnabledField;
        
        private bool joinDomainEnabledFieldSpecified;

        private bool useOrgSettingsField;
        
        private bool useOrgSettingsFieldSpecified;

        private string domainNameField;
        
        private string domainUserNameField;
        
        private string domainUserPasswordField;
        
        private bool adminPasswordEnabledField;
        
        private bool adminPasswordEnabledFieldSpecified;
        
        private bool adminPasswordAutoField;
        
        private bool adminPasswordAutoFieldSpecified;
        
        private string adminPasswordField;
        
        private bool resetPasswordRequiredField;
        
        private bool resetPasswordRequiredFieldSpecified;
        
        private string customizationScriptField;
        
        private string computerNameField;
        
        private LinkType[] linkField;

        private System.Xml.XmlElement[] anyField;
        
        private string hrefField;
        
        private string typeField;
        
        /// <remarks/>
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool ChangeSid {
            get {
                return this.changeSidField;
            }
            set {
                this.changeSidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChangeSidSpecified {
            get {
                return this.changeSidFieldSpecified;
            }
            set {
                this.changeSidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string VirtualMachineId {
            get {
                return this.virtualMachineIdField;
            }
            set {
                this.virtualMachineIdField = value;
            }
        }

        /// <remarks/>
        public bool JoinDomainEnabled {
            get {
                return this.joinDomainEnabledField;
            }
            set {
                this.joinDomainEnabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JoinDomainEnabledSpecified {
            get {
                return this.joinDomainEnabledFieldSpecified;
            }
            set {
                this.joinDomainEnabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool UseOrgSettings {
            get {
                return this.useOrgSettingsField;
            }
            set {
                this.useOrgSettingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseOrgSettingsSpecified {
            get {
                return this.useOrgSettingsFieldSpecified;
            }
            set {
                this.useOrgSettingsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string DomainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        /// <remarks/>
        public string DomainUserName {
            get {
                return this.domainUserNameField;
            }
            set {
                this.domainUserNameField = value;
            }
        }
        
        /// <remarks/>
        public string DomainUserPassword {
            get {
                return this.domainUserPasswordField;
            }
            set {
                this.domainUserPasswordField = value;
            }
        }
        
        /// <remarks/>
        public bool AdminPasswordEnabled {
            get {
                return this.adminPasswordEnabledField;
            }
            set {
                this.adminPasswordEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdminPasswordEnabledSpecified {
            get {
                return this.adminPasswordEnabledFieldSpecified;
            }
            set {
                this.adminPasswordEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool AdminPasswordAuto {
            get {
                return this.adminPasswordAutoField;
            }
            set {
                this.adminPasswordAutoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdminPasswordAutoSpecified {
            get {
                return this.adminPasswordAutoFieldSpecified;
            }
            set {
                this.adminPasswordAutoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string AdminPassword {
            get {
                return this.adminPasswordField;
            }
            set {
                this.adminPasswordField = value;
            }
        }
        
        /// <remarks/>
        public bool ResetPasswordRequired {
            get {
                return this.resetPasswordRequiredField;
            }
            set {
                this.resetPasswordRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResetPasswordRequiredSpecified {
            get {
                return this.resetPasswordRequiredFieldSpecified;
            }
            set {
                this.resetPasswordRequiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string CustomizationScript {
            get {
                return this.customizationScriptField;
            }
            set {
                this.customizationScriptField = value;
            }
        }
        
        /// <remarks/>
        public string ComputerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Link")]
        public LinkType[] Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
