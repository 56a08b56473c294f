namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineRuntimeInfo : DynamicData {
        
        private VirtualMachineDeviceRuntimeInfo[] deviceField;
        
        private ManagedObjectReference hostField;
        
        private VirtualMachineConnectionState connectionStateField;
        
        private VirtualMachinePowerState powerStateField;
        
        private VirtualMachineFaultToleranceState faultToleranceStateField;

        private bool faultToleranceStateFieldSpecified;
        
        private VirtualMachineRuntimeInfoDasProtectionState dasVmProtectionField;
        
        private bool toolsInstallerMountedField;
        
        private System.DateTime suspendTimeField;
        
        private bool suspendTimeFieldSpecified;
        
        private System.DateTime bootTimeField;

        private bool bootTimeFieldSpecified;
        
        private long suspendIntervalField;

        private bool suspendIntervalFieldSpecified;
        
        private VirtualMachineQuestionInfo questionField;
        
        private long memoryOverheadField;

        private bool memoryOverheadFieldSpecified;
        
        private int maxCpuUsageField;

        private bool maxCpuUsageFieldSpecified;
        
        private int maxMemoryUsageField;

        private bool maxMemoryUsageFieldSpecified;
        
        private int numMksConnectionsField;
        
        private VirtualMachineRecordReplayState recordReplayStateField;

        private bool recordReplayStateFieldSpecified;
        
        private bool cleanPowerOffField;

        private bool cleanPowerOffFieldSpecified;
        
        private string needSecondaryReasonField;
        
        private bool onlineStandbyField;

        private bool onlineStandbyFieldSpecified;
        
        private string minRequiredEVCModeKeyField;
        
        private bool consolidationNeededField;

        private bool consolidationNeededFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("device")]
        public VirtualMachineDeviceRuntimeInfo[] device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        public ManagedObjectReference host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        public VirtualMachineConnectionState connectionState {
            get {
                return this.connectionStateField;
            }
            set {
                this.connectionStateField = value;
            }
        }
        
        public VirtualMachinePowerState powerState {
            get {
                return this.powerStateField;
            }
            set {
                this.powerStateField = value;
            }
        }
        
        public VirtualMachineFaultToleranceState faultToleranceState {
            get {
                return this.faultToleranceStateField;
            }
            set {
                this.faultToleranceStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faultToleranceStateSpecified {
            get {
                return this.faultToleranceStateFieldSpecified;
            }
            set {
                this.faultToleranceStateFieldSpecified = value;
            }
        }
        
        public VirtualMachineRuntimeInfoDasProtectionState dasVmProtection {
            get {
                return this.dasVmProtectionField;
            }
            set {
                this.dasVmProtectionField = value;
            }
        }
        
        public bool toolsInstallerMounted {
            get {
                return this.toolsInstallerMountedField;
            }
            set {
                this.toolsInstallerMountedField = value;
            }
        }
        
        public System.DateTime suspendTime {
            get {
                return this.suspendTimeField;
            }
            set {
                this.suspendTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool suspendTimeSpecified {
            get {
                return this.suspendTimeFieldSpecified;
            }
            set {
                this.suspendTimeFieldSpecified = value;
            }
        }
        
        public System.DateTime bootTime {
            get {
                return this.bootTimeField;
            }
            set {
                this.bootTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bootTimeSpecified {
            get {
                return this.bootTimeFieldSpecified;
            }
            set {
                this.bootTimeFieldSpecified = value;
            }
        }
        
        public long suspendInterval {
            get {
                return this.suspendIntervalField;
            }
            set {
                this.suspendIntervalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool suspendIntervalSpecified {
            get {
                return this.suspendIntervalFieldSpecified;
            }
            set {
                this.suspendIntervalFieldSpecified = value;
            }
        }
        
        public VirtualMachineQuestionInfo question {
            get {
                return this.questionField;
            }
            set {
                this.questionField = value;
            }
        }
        
        public long memoryOverhead {
            get {
                return this.memoryOverheadField;
            }
            set {
                this.memoryOverheadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memoryOverheadSpecified {
            get {
                return this.memoryOverheadFieldSpecified;
            }
            set {
                this.memoryOverheadFieldSpecified = value;
            }
        }
        
        public int maxCpuUsage {
            get {
                return this.maxCpuUsageField;
            }
            set {
                this.maxCpuUsageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxCpuUsageSpecified {
            get {
                return this.maxCpuUsageFieldSpecified;
            }
            set {
                this.maxCpuUsageFieldSpecified = value;
            }
        }
        
        public int maxMemoryUsage {
            get {
                return this.maxMemoryUsageField;
            }
            set {
                this.maxMemoryUsageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxMemoryUsageSpecified {
            get {
                return this.maxMemoryUsageFieldSpecified;
            }
            set {
                this.maxMemoryUsageFieldSpecified = value;
            }
        }
        
        public int numMksConnections {
            get {
                return this.numMksConnectionsField;
            }
            set {
                this.numMksConnectionsField = value;
            }
        }
        
        public VirtualMachineRecordReplayState recordReplayState {
            get {
                return this.recordReplayStateField;
            }
            set {
                this.recordReplayStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordReplayStateSpecified {
            get {
                return this.recordReplayStateFieldSpecified;
            }
            set {
                this.recordReplayStateFieldSpecified = value;
            }
        }
        
        public bool cleanPowerOff {
            get {
                return this.cleanPowerOffField;
            }
            set {
                this.cleanPowerOffField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cleanPowerOffSpecified {
            get {
                return this.cleanPowerOffFieldSpecified;
            }
            set {
                this.cleanPowerOffFieldSpecified = value;
            }
        }
        
        public string needSecondaryReason {
            get {
                return this.needSecondaryReasonField;
            }
            set {
                this.needSecondaryReasonField = value;
            }
        }
        
        public bool onlineStandby {
            get {
                return this.onlineStandbyField;
            }
            set {
                this.onlineStandbyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool onlineStandbySpecified {
            get {
                return this.onlineStandbyFieldSpecified;
            }
            set {
                this.onlineStandbyFieldSpecified = value;
            }
        }
        
        public string minRequiredEVCModeKey {
            get {
                return this.minRequiredEVCModeKeyField;
            }
            set {
                this.minRequiredEVCModeKeyField = value;
            }
        }
        
        public bool consolidationNeeded {
            get {
                return this.consolidationNeededField;
            }
            set {
                this.consolidationNeededField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool consolidationNeededSpecified {
            get {
                return this.consolidationNeededFieldSpecified;
            }
            set {
                this.consolidationNeededFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VirtualMachineDeviceRuntimeInfoVirtualEthernetCardRuntimeState))]
    public partial class VirtualMachineDeviceRuntimeInfoDeviceRuntimeState : DynamicData {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineDeviceRuntimeInfo : DynamicData {
        
        private VirtualMachineDeviceRuntimeInfoDeviceRuntimeState runtimeStateField;
        
        private int keyField;
        
        public VirtualMachineDeviceRuntimeInfoDeviceRuntimeState runtimeState {
            get {
                return this.runtimeStateField;
            }
            set {
                this.runtimeStateField = value;
            }
        }
        
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineDeviceRuntimeInfoVirtualEthernetCardRuntimeState : VirtualMachineDeviceRuntimeInfoDeviceRuntimeState {
        
        private bool vmDirectPathGen2ActiveField;
        
        private string[] vmDirectPathGen2InactiveReasonVmField;
        
        private string[] vmDirectPathGen2InactiveReasonOtherField;
        
        private string vmDirectPathGen2InactiveReasonExtendedField;
        
        public bool vmDirectPathGen2Active {
            get {
                return this.vmDirectPathGen2ActiveField;
            }
            set {
                this.vmDirectPathGen2ActiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("vmDirectPathGen2InactiveReasonVm")]
        public string[] vmDirectPathGen2InactiveReasonVm {
            get {
                return this.vmDirectPathGen2InactiveReasonVmField;
            }
            set {
                this.vmDirectPathGen2InactiveReasonVmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("vmDirectPathGen2InactiveReasonOther")]
        public string[] vmDirectPathGen2InactiveReasonOther {
            get {
                return this.vmDirectPathGen2InactiveReasonOtherField;
            }
            set {
                this.vmDirectPathGen2InactiveReasonOtherField = value;
            }
        }
        
        public string vmDirectPathGen2InactiveReasonExtended {
            get {
                return this.vmDirectPathGen2InactiveReasonExtendedField;
            }
            set {
                this.vmDirectPathGen2InactiveReasonExtendedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineRuntimeInfoDasProtectionState : DynamicData {
        
        private bool dasProtectedField;
        
        public bool dasProtected {
            get {
                return this.dasProtectedField;
            }
            set {
                this.dasProtectedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineQuestionInfo : DynamicData {
        
        private string idField;
        
        private string textField;
        
        private ChoiceOption choiceField;
        
        private VirtualMachineMessage[] messageField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public ChoiceOption choice {
            get {
                return this.choiceField;
            }
            set {
                this.choiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message")]
        public VirtualMachineMessage[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineGuestSummary : DynamicData {
        
        private string guestIdField;
        
        private string guestFullNameField;
        
        private VirtualMachineToolsStatus toolsStatusField;

        private bool toolsStatusFieldSpecified;
        
        private string toolsVersionStatusField;
        
        private string toolsRunningStatusField;
        
        private string hostNameField;
        
        private string ipAddressField;
        
        private string[] ipListField;
        
        public string guestId {
            get {
                return this.guestIdField;
            }
            set {
                this.guestIdField = value;
            }
        }
        
        public string guestFullName {
            get {
                return this.guestFullNameField;
            }
            set {
                this.guestFullNameField = value;
            }
        }
        
        public VirtualMachineToolsStatus toolsStatus {
            get {
                return this.toolsStatusField;
            }
            set {
                this.toolsStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool toolsStatusSpecified {
            get {
                return this.toolsStatusFieldSpecified;
            }
            set {
                this.toolsStatusFieldSpecified = value;
            }
        }
        
        public string toolsVersionStatus {
            get {
                return this.toolsVersionStatusField;
            }
            set {
                this.toolsVersionStatusField = value;
            }
        }
        
        public string toolsRunningStatus {
            get {
                return this.toolsRunningStatusField;
            }
            set {
                this.toolsRunningStatusField = value;
            }
        }
        
        public string hostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }
        
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ipList")]
        public string[] ipList {
            get {
                return this.ipListField;
            }
            set {
                this.ipListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineConfigSummary : DynamicData {
        
        private string nameField;
        
        private bool templateField;
        
        private string vmPathNameField;
        
        private int memorySizeMBField;

        private bool memorySizeMBFieldSpecified;
        
        private int cpuReservationField;

        private bool cpuReservationFieldSpecified;
        
        private int memoryReservationField;

        private bool memoryReservationFieldSpecified;
        
        private int numCpuField;

        private bool numCpuFieldSpecified;
        
        private int numEthernetCardsField;

        private bool numEthernetCardsFieldSpecified;
        
        private int numVirtualDisksField;

        private bool numVirtualDisksFieldSpecified;
        
        private string uuidField;
        
        private string instanceUuidField;
        
        private string guestIdField;
        
        private string guestFullNameField;
        
        private string annotationField;
        
        private VAppProductInfo productField;
        
        private bool installBootRequiredField;

        private bool installBootRequiredFieldSpecified;
        
        private FaultToleranceConfigInfo ftInfoField;
        
        private string managedByField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        public string vmPathName {
            get {
                return this.vmPathNameField;
            }
            set {
                this.vmPathNameField = value;
            }
        }
        
        public int memorySizeMB {
            get {
                return this.memorySizeMBField;
            }
            set {
                this.memorySizeMBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memorySizeMBSpecified {
            get {
                return this.memorySizeMBFieldSpecified;
            }
            set {
                this.memorySizeMBFieldSpecified = value;
            }
        }
        
        public int cpuReservation {
            get {
                return this.cpuReservationField;
            }
            set {
                this.cpuReservationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cpuReservationSpecified {
            get {
                return this.cpuReservationFieldSpecified;
            }
            set {
                this.cpuReservationFieldSpecified = value;
            }
        }
        
        public int memoryReservation {
            get {
                return this.memoryReservationField;
            }
            set {
                this.memoryReservationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool memoryReservationSpecified {
            get {
                return this.memoryReservationFieldSpecified;
            }
            set {
                this.memoryReservationFieldSpecified = value;
            }
        }
        
        public int numCpu {
            get {
                return this.numCpuField;
            }
            set {
                this.numCpuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numCpuSpecified {
            get {
                return this.numCpuFieldSpecified;
            }
            set {
                this.numCpuFieldSpecified = value;
            }
        }
        
        public int numEthernetCards {
            get {
                return this.numEthernetCardsField;
            }
            set {
                this.numEthernetCardsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numEthernetCardsSpecified {
            get {
                return this.numEthernetCardsFieldSpecified;
            }
            set {
                this.numEthernetCardsFieldSpecified = value;
            }
        }
        
        public int numVirtualDisks {
            get {
                return this.numVirtualDisksField;
            }
            set {
                this.numVirtualDisksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numVirtualDisksSpecified {
            get {
                return this.numVirtualDisksFieldSpecified;
            }
            set {
                this.numVirtualDisksFieldSpecified = value;
            }
        }
        
        public string uuid {
            get {
                return this.uuidField;
            }
            set {
                this.uuidField = value;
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
        
        public string guestId {
            get {
                return this.guestIdField;
            }
            set {
                this.guestIdField = value;
            }
        }
        
        public string guestFullName {
            get {
                return this.guestFullNameField;
            }
            set {
                this.guestFullNameField = value;
            }
        }
        
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                this.annotationField = value;
            }
        }
        
        public VAppProductInfo product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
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
        
        public FaultToleranceConfigInfo ftInfo {
            get {
                return this.ftInfoField;
            }
            set {
                this.ftInfoField = value;
            }
        }
        
        public string managedBy {
            get {
                return this.managedByField;
            }
            set {
                this.managedByField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineStorageSummary : DynamicData {
        
        private long committedField;
        
        private long uncommittedField;
        
        private long unsharedField;
        
        private System.DateTime timestampField;
        
        public long committed {
            get {
                return this.committedField;
            }
            set {
                this.committedField = value;
            }
        }
        
        public long uncommitted {
            get {
                return this.uncommittedField;
            }
            set {
                this.uncommittedField = value;
            }
        }
        
        public long unshared {
            get {
                return this.unsharedField;
            }
            set {
                this.unsharedField = value;
            }
        }
        
        public System.DateTime timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineQuickStats : DynamicData {
        
        private int overallCpuUsageField;

        private bool overallCpuUsageFieldSpecified;
        
        private int overallCpuDemandField;

        private bool overallCpuDemandFieldSpecified;
        
        private int guestMemoryUsageField;

        private bool guestMemoryUsageFieldSpecified;
        
        private int hostMemoryUsageField;

        private bool hostMemoryUsageFieldSpecified;
        
        private ManagedEntityStatus guestHeartbeatStatusField;
        
        private int distributedCpuEntitlementField;

        private bool distributedCpuEntitlementFieldSpecified;
        
        private int distributedMemoryEntitlementField;

        private bool distributedMemoryEntitlementFieldSpecified;
        
        private int staticCpuEntitlementField;

        private bool staticCpuEntitlementFieldSpecified;
        
        private int staticMemoryEntitlementField;

        private bool staticMemoryEntitlementFieldSpecified;
        
        private int privateMemoryField;

        private bool privateMemoryFieldSpecified;
        
        private int sharedMemoryField;

        private bool sharedMemoryFieldSpecified;
        
        private int swappedMemoryField;

        private bool swappedMemoryFieldSpecified;
        
        private int balloonedMemoryField;

        private bool balloonedMemoryFieldSpecified;
        
        private int consumedOverheadMemoryField;

        private bool consumedOverheadMemoryFieldSpecified;
        
        private int ftLogBandwidthField;

        private bool ftLogBandwidthFieldSpecified;
        
        private int ftSecondaryLatencyField;

        private bool ftSecondaryLatencyFieldSpecified;
        
        private ManagedEntityStatus ftLatencyStatusField;

        private bool ftLatencyStatusFieldSpecified;
        
        private long compressedMemoryField;

        private bool compressedMemoryFieldSpecified;
        
        private int uptimeSecondsField;

        private bool uptimeSecondsFieldSpecified;
        
        private long ssdSwappedMemoryField;

        private bool ssdSwappedMemoryFieldSpecified;
        
        public int overallCpuUsage {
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
        
        public int overallCpuDemand {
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
        
        public int guestMemoryUsage {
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
        
        public int hostMemoryUsage {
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
        
        public ManagedEntityStatus guestHeartbeatStatus {
            get {
                return this.guestHeartbeatStatusField;
            }
            set {
                this.guestHeartbeatStatusField = value;
            }
        }
        
        public int distributedCpuEntitlement {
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
        
        public int distributedMemoryEntitlement {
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
        
        public int privateMemory {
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
        
        public int sharedMemory {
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
        
        public int swappedMemory {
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
        
        public int balloonedMemory {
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
        
        public int consumedOverheadMemory {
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
        
        public int ftLogBandwidth {
            get {
                return this.ftLogBandwidthField;
            }
            set {
                this.ftLogBandwidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ftLogBandwidthSpecified {
            get {
                return this.ftLogBandwidthFieldSpecified;
            }
            set {
                this.ftLogBandwidthFieldSpecified = value;
            }
        }
        
        public int ftSecondaryLatency {
            get {
                return this.ftSecondaryLatencyField;
            }
            set {
                this.ftSecondaryLatencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ftSecondaryLatencySpecified {
            get {
                return this.ftSecondaryLatencyFieldSpecified;
            }
            set {
                this.ftSecondaryLatencyFieldSpecified = value;
            }
        }
        
        public ManagedEntityStatus ftLatencyStatus {
            get {
                return this.ftLatencyStatusField;
            }
            set {
                this.ftLatencyStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ftLatencyStatusSpecified {
            get {
                return this.ftLatencyStatusFieldSpecified;
            }
            set {
                this.ftLatencyStatusFieldSpecified = value;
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
        
        public int uptimeSeconds {
            get {
                return this.uptimeSecondsField;
            }
            set {
                this.uptimeSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool uptimeSecondsSpecified {
            get {
                return this.uptimeSecondsFieldSpecified;
            }
            set {
                this.uptimeSecondsFieldSpecified = value;
            }
        }
        
        public long ssdSwappedMemory {
            get {
                return this.ssdSwappedMemoryField;
            }
            set {
                this.ssdSwappedMemoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ssdSwappedMemorySpecified {
            get {
                return this.ssdSwappedMemoryFieldSpecified;
            }
            set {
                this.ssdSwappedMemoryFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomFieldStringValue))]
    public partial class CustomFieldValue : DynamicData {
        
        private int keyField;
        
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomFieldStringValue : CustomFieldValue {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VirtualMachineSoundInfo : VirtualMachineTargetInfo {
    }
}
