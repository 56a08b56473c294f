namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("VELLATRONetworkPool", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class FencePoolType : VELLATRONetworkPoolType {
        
        private int fenceIdCountField;
        
        private int vlanIdField;
        
        private VimObjectRefType vimSwitchRefField;
        
        private int usedNetworksCountField;
        
        private bool usedNetworksCountFieldSpecified;
        
        private bool promiscuousModeField;
        
        private bool promiscuousModeFieldSpecified;
        
        private int mtuField;
        
        private bool mtuFieldSpecified;
        
        public int FenceIdCount {
            get {
                return this.fenceIdCountField;
            }
            set {
                this.fenceIdCountField = value;
            }
        }
        
        public int VlanId {
            get {
                return this.vlanIdField;
            }
            set {
                this.vlanIdField = value;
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
        
        public int Mtu {
            get {
                return this.mtuField;
            }
            set {
                this.mtuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MtuSpecified {
            get {
                return this.mtuFieldSpecified;
            }
            set {
                this.mtuFieldSpecified = value;
            }
        }
    }
}
