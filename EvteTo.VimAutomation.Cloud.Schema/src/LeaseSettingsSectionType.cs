namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("LeaseSettingsSection", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LeaseSettingsSectionType : Section_Type {
        
        private LinkType[] linkField;
        
        private int deploymentLeaseInSecondsField;

        private bool deploymentLeaseInSecondsFieldSpecified;

        private int storageLeaseInSecondsField;
        
        private bool storageLeaseInSecondsFieldSpecified;

        private System.DateTime deploymentLeaseExpirationField;

        private bool deploymentLeaseExpirationFieldSpecified;

        private System.DateTime storageLeaseExpirationField;

        private bool storageLeaseExpirationFieldSpecified;

        private System.Xml.XmlElement[] anyField;
        
        private string hrefField;
        
        private string typeField;
        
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
        public int DeploymentLeaseInSeconds {
            get {
                return this.deploymentLeaseInSecondsField;
            }
            set {
                this.deploymentLeaseInSecondsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeploymentLeaseInSecondsSpecified {
            get {
                return this.deploymentLeaseInSecondsFieldSpecified;
            }
            set {
                this.deploymentLeaseInSecondsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int StorageLeaseInSeconds {
            get {
                return this.storageLeaseInSecondsField;
            }
            set {
                this.storageLeaseInSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StorageLeaseInSecondsSpecified {
            get {
                return this.storageLeaseInSecondsFieldSpecified;
            }
            set {
                this.storageLeaseInSecondsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public System.DateTime DeploymentLeaseExpiration {
            get {
                return this.deploymentLeaseExpirationField;
            }
            set {
                this.deploymentLeaseExpirationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeploymentLeaseExpirationSpecified {
            get {
                return this.deploymentLeaseExpirationFieldSpecified;
            }
            set {
                this.deploymentLeaseExpirationFieldSpecified = value;
            }
        }

        /// <remarks/>
        public System.DateTime StorageLeaseExpiration {
            get {
                return this.storageLeaseExpirationField;
            }
            set {
                this.storageLeaseExpirationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StorageLeaseExpirationSpecified {
            get {
                return this.storageLeaseExpirationFieldSpecified;
            }
            set {
                this.storageLeaseExpirationFieldSpecified = value;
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
