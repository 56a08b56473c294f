namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("License", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class LicenseType : ResourceType {
        
        private string serialNumberField;
        private int licensedVMCountField;
        private bool licensedVMCountFieldSpecified;
        private System.DateTime expirationDateField;
        private bool expirationDateFieldSpecified;
        private bool validSerialField;
        private bool validSerialFieldSpecified;
        private bool expiredField;
        private bool expiredFieldSpecified;
        private LicenseMetricsInfoType licenseMetricsInfoField;
        
        /// <remarks/>
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        public int LicensedVMCount {
            get {
                return this.licensedVMCountField;
            }
            set {
                this.licensedVMCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LicensedVMCountSpecified {
            get {
                return this.licensedVMCountFieldSpecified;
            }
            set {
                this.licensedVMCountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified {
            get {
                return this.expirationDateFieldSpecified;
            }
            set {
                this.expirationDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ValidSerial {
            get {
                return this.validSerialField;
            }
            set {
                this.validSerialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidSerialSpecified {
            get {
                return this.validSerialFieldSpecified;
            }
            set {
                this.validSerialFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Expired {
            get {
                return this.expiredField;
            }
            set {
                this.expiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiredSpecified {
            get {
                return this.expiredFieldSpecified;
            }
            set {
                this.expiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public LicenseMetricsInfoType LicenseMetricsInfo {
            get {
                return this.licenseMetricsInfoField;
            }
            set {
                this.licenseMetricsInfoField = value;
            }
        }
    }
}
