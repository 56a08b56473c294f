namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class EvteToDVSConfigInfo : DVSConfigInfo {
        
        private EvteToVspanSession[] vspanSessionField;
        
        private EvteToDVSPvlanMapEntry[] pvlanConfigField;
        
        private int maxMtuField;
        
        private LinkDiscoveryProtocolConfig linkDiscoveryProtocolConfigField;
        
        private EvteToIpfixConfig ipfixConfigField;
        
        private string promiscuousModeVspanSessionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vspanSession")]
        public EvteToVspanSession[] vspanSession {
            get {
                return this.vspanSessionField;
            }
            set {
                this.vspanSessionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pvlanConfig")]
        public EvteToDVSPvlanMapEntry[] pvlanConfig {
            get {
                return this.pvlanConfigField;
            }
            set {
                this.pvlanConfigField = value;
            }
        }
        
        /// <remarks/>
        public int maxMtu {
            get {
                return this.maxMtuField;
            }
            set {
                this.maxMtuField = value;
            }
        }
        
        /// <remarks/>
        public LinkDiscoveryProtocolConfig linkDiscoveryProtocolConfig {
            get {
                return this.linkDiscoveryProtocolConfigField;
            }
            set {
                this.linkDiscoveryProtocolConfigField = value;
            }
        }
        
        /// <remarks/>
        public EvteToIpfixConfig ipfixConfig {
            get {
                return this.ipfixConfigField;
            }
            set {
                this.ipfixConfigField = value;
            }
        }
        
        /// <remarks/>
        public string promiscuousModeVspanSession {
            get {
                return this.promiscuousModeVspanSessionField;
            }
            set {
                this.promiscuousModeVspanSessionField = value;
            }
        }
    }
}
