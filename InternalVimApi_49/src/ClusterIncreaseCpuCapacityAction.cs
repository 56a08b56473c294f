namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class ClusterIncreaseCpuCapacityAction : ClusterAction {
        
        private int deltaField;
        
        private bool deltaFieldSpecified;
        
        private int numCpusField;
        
        private bool numCpusFieldSpecified;
        
        /// <remarks/>
        public int delta {
            get {
                return this.deltaField;
            }
            set {
                this.deltaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deltaSpecified {
            get {
                return this.deltaFieldSpecified;
            }
            set {
                this.deltaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int numCpus {
            get {
                return this.numCpusField;
            }
            set {
                this.numCpusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numCpusSpecified {
            get {
                return this.numCpusFieldSpecified;
            }
            set {
                this.numCpusFieldSpecified = value;
            }
        }
    }
}
