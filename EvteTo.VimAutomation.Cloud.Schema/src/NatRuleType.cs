namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class NatRuleType : VCloudExtensibleType {
        
        private string descriptionField;
        
        private VCloudExtensibleType itemField;
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OneToOneBasicRule", typeof(NatOneToOneBasicRuleType))]
        [System.Xml.Serialization.XmlElementAttribute("OneToOneVmRule", typeof(NatOneToOneVmRuleType))]
        [System.Xml.Serialization.XmlElementAttribute("PortForwardingRule", typeof(NatPortForwardingRuleType))]
        [System.Xml.Serialization.XmlElementAttribute("VmRule", typeof(NatVmRuleType))]
        public VCloudExtensibleType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
