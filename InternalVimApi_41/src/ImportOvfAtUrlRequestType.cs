namespace InternalVimApi_41 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ImportOvfAtUrlRequestType {
        
        private ManagedObjectReference _thisField;
        
        private string ovfDescriptorUrlField;
        
        private OvfCreateImportSpecParams importSpecParamsField;
        
        private ManagedObjectReference fldrField;
        
        private ManagedObjectReference poolField;
        
        private ManagedObjectReference datastoreField;
        
        private KeyValue[] httpHeadersField;
        
        private string sslThumbprintField;
        
        /// <remarks/>
        public ManagedObjectReference _this {
            get {
                return this._thisField;
            }
            set {
                this._thisField = value;
            }
        }
        
        /// <remarks/>
        public string ovfDescriptorUrl {
            get {
                return this.ovfDescriptorUrlField;
            }
            set {
                this.ovfDescriptorUrlField = value;
            }
        }
        
        /// <remarks/>
        public OvfCreateImportSpecParams importSpecParams {
            get {
                return this.importSpecParamsField;
            }
            set {
                this.importSpecParamsField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference fldr {
            get {
                return this.fldrField;
            }
            set {
                this.fldrField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference pool {
            get {
                return this.poolField;
            }
            set {
                this.poolField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("httpHeaders")]
        public KeyValue[] httpHeaders {
            get {
                return this.httpHeadersField;
            }
            set {
                this.httpHeadersField = value;
            }
        }
        
        /// <remarks/>
        public string sslThumbprint {
            get {
                return this.sslThumbprintField;
            }
            set {
                this.sslThumbprintField = value;
            }
        }
    }
}
