namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostDhcpServiceSpec : DynamicData {
        
        private string virtualSwitchField;
        
        private int defaultLeaseDurationField;
        
        private string leaseBeginIpField;
        
        private string leaseEndIpField;
        
        private int maxLeaseDurationField;
        
        private bool unlimitedLeaseField;
        
        private string ipSubnetAddrField;
        
        private string ipSubnetMaskField;
        
        /// <remarks/>
        public string virtualSwitch {
            get {
                return this.virtualSwitchField;
            }
            set {
                this.virtualSwitchField = value;
            }
        }
        
        /// <remarks/>
        public int defaultLeaseDuration {
            get {
                return this.defaultLeaseDurationField;
            }
            set {
                this.defaultLeaseDurationField = value;
            }
        }
        
        /// <remarks/>
        public string leaseBeginIp {
            get {
                return this.leaseBeginIpField;
            }
            set {
                this.leaseBeginIpField = value;
            }
        }
        
        /// <remarks/>
        public string leaseEndIp {
            get {
                return this.leaseEndIpField;
            }
            set {
                this.leaseEndIpField = value;
            }
        }
        
        /// <remarks/>
        public int maxLeaseDuration {
            get {
                return this.maxLeaseDurationField;
            }
            set {
                this.maxLeaseDurationField = value;
            }
        }
        
        /// <remarks/>
        public bool unlimitedLease {
            get {
                return this.unlimitedLeaseField;
            }
            set {
                this.unlimitedLeaseField = value;
            }
        }
        
        /// <remarks/>
        public string ipSubnetAddr {
            get {
                return this.ipSubnetAddrField;
            }
            set {
                this.ipSubnetAddrField = value;
            }
        }
        
        /// <remarks/>
        public string ipSubnetMask {
            get {
                return this.ipSubnetMaskField;
            }
            set {
                this.ipSubnetMaskField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostNatServiceConfig : DynamicData {
        
        private string changeOperationField;
        
        private string keyField;
        
        private HostNatServiceSpec specField;
        
        /// <remarks/>
        public string changeOperation {
            get {
                return this.changeOperationField;
            }
            set {
                this.changeOperationField = value;
            }
        }
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public HostNatServiceSpec spec {
            get {
                return this.specField;
            }
            set {
                this.specField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostNatServiceSpec : DynamicData {
        
        private string virtualSwitchField;
        
        private bool activeFtpField;
        
        private bool allowAnyOuiField;
        
        private bool configPortField;
        
        private string ipGatewayAddressField;
        
        private int udpTimeoutField;
        
        private HostNatServicePortForwardSpec[] portForwardField;
        
        private HostNatServiceNameServiceSpec nameServiceField;
        
        /// <remarks/>
        public string virtualSwitch {
            get {
                return this.virtualSwitchField;
            }
            set {
                this.virtualSwitchField = value;
            }
        }
        
        /// <remarks/>
        public bool activeFtp {
            get {
                return this.activeFtpField;
            }
            set {
                this.activeFtpField = value;
            }
        }
        
        /// <remarks/>
        public bool allowAnyOui {
            get {
                return this.allowAnyOuiField;
            }
            set {
                this.allowAnyOuiField = value;
            }
        }
        
        /// <remarks/>
        public bool configPort {
            get {
                return this.configPortField;
            }
            set {
                this.configPortField = value;
            }
        }
        
        /// <remarks/>
        public string ipGatewayAddress {
            get {
                return this.ipGatewayAddressField;
            }
            set {
                this.ipGatewayAddressField = value;
            }
        }
        
        /// <remarks/>
        public int udpTimeout {
            get {
                return this.udpTimeoutField;
            }
            set {
                this.udpTimeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("portForward")]
        public HostNatServicePortForwardSpec[] portForward {
            get {
                return this.portForwardField;
            }
            set {
                this.portForwardField = value;
            }
        }
        
        /// <remarks/>
        public HostNatServiceNameServiceSpec nameService {
            get {
                return this.nameServiceField;
            }
            set {
                this.nameServiceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostNatServicePortForwardSpec : DynamicData {
        
        private string typeField;
        
        private string nameField;
        
        private int hostPortField;
        
        private int guestPortField;
        
        private string guestIpAddressField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int hostPort {
            get {
                return this.hostPortField;
            }
            set {
                this.hostPortField = value;
            }
        }
        
        /// <remarks/>
        public int guestPort {
            get {
                return this.guestPortField;
            }
            set {
                this.guestPortField = value;
            }
        }
        
        /// <remarks/>
        public string guestIpAddress {
            get {
                return this.guestIpAddressField;
            }
            set {
                this.guestIpAddressField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostNatServiceNameServiceSpec : DynamicData {
        
        private bool dnsAutoDetectField;
        
        private string dnsPolicyField;
        
        private int dnsRetriesField;
        
        private int dnsTimeoutField;
        
        private string[] dnsNameServerField;
        
        private int nbdsTimeoutField;
        
        private int nbnsRetriesField;
        
        private int nbnsTimeoutField;
        
        /// <remarks/>
        public bool dnsAutoDetect {
            get {
                return this.dnsAutoDetectField;
            }
            set {
                this.dnsAutoDetectField = value;
            }
        }
        
        /// <remarks/>
        public string dnsPolicy {
            get {
                return this.dnsPolicyField;
            }
            set {
                this.dnsPolicyField = value;
            }
        }
        
        /// <remarks/>
        public int dnsRetries {
            get {
                return this.dnsRetriesField;
            }
            set {
                this.dnsRetriesField = value;
            }
        }
        
        /// <remarks/>
        public int dnsTimeout {
            get {
                return this.dnsTimeoutField;
            }
            set {
                this.dnsTimeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dnsNameServer")]
        public string[] dnsNameServer {
            get {
                return this.dnsNameServerField;
            }
            set {
                this.dnsNameServerField = value;
            }
        }
        
        /// <remarks/>
        public int nbdsTimeout {
            get {
                return this.nbdsTimeoutField;
            }
            set {
                this.nbdsTimeoutField = value;
            }
        }
        
        /// <remarks/>
        public int nbnsRetries {
            get {
                return this.nbnsRetriesField;
            }
            set {
                this.nbnsRetriesField = value;
            }
        }
        
        /// <remarks/>
        public int nbnsTimeout {
            get {
                return this.nbnsTimeoutField;
            }
            set {
                this.nbnsTimeoutField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfig : DynamicData {
        
        private HostIpSecConfigIpSecPolicy[] ipSecPolicyField;
        
        private HostIpSecConfigSecurityAssociationConfig[] securityAssociationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ipSecPolicy")]
        public HostIpSecConfigIpSecPolicy[] ipSecPolicy {
            get {
                return this.ipSecPolicyField;
            }
            set {
                this.ipSecPolicyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("securityAssociation")]
        public HostIpSecConfigSecurityAssociationConfig[] securityAssociation {
            get {
                return this.securityAssociationField;
            }
            set {
                this.securityAssociationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigIpSecPolicy : DynamicData {
        
        private int priorityField;
        
        private string securityAssociationNameField;
        
        private HostIpSecConfigEndPoint sourceEndPointField;
        
        private HostIpSecConfigEndPoint destinationEndPointField;
        
        private string[] upperLayerProtocolField;
        
        /// <remarks/>
        public int priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        /// <remarks/>
        public string securityAssociationName {
            get {
                return this.securityAssociationNameField;
            }
            set {
                this.securityAssociationNameField = value;
            }
        }
        
        /// <remarks/>
        public HostIpSecConfigEndPoint sourceEndPoint {
            get {
                return this.sourceEndPointField;
            }
            set {
                this.sourceEndPointField = value;
            }
        }
        
        /// <remarks/>
        public HostIpSecConfigEndPoint destinationEndPoint {
            get {
                return this.destinationEndPointField;
            }
            set {
                this.destinationEndPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("upperLayerProtocol")]
        public string[] upperLayerProtocol {
            get {
                return this.upperLayerProtocolField;
            }
            set {
                this.upperLayerProtocolField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigEndPoint : DynamicData {
        
        private string ipAddressField;
        
        private int subnetMaskField;
        
        private bool subnetMaskFieldSpecified;
        
        private HostIpSecConfigPortRange portRangeField;
        
        /// <remarks/>
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        /// <remarks/>
        public int subnetMask {
            get {
                return this.subnetMaskField;
            }
            set {
                this.subnetMaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool subnetMaskSpecified {
            get {
                return this.subnetMaskFieldSpecified;
            }
            set {
                this.subnetMaskFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public HostIpSecConfigPortRange portRange {
            get {
                return this.portRangeField;
            }
            set {
                this.portRangeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigPortRange : DynamicData {
        
        private int startField;
        
        private int endField;
        
        private bool endFieldSpecified;
        
        /// <remarks/>
        public int start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        /// <remarks/>
        public int end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endSpecified {
            get {
                return this.endFieldSpecified;
            }
            set {
                this.endFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigSecurityAssociationConfig : DynamicData {
        
        private int spiField;
        
        private string nameField;
        
        private string modeField;
        
        private HostIpSecConfigEncryptionMethod encryptionSettingField;
        
        private HostIpSecConfigIntegrityMethod integritySettingField;
        
        private string tunnelSourceAddressField;
        
        private string tunnelDestinationAddressField;
        
        private int saLifeTimeDataField;
        
        private bool saLifeTimeDataFieldSpecified;
        
        private int saLifeTimeMinsField;
        
        private bool saLifeTimeMinsFieldSpecified;
        
        private string keyingTypeField;
        
        private string preSharedKeyField;
        
        /// <remarks/>
        public int spi {
            get {
                return this.spiField;
            }
            set {
                this.spiField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        public HostIpSecConfigEncryptionMethod encryptionSetting {
            get {
                return this.encryptionSettingField;
            }
            set {
                this.encryptionSettingField = value;
            }
        }
        
        /// <remarks/>
        public HostIpSecConfigIntegrityMethod integritySetting {
            get {
                return this.integritySettingField;
            }
            set {
                this.integritySettingField = value;
            }
        }
        
        /// <remarks/>
        public string tunnelSourceAddress {
            get {
                return this.tunnelSourceAddressField;
            }
            set {
                this.tunnelSourceAddressField = value;
            }
        }
        
        /// <remarks/>
        public string tunnelDestinationAddress {
            get {
                return this.tunnelDestinationAddressField;
            }
            set {
                this.tunnelDestinationAddressField = value;
            }
        }
        
        /// <remarks/>
        public int saLifeTimeData {
            get {
                return this.saLifeTimeDataField;
            }
            set {
                this.saLifeTimeDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saLifeTimeDataSpecified {
            get {
                return this.saLifeTimeDataFieldSpecified;
            }
            set {
                this.saLifeTimeDataFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int saLifeTimeMins {
            get {
                return this.saLifeTimeMinsField;
            }
            set {
                this.saLifeTimeMinsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saLifeTimeMinsSpecified {
            get {
                return this.saLifeTimeMinsFieldSpecified;
            }
            set {
                this.saLifeTimeMinsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string keyingType {
            get {
                return this.keyingTypeField;
            }
            set {
                this.keyingTypeField = value;
            }
        }
        
        /// <remarks/>
        public string preSharedKey {
            get {
                return this.preSharedKeyField;
            }
            set {
                this.preSharedKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigEncryptionMethod : DynamicData {
        
        private string algorithmField;
        
        private string keyingMaterialField;
        
        private string initialVectorField;
        
        /// <remarks/>
        public string algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }
        
        /// <remarks/>
        public string keyingMaterial {
            get {
                return this.keyingMaterialField;
            }
            set {
                this.keyingMaterialField = value;
            }
        }
        
        /// <remarks/>
        public string initialVector {
            get {
                return this.initialVectorField;
            }
            set {
                this.initialVectorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostIpSecConfigIntegrityMethod : DynamicData {
        
        private string algorithmField;
        
        private string keyBlobField;
        
        /// <remarks/>
        public string algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }
        
        /// <remarks/>
        public string keyBlob {
            get {
                return this.keyBlobField;
            }
            set {
                this.keyBlobField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostVirtualNicManagerNicTypeSelection : DynamicData {
        
        private HostVirtualNicConnection vnicField;
        
        private string[] nicTypeField;
        
        /// <remarks/>
        public HostVirtualNicConnection vnic {
            get {
                return this.vnicField;
            }
            set {
                this.vnicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("nicType")]
        public string[] nicType {
            get {
                return this.nicTypeField;
            }
            set {
                this.nicTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostServiceConfig : DynamicData {
        
        private string serviceIdField;
        
        private string startupPolicyField;
        
        /// <remarks/>
        public string serviceId {
            get {
                return this.serviceIdField;
            }
            set {
                this.serviceIdField = value;
            }
        }
        
        /// <remarks/>
        public string startupPolicy {
            get {
                return this.startupPolicyField;
            }
            set {
                this.startupPolicyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostFirewallConfig : DynamicData {
        
        private HostFirewallConfigRuleSetConfig[] ruleField;
        
        private HostFirewallDefaultPolicy defaultBlockingPolicyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rule")]
        public HostFirewallConfigRuleSetConfig[] rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
            }
        }
        
        /// <remarks/>
        public HostFirewallDefaultPolicy defaultBlockingPolicy {
            get {
                return this.defaultBlockingPolicyField;
            }
            set {
                this.defaultBlockingPolicyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostFirewallConfigRuleSetConfig : DynamicData {
        
        private string rulesetIdField;
        
        private bool enabledField;
        
        /// <remarks/>
        public string rulesetId {
            get {
                return this.rulesetIdField;
            }
            set {
                this.rulesetIdField = value;
            }
        }
        
        /// <remarks/>
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostFirewallDefaultPolicy : DynamicData {
        
        private bool incomingBlockedField;
        
        private bool incomingBlockedFieldSpecified;
        
        private bool outgoingBlockedField;
        
        private bool outgoingBlockedFieldSpecified;
        
        /// <remarks/>
        public bool incomingBlocked {
            get {
                return this.incomingBlockedField;
            }
            set {
                this.incomingBlockedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incomingBlockedSpecified {
            get {
                return this.incomingBlockedFieldSpecified;
            }
            set {
                this.incomingBlockedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool outgoingBlocked {
            get {
                return this.outgoingBlockedField;
            }
            set {
                this.outgoingBlockedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool outgoingBlockedSpecified {
            get {
                return this.outgoingBlockedFieldSpecified;
            }
            set {
                this.outgoingBlockedFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostDateTimeConfig : DynamicData {
        
        private string timeZoneField;
        
        private HostNtpConfig ntpConfigField;
        
        /// <remarks/>
        public string timeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
            }
        }
        
        /// <remarks/>
        public HostNtpConfig ntpConfig {
            get {
                return this.ntpConfigField;
            }
            set {
                this.ntpConfigField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostNtpConfig : DynamicData {
        
        private string[] serverField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("server")]
        public string[] server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostStorageDeviceInfo : DynamicData {
        
        private HostHostBusAdapter[] hostBusAdapterField;
        
        private ScsiLun[] scsiLunField;
        
        private HostScsiTopology scsiTopologyField;
        
        private HostMultipathInfo multipathInfoField;
        
        private HostPlugStoreTopology plugStoreTopologyField;
        
        private bool softwareInternetScsiEnabledField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hostBusAdapter")]
        public HostHostBusAdapter[] hostBusAdapter {
            get {
                return this.hostBusAdapterField;
            }
            set {
                this.hostBusAdapterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scsiLun")]
        public ScsiLun[] scsiLun {
            get {
                return this.scsiLunField;
            }
            set {
                this.scsiLunField = value;
            }
        }
        
        /// <remarks/>
        public HostScsiTopology scsiTopology {
            get {
                return this.scsiTopologyField;
            }
            set {
                this.scsiTopologyField = value;
            }
        }
        
        /// <remarks/>
        public HostMultipathInfo multipathInfo {
            get {
                return this.multipathInfoField;
            }
            set {
                this.multipathInfoField = value;
            }
        }
        
        /// <remarks/>
        public HostPlugStoreTopology plugStoreTopology {
            get {
                return this.plugStoreTopologyField;
            }
            set {
                this.plugStoreTopologyField = value;
            }
        }
        
        /// <remarks/>
        public bool softwareInternetScsiEnabled {
            get {
                return this.softwareInternetScsiEnabledField;
            }
            set {
                this.softwareInternetScsiEnabledField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostParallelScsiHba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostInternetScsiHba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostFibreChannelHba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostFibreChannelOverEthernetHba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostBlockHba))]
    public partial class HostHostBusAdapter : DynamicData {
        
        private string keyField;
        
        private string deviceField;
        
        private int busField;
        
        private string statusField;
        
        private string modelField;
        
        private string driverField;
        
        private string pciField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        /// <remarks/>
        public int bus {
            get {
                return this.busField;
            }
            set {
                this.busField = value;
            }
        }
        
        /// <remarks/>
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        /// <remarks/>
        public string driver {
            get {
                return this.driverField;
            }
            set {
                this.driverField = value;
            }
        }
        
        /// <remarks/>
        public string pci {
            get {
                return this.pciField;
            }
            set {
                this.pciField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.SerializableAttribute()]
    public partial class HostInternetScsiHba : HostHostBusAdapter {
        
        private bool isSoftwareBasedField;
        
        private HostInternetScsiHbaDiscoveryCapabilities discoveryCapabilitiesField;
        
        private HostInternetScsiHbaDiscoveryProperties discoveryPropertiesField;
        
        private HostInternetScsiHbaAuthenticationCapabilities authenticationCapabilitiesField;
        
        private HostInternetScsiHbaAuthenticationProperties authenticationPropertiesField;
        
        private HostInternetScsiHbaDigestCapabilities digestCapabilitiesField;
        
        private HostInternetScsiHbaDigestProperties digestPropertiesField;
        
        private HostInternetScsiHbaIPCapabilities ipCapabilitiesField;
        
        private HostInternetScsiHbaIPProperties ipPropertiesField;
        
        private OptionDef[] supportedAdvancedOptionsField;
        
        private HostInternetScsiHbaParamValue[] advancedOptionsField;
        
        private string iScsiNameField;
        
        private string iScsiAliasField;
        
        private HostInternetScsiHbaSendTarget[] configuredSendTargetField;
        
        private HostInternetScsiHbaStaticTarget[] configuredStaticTargetField;
        
        private int maxSpeedMbField;
        
        private bool maxSpeedMbFieldSpecified;
        
        private int currentSpeedMbField;
        
        private bool currentSpeedMbFieldSpecified;
        
        /// <remarks/>
        public bool isSoftwareBased {
            get {
                return this.isSoftwareBasedField;
            }
            set {
                this.isSoftwareBasedField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaDiscoveryCapabilities discoveryCapabilities {
            get {
                return this.discoveryCapabilitiesField;
            }
            set {
                this.discoveryCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaDiscoveryProperties discoveryProperties {
            get {
                return this.discoveryPropertiesField;
            }
            set {
                this.discoveryPropertiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaAuthenticationCapabilities authenticationCapabilities {
            get {
                return this.authenticationCapabilitiesField;
            }
            set {
                this.authenticationCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaAuthenticationProperties authenticationProperties {
            get {
                return this.authenticationPropertiesField;
            }
            set {
                this.authenticationPropertiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaDigestCapabilities digestCapabilities {
            get {
                return this.digestCapabilitiesField;
            }
            set {
                this.digestCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaDigestProperties digestProperties {
            get {
                return this.digestPropertiesField;
            }
            set {
                this.digestPropertiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaIPCapabilities ipCapabilities {
            get {
                return this.ipCapabilitiesField;
            }
            set {
                this.ipCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        public HostInternetScsiHbaIPProperties ipProperties {
            get {
                return this.ipPropertiesField;
            }
            set {
                this.ipPropertiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("supportedAdvancedOptions")]
        public OptionDef[] supportedAdvancedOptions {
            get {
                return this.supportedAdvancedOptionsField;
            }
            set {
                this.supportedAdvancedOptionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("advancedOptions")]
        public HostInternetScsiHbaParamValue[] advancedOptions {
            get {
                return this.advancedOptionsField;
            }
            set {
                this.advancedOptionsField = value;
            }
        }
        
        /// <remarks/>
        public string iScsiName {
            get {
                return this.iScsiNameField;
            }
            set {
                this.iScsiNameField = value;
            }
        }
        
        /// <remarks/>
        public string iScsiAlias {
            get {
                return this.iScsiAliasField;
            }
            set {
                this.iScsiAliasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("configuredSendTarget")]
        public HostInternetScsiHbaSendTarget[] configuredSendTarget {
            get {
                return this.configuredSendTargetField;
            }
            set {
                this.configuredSendTargetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("configuredStaticTarget")]
        public HostInternetScsiHbaStaticTarget[] configuredStaticTarget {
            get {
                return this.configuredStaticTargetField;
            }
            set {
                this.configuredStaticTargetField = value;
            }
        }
        
        /// <remarks/>
        public int maxSpeedMb {
            get {
                return this.maxSpeedMbField;
            }
            set {
                this.maxSpeedMbField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSpeedMbSpecified {
            get {
                return this.maxSpeedMbFieldSpecified;
            }
            set {
                this.maxSpeedMbFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int currentSpeedMb {
            get {
                return this.currentSpeedMbField;
            }
            set {
                this.currentSpeedMbField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool currentSpeedMbSpecified {
            get {
                return this.currentSpeedMbFieldSpecified;
            }
            set {
                this.currentSpeedMbFieldSpecified = value;
            }
        }
    }
}
