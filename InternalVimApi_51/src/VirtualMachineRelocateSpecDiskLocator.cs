namespace InternalVimApi_51 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public class VirtualMachineRelocateSpecDiskLocator : DynamicData {
        
        private int diskIdField;
        private ManagedObjectReference datastoreField;
        private string diskMoveTypeField;
        private VirtualDeviceBackingInfo diskBackingInfoField;
        
        public int diskId {
            get {
                return this.diskIdField;
            }
            set {
                this.diskIdField = value;
            }
        }
        
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        public string diskMoveType {
            get {
                return this.diskMoveTypeField;
            }
            set {
                this.diskMoveTypeField = value;
            }
        }
        
        public VirtualDeviceBackingInfo diskBackingInfo {
            get {
                return this.diskBackingInfoField;
            }
            set {
                this.diskBackingInfoField = value;
            }
        }
    }
}
