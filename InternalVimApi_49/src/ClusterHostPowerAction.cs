namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class ClusterHostPowerAction : ClusterAction {
        
        private HostPowerOperationType operationTypeField;
        
        private int powerConsumptionWattField;
        
        private bool powerConsumptionWattFieldSpecified;
        
        private int cpuCapacityMHzField;
        
        private bool cpuCapacityMHzFieldSpecified;
        
        private int memCapacityMBField;
        
        private bool memCapacityMBFieldSpecified;
        
        /// <remarks/>
        public HostPowerOperationType operationType {
            get {
                return this.operationTypeField;
            }
            set {
                this.operationTypeField = value;
            }
        }
        
        /// <remarks/>
        public int powerConsumptionWatt {
            get {
                return this.powerConsumptionWattField;
            }
            set {
                this.powerConsumptionWattField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool powerConsumptionWattSpecified {
            get {
                return this.powerConsumptionWattFieldSpecified;
            }
            set {
                this.powerConsumptionWattFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int cpuCapacityMHz {
            get {
                return this.cpuCapacityMHzField;
            }
            set {
                this.cpuCapacityMHzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cpuCapacityMHzSpecified {
            get {
                return this.cpuCapacityMHzFieldSpecified;
            }
            set {
                this.cpuCapacityMHzFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int memCapacityMB {
            get {
                return this.memCapacityMBField;
            }
            set {
                this.memCapacityMBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memCapacityMBSpecified {
            get {
                return this.memCapacityMBFieldSpecified;
            }
            set {
                this.memCapacityMBFieldSpecified = value;
            }
        }
    }
}
