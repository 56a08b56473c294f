namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("VELLATRONetworkPool", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class PortGroupPoolType : VELLATRONetworkPoolType {
        
        private VimObjectRefType[] portGroupRefsField;
        
        private ReferenceType vimServerField;
        
        private int usedNetworksCountField;
        
        private bool usedNetworksCountFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("VimObjectRef", IsNullable=false)]
        public VimObjectRefType[] PortGroupRefs {
            get {
                return this.portGroupRefsField;
            }
            set {
                this.portGroupRefsField = value;
            }
        }
        
        public ReferenceType VimServer {
            get {
                return this.vimServerField;
            }
            set {
                this.vimServerField = value;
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
    }
}
