namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class StorageDrsPodSelectionSpec : VirtualMachineRelocateSpec {
        
        private VmPodConfigForPlacement[] initialVmConfigField;
        
        private ManagedObjectReference storagePodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("initialVmConfig")]
        public VmPodConfigForPlacement[] initialVmConfig {
            get {
                return this.initialVmConfigField;
            }
            set {
                this.initialVmConfigField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference storagePod {
            get {
                return this.storagePodField;
            }
            set {
                this.storagePodField = value;
            }
        }
    }
}
