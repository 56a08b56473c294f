namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterHostPowerAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterIncreaseAllocationAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterIncreaseCpuCapacityAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterInitialPlacementAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterMigrationAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageMigrationAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StoragePlacementAction))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class ClusterAction : DynamicData {
        
        private string typeField;
        
        private ManagedObjectReference targetField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
    }
}
