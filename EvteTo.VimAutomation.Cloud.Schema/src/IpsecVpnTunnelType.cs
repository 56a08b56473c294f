namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class IpsecVpnTunnelType : VCloudExtensibleType {
        
        private string nameField;
        
        private string descriptionField;
        
        private IpsecVpnPeerType ipsecVpnPeerField;
        
        private string peerIpAddressField;
        
        private string peerNetworkAddressField;
        
        private string peerNetworkMaskField;
        
        private string sharedSecretField;
        
        private string encryptionProtocolField;
        
        private int mtuField;
        
        private bool isEnabledField;
        
        private bool isOperationalField;
        
        private bool isOperationalFieldSpecified;
        
        private string errorDetailsField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public IpsecVpnPeerType IpsecVpnPeer {
            get {
                return this.ipsecVpnPeerField;
            }
            set {
                this.ipsecVpnPeerField = value;
            }
        }
        
        public string PeerIpAddress {
            get {
                return this.peerIpAddressField;
            }
            set {
                this.peerIpAddressField = value;
            }
        }
        
        public string PeerNetworkAddress {
            get {
                return this.peerNetworkAddressField;
            }
            set {
                this.peerNetworkAddressField = value;
            }
        }
        
        public string PeerNetworkMask {
            get {
                return this.peerNetworkMaskField;
            }
            set {
                this.peerNetworkMaskField = value;
            }
        }
        
        public string SharedSecret {
            get {
                return this.sharedSecretField;
            }
            set {
                this.sharedSecretField = value;
            }
        }
        
        public string EncryptionProtocol {
            get {
                return this.encryptionProtocolField;
            }
            set {
                this.encryptionProtocolField = value;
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
        
        public bool IsEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        public bool IsOperational {
            get {
                return this.isOperationalField;
            }
            set {
                this.isOperationalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsOperationalSpecified {
            get {
                return this.isOperationalFieldSpecified;
            }
            set {
                this.isOperationalFieldSpecified = value;
            }
        }
        
        public string ErrorDetails {
            get {
                return this.errorDetailsField;
            }
            set {
                this.errorDetailsField = value;
            }
        }
    }
}
