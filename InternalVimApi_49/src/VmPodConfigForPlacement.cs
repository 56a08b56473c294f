namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class VmPodConfigForPlacement : DynamicData {
        
        private ManagedObjectReference storagePodField;
        
        private int[] diskIdField;
        
        private StorageDrsVmConfigInfo vmConfigField;
        
        private ClusterRuleInfo[] interVmRuleField;
        
        /// <remarks/>
        public ManagedObjectReference storagePod {
            get {
                return this.storagePodField;
            }
            set {
                this.storagePodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("diskId")]
        public int[] diskId {
            get {
                return this.diskIdField;
            }
            set {
                this.diskIdField = value;
            }
        }
        
        /// <remarks/>
        public StorageDrsVmConfigInfo vmConfig {
            get {
                return this.vmConfigField;
            }
            set {
                this.vmConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interVmRule")]
        public ClusterRuleInfo[] interVmRule {
            get {
                return this.interVmRuleField;
            }
            set {
                this.interVmRuleField = value;
            }
        }
    }
}
