namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class StorageDrsVmConfigInfo : DynamicData {
        
        private ManagedObjectReference vmField;
        
        private bool enabledField;
        
        private bool enabledFieldSpecified;
        
        private string behaviorField;
        
        private bool intraVmAffinityField;
        
        private bool intraVmAffinityFieldSpecified;
        
        private VirtualDiskAntiAffinityRuleSpec intraVmAntiAffinityField;
        
        /// <remarks/>
        public ManagedObjectReference vm {
            get {
                return this.vmField;
            }
            set {
                this.vmField = value;
            }
        }
        
        /// <remarks/>
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string behavior {
            get {
                return this.behaviorField;
            }
            set {
                this.behaviorField = value;
            }
        }
        
        /// <remarks/>
        public bool intraVmAffinity {
            get {
                return this.intraVmAffinityField;
            }
            set {
                this.intraVmAffinityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool intraVmAffinitySpecified {
            get {
                return this.intraVmAffinityFieldSpecified;
            }
            set {
                this.intraVmAffinityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualDiskAntiAffinityRuleSpec intraVmAntiAffinity {
            get {
                return this.intraVmAntiAffinityField;
            }
            set {
                this.intraVmAntiAffinityField = value;
            }
        }
    }
}
