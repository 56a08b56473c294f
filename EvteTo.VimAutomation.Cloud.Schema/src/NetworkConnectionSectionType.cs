namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("NetworkConnectionSection", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class NetworkConnectionSectionType : Section_Type {
        
        private int primaryNetworkConnectionIndexField;
        
        private bool primaryNetworkConnectionIndexFieldSpecified;

        private NetworkConnectionType[] networkConnectionField;
        
        private LinkType[] linkField;

        private System.Xml.XmlElement[] anyField;
        
        private string hrefField;
        
        private string typeField;
        
        /// <remarks/>
        public int PrimaryNetworkConnectionIndex {
            get {
                return this.primaryNetworkConnectionIndexField;
            }
            set {
                this.primaryNetworkConnectionIndexField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryNetworkConnectionIndexSpecified {
            get {
                return this.primaryNetworkConnectionIndexFieldSpecified;
            }
            set {
                this.primaryNetworkConnectionIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NetworkConnection")]
        public NetworkConnectionType[] NetworkConnection {
            get {
                return this.networkConnectionField;
            }
            set {
                this.networkConnectionField = value;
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
