namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IpsecVpnLocalPeerType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IpsecVpnRemotePeerType))]
    public abstract class IpsecVpnManagedPeerType : IpsecVpnPeerType {
        
        private string idField;
        
        private string nameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
