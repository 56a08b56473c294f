namespace InternalVimApi_49 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class ClusterActionHistory : DynamicData {
        private ClusterAction actionField;
        private System.DateTime timeField;
        public ClusterAction action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class StorageIORMConfigOption : DynamicData {
        private BoolOption enabledOptionField;
        private IntOption congestionThresholdOptionField;
        public BoolOption enabledOption {
            get {
                return this.enabledOptionField;
            }
            set {
                this.enabledOptionField = value;
            }
        }
        public IntOption congestionThresholdOption {
            get {
                return this.congestionThresholdOptionField;
            }
            set {
                this.congestionThresholdOptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class StorageIORMInfo : DynamicData {
        private bool enabledField;
        private int congestionThresholdField;
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        public int congestionThreshold {
            get {
                return this.congestionThresholdField;
            }
            set {
                this.congestionThresholdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class StoragePodSummary : DynamicData {
        private string nameField;
        private long capacityField;
        private long freeSpaceField;
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        public long capacity {
            get {
                return this.capacityField;
            }
            set {
                this.capacityField = value;
            }
        }
        public long freeSpace {
            get {
                return this.freeSpaceField;
            }
            set {
                this.freeSpaceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class SessionManagerLocalTicket : DynamicData {
        private string userNameField;
        private string passwordFilePathField;
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        public string passwordFilePath {
            get {
                return this.passwordFilePathField;
            }
            set {
                this.passwordFilePathField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class ServiceContent : DynamicData {
        private ManagedObjectReference rootFolderField;
        private ManagedObjectReference propertyCollectorField;
        private ManagedObjectReference viewManagerField;
        private AboutInfo aboutField;
        private ManagedObjectReference settingField;
        private ManagedObjectReference userDirectoryField;
        private ManagedObjectReference sessionManagerField;
        private ManagedObjectReference authorizationManagerField;
        private ManagedObjectReference policyManagerField;
        private ManagedObjectReference perfManagerField;
        private ManagedObjectReference scheduledTaskManagerField;
        private ManagedObjectReference alarmManagerField;
        private ManagedObjectReference eventManagerField;
        private ManagedObjectReference taskManagerField;
        private ManagedObjectReference extensionManagerField;
        private ManagedObjectReference customizationSpecManagerField;
        private ManagedObjectReference customFieldsManagerField;
        private ManagedObjectReference accountManagerField;
        private ManagedObjectReference diagnosticManagerField;
        private ManagedObjectReference licenseManagerField;
        private ManagedObjectReference searchIndexField;
        private ManagedObjectReference fileManagerField;
        private ManagedObjectReference virtualDiskManagerField;
        private ManagedObjectReference virtualizationManagerField;
        private ManagedObjectReference snmpSystemField;
        private ManagedObjectReference vmProvisioningCheckerField;
        private ManagedObjectReference vmCompatibilityCheckerField;
        private ManagedObjectReference ovfManagerField;
        private ManagedObjectReference ipPoolManagerField;
        private ManagedObjectReference dvSwitchManagerField;
        private ManagedObjectReference hostProfileManagerField;
        private ManagedObjectReference clusterProfileManagerField;
        private ManagedObjectReference complianceManagerField;
        private ManagedObjectReference localizationManagerField;
        private ManagedObjectReference storageResourceManagerField;
        private ManagedObjectReference guestOperationsManagerField;
        public ManagedObjectReference rootFolder {
            get {
                return this.rootFolderField;
            }
            set {
                this.rootFolderField = value;
            }
        }
        public ManagedObjectReference propertyCollector {
            get {
                return this.propertyCollectorField;
            }
            set {
                this.propertyCollectorField = value;
            }
        }
        public ManagedObjectReference viewManager {
            get {
                return this.viewManagerField;
            }
            set {
                this.viewManagerField = value;
            }
        }
        public AboutInfo about {
            get {
                return this.aboutField;
            }
            set {
                this.aboutField = value;
            }
        }
        public ManagedObjectReference setting {
            get {
                return this.settingField;
            }
            set {
                this.settingField = value;
            }
        }
        public ManagedObjectReference userDirectory {
            get {
                return this.userDirectoryField;
            }
            set {
                this.userDirectoryField = value;
            }
        }
        public ManagedObjectReference sessionManager {
            get {
                return this.sessionManagerField;
            }
            set {
                this.sessionManagerField = value;
            }
        }
        public ManagedObjectReference authorizationManager {
            get {
                return this.authorizationManagerField;
            }
            set {
                this.authorizationManagerField = value;
            }
        }
        public ManagedObjectReference policyManager {
            get {
                return this.policyManagerField;
            }
            set {
                this.policyManagerField = value;
            }
        }
        public ManagedObjectReference perfManager {
            get {
                return this.perfManagerField;
            }
            set {
                this.perfManagerField = value;
            }
        }
        public ManagedObjectReference scheduledTaskManager {
            get {
                return this.scheduledTaskManagerField;
            }
            set {
                this.scheduledTaskManagerField = value;
            }
        }
        public ManagedObjectReference alarmManager {
            get {
                return this.alarmManagerField;
            }
            set {
                this.alarmManagerField = value;
            }
        }
        public ManagedObjectReference eventManager {
            get {
                return this.eventManagerField;
            }
            set {
                this.eventManagerField = value;
            }
        }
        public ManagedObjectReference taskManager {
            get {
                return this.taskManagerField;
            }
            set {
                this.taskManagerField = value;
            }
        }
        public ManagedObjectReference extensionManager {
            get {
                return this.extensionManagerField;
            }
            set {
                this.extensionManagerField = value;
            }
        }
        public ManagedObjectReference customizationSpecManager {
            get {
                return this.customizationSpecManagerField;
            }
            set {
                this.customizationSpecManagerField = value;
            }
        }
        public ManagedObjectReference customFieldsManager {
            get {
                return this.customFieldsManagerField;
            }
            set {
                this.customFieldsManagerField = value;
            }
        }
        public ManagedObjectReference accountManager {
            get {
                return this.accountManagerField;
            }
            set {
                this.accountManagerField = value;
            }
        }
        public ManagedObjectReference diagnosticManager {
            get {
                return this.diagnosticManagerField;
            }
            set {
                this.diagnosticManagerField = value;
            }
        }
        public ManagedObjectReference licenseManager {
            get {
                return this.licenseManagerField;
            }
            set {
                this.licenseManagerField = value;
            }
        }
        public ManagedObjectReference searchIndex {
            get {
                return this.searchIndexField;
            }
            set {
                this.searchIndexField = value;
            }
        }
        public ManagedObjectReference fileManager {
            get {
                return this.fileManagerField;
            }
            set {
                this.fileManagerField = value;
            }
        }
        public ManagedObjectReference virtualDiskManager {
            get {
                return this.virtualDiskManagerField;
            }
            set {
                this.virtualDiskManagerField = value;
            }
        }
        public ManagedObjectReference virtualizationManager {
            get {
                return this.virtualizationManagerField;
            }
            set {
                this.virtualizationManagerField = value;
            }
        }
        public ManagedObjectReference snmpSystem {
            get {
                return this.snmpSystemField;
            }
            set {
                this.snmpSystemField = value;
            }
        }
        public ManagedObjectReference vmProvisioningChecker {
            get {
                return this.vmProvisioningCheckerField;
            }
            set {
                this.vmProvisioningCheckerField = value;
            }
        }
        public ManagedObjectReference vmCompatibilityChecker {
            get {
                return this.vmCompatibilityCheckerField;
            }
            set {
                this.vmCompatibilityCheckerField = value;
            }
        }
        public ManagedObjectReference ovfManager {
            get {
                return this.ovfManagerField;
            }
            set {
                this.ovfManagerField = value;
            }
        }
        public ManagedObjectReference ipPoolManager {
            get {
                return this.ipPoolManagerField;
            }
            set {
                this.ipPoolManagerField = value;
            }
        }
        public ManagedObjectReference dvSwitchManager {
            get {
                return this.dvSwitchManagerField;
            }
            set {
                this.dvSwitchManagerField = value;
            }
        }
        public ManagedObjectReference hostProfileManager {
            get {
                return this.hostProfileManagerField;
            }
            set {
                this.hostProfileManagerField = value;
            }
        }
        public ManagedObjectReference clusterProfileManager {
            get {
                return this.clusterProfileManagerField;
            }
            set {
                this.clusterProfileManagerField = value;
            }
        }
        public ManagedObjectReference complianceManager {
            get {
                return this.complianceManagerField;
            }
            set {
                this.complianceManagerField = value;
            }
        }
        public ManagedObjectReference localizationManager {
            get {
                return this.localizationManagerField;
            }
            set {
                this.localizationManagerField = value;
            }
        }
        public ManagedObjectReference storageResourceManager {
            get {
                return this.storageResourceManagerField;
            }
            set {
                this.storageResourceManagerField = value;
            }
        }
        public ManagedObjectReference guestOperationsManager {
            get {
                return this.guestOperationsManagerField;
            }
            set {
                this.guestOperationsManagerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    [System.Xml.Serialization.XmlInclude(typeof(VirtualAppSummary))]
    public class ResourcePoolSummary : DynamicData {
        private string nameField;
        private ResourceConfigSpec configField;
        private ResourcePoolRuntimeInfo runtimeField;
        private ResourcePoolQuickStats quickStatsField;
        private int configuredMemoryMBField;
        private bool configuredMemoryMBFieldSpecified;
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        public ResourceConfigSpec config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
        public ResourcePoolRuntimeInfo runtime {
            get {
                return this.runtimeField;
            }
            set {
                this.runtimeField = value;
            }
        }
        public ResourcePoolQuickStats quickStats {
            get {
                return this.quickStatsField;
            }
            set {
                this.quickStatsField = value;
            }
        }
        public int configuredMemoryMB {
            get {
                return this.configuredMemoryMBField;
            }
            set {
                this.configuredMemoryMBField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configuredMemoryMBSpecified {
            get {
                return this.configuredMemoryMBFieldSpecified;
            }
            set {
                this.configuredMemoryMBFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    [System.Xml.Serialization.XmlInclude(typeof(HostSystemResourceSpec))]
    public class ResourceConfigSpec : DynamicData {
        private ManagedObjectReference entityField;
        private string changeVersionField;
        private System.DateTime lastModifiedField;
        private bool lastModifiedFieldSpecified;
        private ResourceAllocationInfo cpuAllocationField;
        private ResourceAllocationInfo memoryAllocationField;
        private NetworkBandwidthAllocationInfo[] networkBandwidthAllocationField;
        public ManagedObjectReference entity {
            get {
                return this.entityField;
            }
            set {
                this.entityField = value;
            }
        }
        public string changeVersion {
            get {
                return this.changeVersionField;
            }
            set {
                this.changeVersionField = value;
            }
        }
        public System.DateTime lastModified {
            get {
                return this.lastModifiedField;
            }
            set {
                this.lastModifiedField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastModifiedSpecified {
            get {
                return this.lastModifiedFieldSpecified;
            }
            set {
                this.lastModifiedFieldSpecified = value;
            }
        }
        public ResourceAllocationInfo cpuAllocation {
            get {
                return this.cpuAllocationField;
            }
            set {
                this.cpuAllocationField = value;
            }
        }
        public ResourceAllocationInfo memoryAllocation {
            get {
                return this.memoryAllocationField;
            }
            set {
                this.memoryAllocationField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("networkBandwidthAllocation")]
        public NetworkBandwidthAllocationInfo[] networkBandwidthAllocation {
            get {
                return this.networkBandwidthAllocationField;
            }
            set {
                this.networkBandwidthAllocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class HostSystemResourceSpec : ResourceConfigSpec {
        private HostSystemResourceSpecResourceSettings maxFileSizeField;
        private HostSystemResourceSpecResourceSettings fileDescriptorsField;
        private HostSystemResourceSpecResourceSettings iNodesField;
        private HostSystemResourceSpecResourceSettings socketsField;
        private HostSystemResourceSpecResourceSettings afInetSocketsField;
        private HostSystemResourceSpecResourceSettings afLocalSocketsField;
        private HostSystemResourceSpecResourceSettings threadsField;
        private HostSystemResourceSpecResourceSettings semaphoresField;
        private HostSystemResourceSpecResourceSettings diskBlocksField;
        public HostSystemResourceSpecResourceSettings maxFileSize {
            get {
                return this.maxFileSizeField;
            }
            set {
                this.maxFileSizeField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings fileDescriptors {
            get {
                return this.fileDescriptorsField;
            }
            set {
                this.fileDescriptorsField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings iNodes {
            get {
                return this.iNodesField;
            }
            set {
                this.iNodesField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings sockets {
            get {
                return this.socketsField;
            }
            set {
                this.socketsField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings afInetSockets {
            get {
                return this.afInetSocketsField;
            }
            set {
                this.afInetSocketsField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings afLocalSockets {
            get {
                return this.afLocalSocketsField;
            }
            set {
                this.afLocalSocketsField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings threads {
            get {
                return this.threadsField;
            }
            set {
                this.threadsField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings semaphores {
            get {
                return this.semaphoresField;
            }
            set {
                this.semaphoresField = value;
            }
        }
        public HostSystemResourceSpecResourceSettings diskBlocks {
            get {
                return this.diskBlocksField;
            }
            set {
                this.diskBlocksField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class HostSystemResourceSpecResourceSettings : DynamicData {
        private long limitField;
        private bool limitFieldSpecified;
        public long limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool limitSpecified {
            get {
                return this.limitFieldSpecified;
            }
            set {
                this.limitFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class ResourcePoolQuickStats : DynamicData {
        private long overallCpuUsageField;
        private bool overallCpuUsageFieldSpecified;
        private long overallCpuDemandField;
        private bool overallCpuDemandFieldSpecified;
        private long guestMemoryUsageField;
        private bool guestMemoryUsageFieldSpecified;
        private long hostMemoryUsageField;
        private bool hostMemoryUsageFieldSpecified;
        private long distributedCpuEntitlementField;
        private bool distributedCpuEntitlementFieldSpecified;
        private long distributedMemoryEntitlementField;
        private bool distributedMemoryEntitlementFieldSpecified;
        private int staticCpuEntitlementField;
        private bool staticCpuEntitlementFieldSpecified;
        private int staticMemoryEntitlementField;
        private bool staticMemoryEntitlementFieldSpecified;
        private long privateMemoryField;
        private bool privateMemoryFieldSpecified;
        private long sharedMemoryField;
        private bool sharedMemoryFieldSpecified;
        private long swappedMemoryField;
        private bool swappedMemoryFieldSpecified;
        private long balloonedMemoryField;
        private bool balloonedMemoryFieldSpecified;
        private long overheadMemoryField;
        private bool overheadMemoryFieldSpecified;
        private long consumedOverheadMemoryField;
        private bool consumedOverheadMemoryFieldSpecified;
        private long compressedMemoryField;
        private bool compressedMemoryFieldSpecified;
        public long overallCpuUsage {
            get {
                return this.overallCpuUsageField;
            }
            set {
                this.overallCpuUsageField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool overallCpuUsageSpecified {
            get {
                return this.overallCpuUsageFieldSpecified;
            }
            set {
                this.overallCpuUsageFieldSpecified = value;
            }
        }
        public long overallCpuDemand {
            get {
                return this.overallCpuDemandField;
            }
            set {
                this.overallCpuDemandField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool overallCpuDemandSpecified {
            get {
                return this.overallCpuDemandFieldSpecified;
            }
            set {
                this.overallCpuDemandFieldSpecified = value;
            }
        }
        public long guestMemoryUsage {
            get {
                return this.guestMemoryUsageField;
            }
            set {
                this.guestMemoryUsageField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guestMemoryUsageSpecified {
            get {
                return this.guestMemoryUsageFieldSpecified;
            }
            set {
                this.guestMemoryUsageFieldSpecified = value;
            }
        }
        public long hostMemoryUsage {
            get {
                return this.hostMemoryUsageField;
            }
            set {
                this.hostMemoryUsageField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hostMemoryUsageSpecified {
            get {
                return this.hostMemoryUsageFieldSpecified;
            }
            set {
                this.hostMemoryUsageFieldSpecified = value;
            }
        }
        public long distributedCpuEntitlement {
            get {
                return this.distributedCpuEntitlementField;
            }
            set {
                this.distributedCpuEntitlementField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distributedCpuEntitlementSpecified {
            get {
                return this.distributedCpuEntitlementFieldSpecified;
            }
            set {
                this.distributedCpuEntitlementFieldSpecified = value;
            }
        }
        public long distributedMemoryEntitlement {
            get {
                return this.distributedMemoryEntitlementField;
            }
            set {
                this.distributedMemoryEntitlementField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distributedMemoryEntitlementSpecified {
            get {
                return this.distributedMemoryEntitlementFieldSpecified;
            }
            set {
                this.distributedMemoryEntitlementFieldSpecified = value;
            }
        }
        public int staticCpuEntitlement {
            get {
                return this.staticCpuEntitlementField;
            }
            set {
                this.staticCpuEntitlementField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool staticCpuEntitlementSpecified {
            get {
                return this.staticCpuEntitlementFieldSpecified;
            }
            set {
                this.staticCpuEntitlementFieldSpecified = value;
            }
        }
        public int staticMemoryEntitlement {
            get {
                return this.staticMemoryEntitlementField;
            }
            set {
                this.staticMemoryEntitlementField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool staticMemoryEntitlementSpecified {
            get {
                return this.staticMemoryEntitlementFieldSpecified;
            }
            set {
                this.staticMemoryEntitlementFieldSpecified = value;
            }
        }
        public long privateMemory {
            get {
                return this.privateMemoryField;
            }
            set {
                this.privateMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool privateMemorySpecified {
            get {
                return this.privateMemoryFieldSpecified;
            }
            set {
                this.privateMemoryFieldSpecified = value;
            }
        }
        public long sharedMemory {
            get {
                return this.sharedMemoryField;
            }
            set {
                this.sharedMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sharedMemorySpecified {
            get {
                return this.sharedMemoryFieldSpecified;
            }
            set {
                this.sharedMemoryFieldSpecified = value;
            }
        }
        public long swappedMemory {
            get {
                return this.swappedMemoryField;
            }
            set {
                this.swappedMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool swappedMemorySpecified {
            get {
                return this.swappedMemoryFieldSpecified;
            }
            set {
                this.swappedMemoryFieldSpecified = value;
            }
        }
        public long balloonedMemory {
            get {
                return this.balloonedMemoryField;
            }
            set {
                this.balloonedMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool balloonedMemorySpecified {
            get {
                return this.balloonedMemoryFieldSpecified;
            }
            set {
                this.balloonedMemoryFieldSpecified = value;
            }
        }
        public long overheadMemory {
            get {
                return this.overheadMemoryField;
            }
            set {
                this.overheadMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool overheadMemorySpecified {
            get {
                return this.overheadMemoryFieldSpecified;
            }
            set {
                this.overheadMemoryFieldSpecified = value;
            }
        }
        public long consumedOverheadMemory {
            get {
                return this.consumedOverheadMemoryField;
            }
            set {
                this.consumedOverheadMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool consumedOverheadMemorySpecified {
            get {
                return this.consumedOverheadMemoryFieldSpecified;
            }
            set {
                this.consumedOverheadMemoryFieldSpecified = value;
            }
        }
        public long compressedMemory {
            get {
                return this.compressedMemoryField;
            }
            set {
                this.compressedMemoryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compressedMemorySpecified {
            get {
                return this.compressedMemoryFieldSpecified;
            }
            set {
                this.compressedMemoryFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class VirtualAppSummary : ResourcePoolSummary {
        private VAppProductInfo productField;
        private VirtualAppVAppState vAppStateField;
        private bool vAppStateFieldSpecified;
        private bool suspendedField;
        private bool suspendedFieldSpecified;
        private bool installBootRequiredField;
        private bool installBootRequiredFieldSpecified;
        private string instanceUuidField;
        public VAppProductInfo product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        public VirtualAppVAppState vAppState {
            get {
                return this.vAppStateField;
            }
            set {
                this.vAppStateField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vAppStateSpecified {
            get {
                return this.vAppStateFieldSpecified;
            }
            set {
                this.vAppStateFieldSpecified = value;
            }
        }
        public bool suspended {
            get {
                return this.suspendedField;
            }
            set {
                this.suspendedField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool suspendedSpecified {
            get {
                return this.suspendedFieldSpecified;
            }
            set {
                this.suspendedFieldSpecified = value;
            }
        }
        public bool installBootRequired {
            get {
                return this.installBootRequiredField;
            }
            set {
                this.installBootRequiredField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool installBootRequiredSpecified {
            get {
                return this.installBootRequiredFieldSpecified;
            }
            set {
                this.installBootRequiredFieldSpecified = value;
            }
        }
        public string instanceUuid {
            get {
                return this.instanceUuidField;
            }
            set {
                this.instanceUuidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class DatabaseSizeEstimate : DynamicData {
        private long sizeField;
        public long size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class PerfCompositeMetric : DynamicData {
        private PerfEntityMetricBase entityField;
        private PerfEntityMetricBase[] childEntityField;
        public PerfEntityMetricBase entity {
            get {
                return this.entityField;
            }
            set {
                this.entityField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("childEntity")]
        public PerfEntityMetricBase[] childEntity {
            get {
                return this.childEntityField;
            }
            set {
                this.childEntityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    [System.Xml.Serialization.XmlInclude(typeof(PerfEntityMetricCSV))]
    [System.Xml.Serialization.XmlInclude(typeof(PerfEntityMetric))]
    public class PerfEntityMetricBase : DynamicData {
        private ManagedObjectReference entityField;
        public ManagedObjectReference entity {
            get {
                return this.entityField;
            }
            set {
                this.entityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class PerfEntityMetricCSV : PerfEntityMetricBase {
        private string sampleInfoCSVField;
        private PerfMetricSeriesCSV[] valueField;
        public string sampleInfoCSV {
            get {
                return this.sampleInfoCSVField;
            }
            set {
                this.sampleInfoCSVField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("value")]
        public PerfMetricSeriesCSV[] value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    [System.Xml.Serialization.XmlInclude(typeof(PerfMetricSeriesCSV))]
    [System.Xml.Serialization.XmlInclude(typeof(PerfMetricIntSeries))]
    public class PerfMetricSeries : DynamicData {
        private PerfMetricId idField;
        public PerfMetricId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:internalvim25")]
    public class PerfMetricSeriesCSV : PerfMetricSeries {
        private string valueField;
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
