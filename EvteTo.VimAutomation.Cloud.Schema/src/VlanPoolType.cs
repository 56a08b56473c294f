namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("VELLATRONetworkPool", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class VlanPoolType : VELLATRONetworkPoolType {
        
        private NumericRangeType[] vlanRangeField;
        
        private VimObjectRefType vimSwitchRefField;
        
        private int usedNetworksCountField;
        
        private bool usedNetworksCountFieldSpecified;
        
        private bool promiscuousModeField;
        
        private bool promiscuousModeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("VlanRange")]
        public NumericRangeType[] VlanRange {
            get {
                return this.vlanRangeField;
            }
            set {
                this.vlanRangeField = value;
            }
        }
        
        public VimObjectRefType VimSwitchRef {
            get {
                return this.vimSwitchRefField;
            }
            set {
                this.vimSwitchRefField = value;
            }
        }
        
        public int UsedNetworksCount {
            get {
                return this.usedNetworksCountField;
            }
            set {
                this.usedNetworksCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsedNetworksCountSpecified {
            get {
                return this.usedNetworksCountFieldSpecified;
            }
            set {
                this.usedNetworksCountFieldSpecified = value;
            }
        }
        
        public bool PromiscuousMode {
            get {
                return this.promiscuousModeField;
            }
            set {
                this.promiscuousModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PromiscuousModeSpecified {
            get {
                return this.promiscuousModeFieldSpecified;
            }
            set {
                this.promiscuousModeFieldSpecified = value;
            }
        }
    }
}
