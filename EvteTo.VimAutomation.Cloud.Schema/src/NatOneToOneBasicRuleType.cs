namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class NatOneToOneBasicRuleType : VCloudExtensibleType {
        
        private string mappingModeField;
        
        private string externalIpAddressField;
        
        private string internalIpAddressField;
        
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
        
        public string InternalIpAddress {
            get {
                return this.internalIpAddressField;
            }
            set {
                this.internalIpAddressField = value;
            }
        }
    }
}
