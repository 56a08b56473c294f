namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class VAppChildrenType : VCloudExtensibleType {
        
        private VAppType[] vAppField;
        
        private VmType[] vmField;
        
        [System.Xml.Serialization.XmlElementAttribute("VApp")]
        public VAppType[] VApp {
            get {
                return this.vAppField;
            }
            set {
                this.vAppField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Vm")]
        public VmType[] Vm {
            get {
                return this.vmField;
            }
            set {
                this.vmField = value;
            }
        }
    }
}
