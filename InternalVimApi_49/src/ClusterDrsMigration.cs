namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class ClusterDrsMigration : DynamicData {
        
        private string keyField;
        
        private System.DateTime timeField;
        
        private ManagedObjectReference vmField;
        
        private int cpuLoadField;
        
        private bool cpuLoadFieldSpecified;
        
        private long memoryLoadField;
        
        private bool memoryLoadFieldSpecified;
        
        private ManagedObjectReference sourceField;
        
        private int sourceCpuLoadField;
        
        private bool sourceCpuLoadFieldSpecified;
        
        private long sourceMemoryLoadField;
        
        private bool sourceMemoryLoadFieldSpecified;
        
        private ManagedObjectReference destinationField;
        
        private int destinationCpuLoadField;
        
        private bool destinationCpuLoadFieldSpecified;
        
        private long destinationMemoryLoadField;
        
        private bool destinationMemoryLoadFieldSpecified;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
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
        public int cpuLoad {
            get {
                return this.cpuLoadField;
            }
            set {
                this.cpuLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cpuLoadSpecified {
            get {
                return this.cpuLoadFieldSpecified;
            }
            set {
                this.cpuLoadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long memoryLoad {
            get {
                return this.memoryLoadField;
            }
            set {
                this.memoryLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memoryLoadSpecified {
            get {
                return this.memoryLoadFieldSpecified;
            }
            set {
                this.memoryLoadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public int sourceCpuLoad {
            get {
                return this.sourceCpuLoadField;
            }
            set {
                this.sourceCpuLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sourceCpuLoadSpecified {
            get {
                return this.sourceCpuLoadFieldSpecified;
            }
            set {
                this.sourceCpuLoadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long sourceMemoryLoad {
            get {
                return this.sourceMemoryLoadField;
            }
            set {
                this.sourceMemoryLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sourceMemoryLoadSpecified {
            get {
                return this.sourceMemoryLoadFieldSpecified;
            }
            set {
                this.sourceMemoryLoadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        public int destinationCpuLoad {
            get {
                return this.destinationCpuLoadField;
            }
            set {
                this.destinationCpuLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool destinationCpuLoadSpecified {
            get {
                return this.destinationCpuLoadFieldSpecified;
            }
            set {
                this.destinationCpuLoadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long destinationMemoryLoad {
            get {
                return this.destinationMemoryLoadField;
            }
            set {
                this.destinationMemoryLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool destinationMemoryLoadSpecified {
            get {
                return this.destinationMemoryLoadFieldSpecified;
            }
            set {
                this.destinationMemoryLoadFieldSpecified = value;
            }
        }
    }
}
