namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class NatOneToOneVmRuleType : VCloudExtensibleType {
        
        private string mappingModeField;
        
        private string externalIpAddressField;
        
        private string vAppScopedVmIdField;
        
        private int vmNicIdField;
        
        public string MappingMode {
            get {
                return this.mappingModeField;
            }
            set {
                this.mappingModeField = value;
            }
        }
        
        public string ExternalIpAddress {
            get {
                return this.externalIpAddressField;
            }
            set {
                this.externalIpAddressField = value;
            }
        }
        
        public string VAppScopedVmId {
            get {
                return this.vAppScopedVmIdField;
            }
            set {
                this.vAppScopedVmIdField = value;
            }
        }
        
        public int VmNicId {
            get {
                return this.vmNicIdField;
            }
            set {
                this.vmNicIdField = value;
            }
        }
    }
}
