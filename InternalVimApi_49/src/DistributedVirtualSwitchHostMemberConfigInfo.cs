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
    public partial class DistributedVirtualSwitchHostMemberConfigInfo : DynamicData {
        
        private ManagedObjectReference hostField;
        
        private int maxProxySwitchPortsField;
        
        private DistributedVirtualSwitchKeyedOpaqueBlob[] vendorSpecificConfigField;
        
        private DistributedVirtualSwitchHostMemberBacking backingField;
        
        /// <remarks/>
        public ManagedObjectReference host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        public int maxProxySwitchPorts {
            get {
                return this.maxProxySwitchPortsField;
            }
            set {
                this.maxProxySwitchPortsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vendorSpecificConfig")]
        public DistributedVirtualSwitchKeyedOpaqueBlob[] vendorSpecificConfig {
            get {
                return this.vendorSpecificConfigField;
            }
            set {
                this.vendorSpecificConfigField = value;
            }
        }
        
        /// <remarks/>
        public DistributedVirtualSwitchHostMemberBacking backing {
            get {
                return this.backingField;
            }
            set {
                this.backingField = value;
            }
        }
    }
}
