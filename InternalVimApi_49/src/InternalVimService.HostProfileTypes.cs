namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class HostCapability : DynamicData {
        
        private bool recursiveResourcePoolsSupportedField;
        
        private bool cpuMemoryResourceConfigurationSupportedField;
        
        private bool rebootSupportedField;
        
        private bool shutdownSupportedField;
        
        private bool vmotionSupportedField;
        
        private bool vmotionEncryptionSupportedField;
        
        private bool vmotionEncryptionSupportedFieldSpecified;
        
        private bool standbySupportedField;
        
        private bool ipmiSupportedField;
        
        private bool ipmiSupportedFieldSpecified;
        
        private int maxSupportedVMsField;
        
        private bool maxSupportedVMsFieldSpecified;
        
        private int maxRunningVMsField;
        
        private bool maxRunningVMsFieldSpecified;
        
        private int maxSupportedVcpusField;
        
        private bool maxSupportedVcpusFieldSpecified;
        
        private bool datastorePrincipalSupportedField;
        
        private bool sanSupportedField;
        
        private bool nfsSupportedField;
        
        private bool iscsiSupportedField;
        
        private bool vlanTaggingSupportedField;
        
        private bool nicTeamingSupportedField;
        
        private bool highGuestMemSupportedField;
        
        private bool maintenanceModeSupportedField;
        
        private bool suspendedRelocateSupportedField;
        
        private bool restrictedSnapshotRelocateSupportedField;
        
        private bool perVmSwapFilesField;
        
        private bool localSwapDatastoreSupportedField;
        
        private bool unsharedSwapVMotionSupportedField;
        
        private bool backgroundSnapshotsSupportedField;
        
        private bool preAssignedPCIUnitNumbersSupportedField;
        
        private bool screenshotSupportedField;
        
        private bool scaledScreenshotSupportedField;
        
        private bool storageVMotionSupportedField;
        
        private bool storageVMotionSupportedFieldSpecified;
        
        private bool vmotionWithStorageVMotionSupportedField;
        
        private bool vmotionWithStorageVMotionSupportedFieldSpecified;
        
        private bool recordReplaySupportedField;
        
        private bool recordReplaySupportedFieldSpecified;
        
        private bool ftSupportedField;
        
        private bool ftSupportedFieldSpecified;
        
        private string replayUnsupportedReasonField;
        
        private string[] replayCompatibilityIssuesField;
        
        private string[] ftCompatibilityIssuesField;
        
        private bool loginBySSLThumbprintSupportedField;
        
        private bool loginBySSLThumbprintSupportedFieldSpecified;
        
        private bool cloneFromSnapshotSupportedField;
        
        private bool cloneFromSnapshotSupportedFieldSpecified;
        
        private bool deltaDiskBackingsSupportedField;
        
        private bool deltaDiskBackingsSupportedFieldSpecified;
        
        private bool perVMNetworkTrafficShapingSupportedField;
        
        private bool perVMNetworkTrafficShapingSupportedFieldSpecified;
        
        private bool tpmSupportedField;
        
        private bool tpmSupportedFieldSpecified;
        
        private HostCpuIdInfo[] supportedCpuFeatureField;
        
        private bool virtualExecUsageSupportedField;
        
        private bool virtualExecUsageSupportedFieldSpecified;
        
        private bool storageIORMSupportedField;
        
        private bool storageIORMSupportedFieldSpecified;
        
        private bool vmDirectPathGen2SupportedField;
        
        private bool vmDirectPathGen2SupportedFieldSpecified;
        
        private string[] vmDirectPathGen2UnsupportedReasonField;
        
        private string vmDirectPathGen2UnsupportedReasonExtendedField;
        
        private int[] supportedVmfsMajorVersionField;
        
        private bool vStorageCapableField;
        
        private bool vStorageCapableFieldSpecified;
        
        private bool snapshotRelayoutSupportedField;
        
        private bool snapshotRelayoutSupportedFieldSpecified;
        
        private bool firewallIpRulesSupportedField;
        
        private bool firewallIpRulesSupportedFieldSpecified;
        
        private bool servicePackageInfoSupportedField;
        
        private bool servicePackageInfoSupportedFieldSpecified;
        
        private int maxHostRunningVmsField;
        
        private bool maxHostRunningVmsFieldSpecified;
        
        private int maxHostSupportedVcpusField;
        
        private bool maxHostSupportedVcpusFieldSpecified;
        
        private bool advancedSystemResourcesSupportedField;
        
        private bool advancedSystemResourcesSupportedFieldSpecified;
        
        /// <remarks/>
        public bool recursiveResourcePoolsSupported {
            get {
                return this.recursiveResourcePoolsSupportedField;
            }
            set {
                this.recursiveResourcePoolsSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool cpuMemoryResourceConfigurationSupported {
            get {
                return this.cpuMemoryResourceConfigurationSupportedField;
            }
            set {
                this.cpuMemoryResourceConfigurationSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool rebootSupported {
            get {
                return this.rebootSupportedField;
            }
            set {
                this.rebootSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool shutdownSupported {
            get {
                return this.shutdownSupportedField;
            }
            set {
                this.shutdownSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool vmotionSupported {
            get {
                return this.vmotionSupportedField;
            }
            set {
                this.vmotionSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool vmotionEncryptionSupported {
            get {
                return this.vmotionEncryptionSupportedField;
            }
            set {
                this.vmotionEncryptionSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vmotionEncryptionSupportedSpecified {
            get {
                return this.vmotionEncryptionSupportedFieldSpecified;
            }
            set {
                this.vmotionEncryptionSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool standbySupported {
            get {
                return this.standbySupportedField;
            }
            set {
                this.standbySupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool ipmiSupported {
            get {
                return this.ipmiSupportedField;
            }
            set {
                this.ipmiSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ipmiSupportedSpecified {
            get {
                return this.ipmiSupportedFieldSpecified;
            }
            set {
                this.ipmiSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int maxSupportedVMs {
            get {
                return this.maxSupportedVMsField;
            }
            set {
                this.maxSupportedVMsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSupportedVMsSpecified {
            get {
                return this.maxSupportedVMsFieldSpecified;
            }
            set {
                this.maxSupportedVMsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int maxRunningVMs {
            get {
                return this.maxRunningVMsField;
            }
            set {
                this.maxRunningVMsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxRunningVMsSpecified {
            get {
                return this.maxRunningVMsFieldSpecified;
            }
            set {
                this.maxRunningVMsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int maxSupportedVcpus {
            get {
                return this.maxSupportedVcpusField;
            }
            set {
                this.maxSupportedVcpusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSupportedVcpusSpecified {
            get {
                return this.maxSupportedVcpusFieldSpecified;
            }
            set {
                this.maxSupportedVcpusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool datastorePrincipalSupported {
            get {
                return this.datastorePrincipalSupportedField;
            }
            set {
                this.datastorePrincipalSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool sanSupported {
            get {
                return this.sanSupportedField;
            }
            set {
                this.sanSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool nfsSupported {
            get {
                return this.nfsSupportedField;
            }
            set {
                this.nfsSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool iscsiSupported {
            get {
                return this.iscsiSupportedField;
            }
            set {
                this.iscsiSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool vlanTaggingSupported {
            get {
                return this.vlanTaggingSupportedField;
            }
            set {
                this.vlanTaggingSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool nicTeamingSupported {
            get {
                return this.nicTeamingSupportedField;
            }
            set {
                this.nicTeamingSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool highGuestMemSupported {
            get {
                return this.highGuestMemSupportedField;
            }
            set {
                this.highGuestMemSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool maintenanceModeSupported {
            get {
                return this.maintenanceModeSupportedField;
            }
            set {
                this.maintenanceModeSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool suspendedRelocateSupported {
            get {
                return this.suspendedRelocateSupportedField;
            }
            set {
                this.suspendedRelocateSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool restrictedSnapshotRelocateSupported {
            get {
                return this.restrictedSnapshotRelocateSupportedField;
            }
            set {
                this.restrictedSnapshotRelocateSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool perVmSwapFiles {
            get {
                return this.perVmSwapFilesField;
            }
            set {
                this.perVmSwapFilesField = value;
            }
        }
        
        /// <remarks/>
        public bool localSwapDatastoreSupported {
            get {
                return this.localSwapDatastoreSupportedField;
            }
            set {
                this.localSwapDatastoreSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool unsharedSwapVMotionSupported {
            get {
                return this.unsharedSwapVMotionSupportedField;
            }
            set {
                this.unsharedSwapVMotionSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool backgroundSnapshotsSupported {
            get {
                return this.backgroundSnapshotsSupportedField;
            }
            set {
                this.backgroundSnapshotsSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool preAssignedPCIUnitNumbersSupported {
            get {
                return this.preAssignedPCIUnitNumbersSupportedField;
            }
            set {
                this.preAssignedPCIUnitNumbersSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool screenshotSupported {
            get {
                return this.screenshotSupportedField;
            }
            set {
                this.screenshotSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool scaledScreenshotSupported {
            get {
                return this.scaledScreenshotSupportedField;
            }
            set {
                this.scaledScreenshotSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool storageVMotionSupported {
            get {
                return this.storageVMotionSupportedField;
            }
            set {
                this.storageVMotionSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storageVMotionSupportedSpecified {
            get {
                return this.storageVMotionSupportedFieldSpecified;
            }
            set {
                this.storageVMotionSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool vmotionWithStorageVMotionSupported {
            get {
                return this.vmotionWithStorageVMotionSupportedField;
            }
            set {
                this.vmotionWithStorageVMotionSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vmotionWithStorageVMotionSupportedSpecified {
            get {
                return this.vmotionWithStorageVMotionSupportedFieldSpecified;
            }
            set {
                this.vmotionWithStorageVMotionSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool recordReplaySupported {
            get {
                return this.recordReplaySupportedField;
            }
            set {
                this.recordReplaySupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordReplaySupportedSpecified {
            get {
                return this.recordReplaySupportedFieldSpecified;
            }
            set {
                this.recordReplaySupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ftSupported {
            get {
                return this.ftSupportedField;
            }
            set {
                this.ftSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ftSupportedSpecified {
            get {
                return this.ftSupportedFieldSpecified;
            }
            set {
                this.ftSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string replayUnsupportedReason {
            get {
                return this.replayUnsupportedReasonField;
            }
            set {
                this.replayUnsupportedReasonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("replayCompatibilityIssues")]
        public string[] replayCompatibilityIssues {
            get {
                return this.replayCompatibilityIssuesField;
            }
            set {
                this.replayCompatibilityIssuesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ftCompatibilityIssues")]
        public string[] ftCompatibilityIssues {
            get {
                return this.ftCompatibilityIssuesField;
            }
            set {
                this.ftCompatibilityIssuesField = value;
            }
        }
        
        /// <remarks/>
        public bool loginBySSLThumbprintSupported {
            get {
                return this.loginBySSLThumbprintSupportedField;
            }
            set {
                this.loginBySSLThumbprintSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loginBySSLThumbprintSupportedSpecified {
            get {
                return this.loginBySSLThumbprintSupportedFieldSpecified;
            }
            set {
                this.loginBySSLThumbprintSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool cloneFromSnapshotSupported {
            get {
                return this.cloneFromSnapshotSupportedField;
            }
            set {
                this.cloneFromSnapshotSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cloneFromSnapshotSupportedSpecified {
            get {
                return this.cloneFromSnapshotSupportedFieldSpecified;
            }
            set {
                this.cloneFromSnapshotSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool deltaDiskBackingsSupported {
            get {
                return this.deltaDiskBackingsSupportedField;
            }
            set {
                this.deltaDiskBackingsSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deltaDiskBackingsSupportedSpecified {
            get {
                return this.deltaDiskBackingsSupportedFieldSpecified;
            }
            set {
                this.deltaDiskBackingsSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool perVMNetworkTrafficShapingSupported {
            get {
                return this.perVMNetworkTrafficShapingSupportedField;
            }
            set {
                this.perVMNetworkTrafficShapingSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool perVMNetworkTrafficShapingSupportedSpecified {
            get {
                return this.perVMNetworkTrafficShapingSupportedFieldSpecified;
            }
            set {
                this.perVMNetworkTrafficShapingSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool tpmSupported {
            get {
                return this.tpmSupportedField;
            }
            set {
                this.tpmSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpmSupportedSpecified {
            get {
                return this.tpmSupportedFieldSpecified;
            }
            set {
                this.tpmSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("supportedCpuFeature")]
        public HostCpuIdInfo[] supportedCpuFeature {
            get {
                return this.supportedCpuFeatureField;
            }
            set {
                this.supportedCpuFeatureField = value;
            }
        }
        
        /// <remarks/>
        public bool virtualExecUsageSupported {
            get {
                return this.virtualExecUsageSupportedField;
            }
            set {
                this.virtualExecUsageSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool virtualExecUsageSupportedSpecified {
            get {
                return this.virtualExecUsageSupportedFieldSpecified;
            }
            set {
                this.virtualExecUsageSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool storageIORMSupported {
            get {
                return this.storageIORMSupportedField;
            }
            set {
                this.storageIORMSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storageIORMSupportedSpecified {
            get {
                return this.storageIORMSupportedFieldSpecified;
            }
            set {
                this.storageIORMSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool vmDirectPathGen2Supported {
            get {
                return this.vmDirectPathGen2SupportedField;
            }
            set {
                this.vmDirectPathGen2SupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vmDirectPathGen2SupportedSpecified {
            get {
                return this.vmDirectPathGen2SupportedFieldSpecified;
            }
            set {
                this.vmDirectPathGen2SupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vmDirectPathGen2UnsupportedReason")]
        public string[] vmDirectPathGen2UnsupportedReason {
            get {
                return this.vmDirectPathGen2UnsupportedReasonField;
            }
            set {
                this.vmDirectPathGen2UnsupportedReasonField = value;
            }
        }
        
        /// <remarks/>
        public string vmDirectPathGen2UnsupportedReasonExtended {
            get {
                return this.vmDirectPathGen2UnsupportedReasonExtendedField;
            }
            set {
                this.vmDirectPathGen2UnsupportedReasonExtendedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("supportedVmfsMajorVersion")]
        public int[] supportedVmfsMajorVersion {
            get {
                return this.supportedVmfsMajorVersionField;
            }
            set {
                this.supportedVmfsMajorVersionField = value;
            }
        }
        
        /// <remarks/>
        public bool vStorageCapable {
            get {
                return this.vStorageCapableField;
            }
            set {
                this.vStorageCapableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vStorageCapableSpecified {
            get {
                return this.vStorageCapableFieldSpecified;
            }
            set {
                this.vStorageCapableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool snapshotRelayoutSupported {
            get {
                return this.snapshotRelayoutSupportedField;
            }
            set {
                this.snapshotRelayoutSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool snapshotRelayoutSupportedSpecified {
            get {
                return this.snapshotRelayoutSupportedFieldSpecified;
            }
            set {
                this.snapshotRelayoutSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool firewallIpRulesSupported {
            get {
                return this.firewallIpRulesSupportedField;
            }
            set {
                this.firewallIpRulesSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool firewallIpRulesSupportedSpecified {
            get {
                return this.firewallIpRulesSupportedFieldSpecified;
            }
            set {
                this.firewallIpRulesSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool servicePackageInfoSupported {
            get {
                return this.servicePackageInfoSupportedField;
            }
            set {
                this.servicePackageInfoSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool servicePackageInfoSupportedSpecified {
            get {
                return this.servicePackageInfoSupportedFieldSpecified;
            }
            set {
                this.servicePackageInfoSupportedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int maxHostRunningVms {
            get {
                return this.maxHostRunningVmsField;
            }
            set {
                this.maxHostRunningVmsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxHostRunningVmsSpecified {
            get {
                return this.maxHostRunningVmsFieldSpecified;
            }
            set {
                this.maxHostRunningVmsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int maxHostSupportedVcpus {
            get {
                return this.maxHostSupportedVcpusField;
            }
            set {
                this.maxHostSupportedVcpusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxHostSupportedVcpusSpecified {
            get {
                return this.maxHostSupportedVcpusFieldSpecified;
            }
            set {
                this.maxHostSupportedVcpusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool advancedSystemResourcesSupported {
            get {
                return this.advancedSystemResourcesSupportedField;
            }
            set {
                this.advancedSystemResourcesSupportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool advancedSystemResourcesSupportedSpecified {
            get {
                return this.advancedSystemResourcesSupportedFieldSpecified;
            }
            set {
                this.advancedSystemResourcesSupportedFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class ProfileHostProfileEngineHostInfo : DynamicData {
        
        private HostCapability capabilityField;
        
        private HostConfigInfo configField;
        
        private UserSearchResult[] userAccountField;
        
        private ProfileHostProfileEngineDvPortgroupInfo[] portgroupInfoField;
        
        private Permission[] permissionField;
        
        private AuthorizationRole[] roleField;
        
        /// <remarks/>
        public HostCapability capability {
            get {
                return this.capabilityField;
            }
            set {
                this.capabilityField = value;
            }
        }
        
        /// <remarks/>
        public HostConfigInfo config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("userAccount")]
        public UserSearchResult[] userAccount {
            get {
                return this.userAccountField;
            }
            set {
                this.userAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("portgroupInfo")]
        public ProfileHostProfileEngineDvPortgroupInfo[] portgroupInfo {
            get {
                return this.portgroupInfoField;
            }
            set {
                this.portgroupInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("permission")]
        public Permission[] permission {
            get {
                return this.permissionField;
            }
            set {
                this.permissionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("role")]
        public AuthorizationRole[] role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PosixUserSearchResult))]
    public partial class UserSearchResult : DynamicData {
        
        private string principalField;
        
        private string fullNameField;
        
        private bool groupField;
        
        /// <remarks/>
        public string principal {
            get {
                return this.principalField;
            }
            set {
                this.principalField = value;
            }
        }
        
        /// <remarks/>
        public string fullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        /// <remarks/>
        public bool group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class PosixUserSearchResult : UserSearchResult {
        
        private int idField;
        
        private bool shellAccessField;
        
        private bool shellAccessFieldSpecified;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public bool shellAccess {
            get {
                return this.shellAccessField;
            }
            set {
                this.shellAccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shellAccessSpecified {
            get {
                return this.shellAccessFieldSpecified;
            }
            set {
                this.shellAccessFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class AuthorizationRole : DynamicData {
        
        private int roleIdField;
        
        private bool systemField;
        
        private string nameField;
        
        private Description infoField;
        
        private string[] privilegeField;
        
        /// <remarks/>
        public int roleId {
            get {
                return this.roleIdField;
            }
            set {
                this.roleIdField = value;
            }
        }
        
        /// <remarks/>
        public bool system {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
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
        public Description info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("privilege")]
        public string[] privilege {
            get {
                return this.privilegeField;
            }
            set {
                this.privilegeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClusterProfileConfigInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostProfileConfigInfo))]
    public partial class ProfileConfigInfo : DynamicData {
        
        private string nameField;
        
        private string annotationField;
        
        private bool enabledField;
        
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
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                this.annotationField = value;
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
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class HostProfileConfigInfo : ProfileConfigInfo {
        
        private HostApplyProfile applyProfileField;
        
        private ComplianceProfile defaultComplyProfileField;
        
        private ComplianceLocator[] defaultComplyLocatorField;
        
        private ComplianceProfile customComplyProfileField;
        
        private string[] disabledExpressionListField;
        
        /// <remarks/>
        public HostApplyProfile applyProfile {
            get {
                return this.applyProfileField;
            }
            set {
                this.applyProfileField = value;
            }
        }
        
        /// <remarks/>
        public ComplianceProfile defaultComplyProfile {
            get {
                return this.defaultComplyProfileField;
            }
            set {
                this.defaultComplyProfileField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("defaultComplyLocator")]
        public ComplianceLocator[] defaultComplyLocator {
            get {
                return this.defaultComplyLocatorField;
            }
            set {
                this.defaultComplyLocatorField = value;
            }
        }
        
        /// <remarks/>
        public ComplianceProfile customComplyProfile {
            get {
                return this.customComplyProfileField;
            }
            set {
                this.customComplyProfileField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("disabledExpressionList")]
        public string[] disabledExpressionList {
            get {
                return this.disabledExpressionListField;
            }
            set {
                this.disabledExpressionListField = value;
            }
        }
    }
}
