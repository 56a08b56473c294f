// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class ConfigTarget : DynamicData
   {
      public VirtualMachineCdromInfo[] CdRom { get; set; }
      public VirtualMachineDatastoreInfo[] Datastore { get; set; }
      public DistributedVirtualPortgroupInfo[] DistributedVirtualPortgroup { get; set; }
      public DistributedVirtualSwitchInfo[] DistributedVirtualSwitch { get; set; }
      public int MaxMemMBOptimalPerf { get; set; }
      public VirtualMachineNetworkInfo[] Network { get; set; }
      public int? NumCpuCores { get; set; }
      public int NumCpus { get; set; }
      public int? NumNumaNodes { get; set; }
      public VirtualMachinePciPassthroughInfo[] PciPassthrough { get; set; }
      public VirtualMachineScsiPassthroughInfo[] ScsiPassthrough { get; set; }
   }
   public class GuestAuthentication : DynamicData { }
   public class GuestDiskInfo : DynamicData
   {
      public long? Capacity { get; set; }
      public string DiskPath { get; set; }
      public long? FreeSpace { get; set; }
   }
   public class GuestFileAttributes : DynamicData { }
   public class GuestFileInfo : DynamicData
   {
      public string Path { get; set; }
      public string Type { get; set; }
   }
   public class GuestInfo : DynamicData
   {
      public GuestDiskInfo[] Disk { get; set; }
      public string GuestFamily { get; set; }
      public string GuestFullName { get; set; }
      public string GuestId { get; set; }
      public bool? GuestOperationsReady { get; set; }
      public string GuestState { get; set; }
      public string HostName { get; set; }
      public string IpAddress { get; set; }
      public GuestNicInfo[] Net { get; set; }
      public GuestScreenInfo Screen { get; set; }
      public string ToolsRunningStatus { get; set; }
      public VirtualMachineToolsStatus? ToolsStatus { get; set; }
      public string ToolsVersionStatus { get; set; }
   }
   public class GuestListFileInfo : DynamicData
   {
      public GuestFileInfo[] Files { get; set; }
      public int Remaining { get; set; }
   }
   public class GuestNicInfo : DynamicData
   {
      public bool Connected { get; set; }
      public int DeviceConfigId { get; set; }
      public string[] IpAddress { get; set; }
      public string MacAddress { get; set; }
      public string Network { get; set; }
   }
   public class GuestOsDescriptor : DynamicData
   {
      public string FullName { get; set; }
      public string Id { get; set; }
      public int RecommendedDiskSizeMB { get; set; }
      public string RecommendedEthernetCard { get; set; }
      public int RecommendedMemMB { get; set; }
      public string RecommendedSCSIController { get; set; }
      public string[] SupportedDiskControllerList { get; set; }
      public string[] SupportedEthernetCard { get; set; }
      public int SupportedMaxCPUs { get; set; }
      public int SupportedMaxMemMB { get; set; }
   }
   public class GuestPosixFileAttributes : GuestFileAttributes
   {
      public int Permissions { get; set; }
   }
   public class GuestProcessInfo : DynamicData
   {
      public System.DateTime? EndTime { get; set; }
      public int? ExitCode { get; set; }
   }
   public class GuestProgramSpec : DynamicData
   {
      public string Arguments { get; set; }
      public string ProgramPath { get; set; }
   }
   public class GuestScreenInfo : DynamicData
   {
      public int Height { get; set; }
      public int Width { get; set; }
   }
   public class GuestWindowsFileAttributes : GuestFileAttributes
   {
      public bool ReadOnly { get; set; }
   }
   public class NamePasswordAuthentication : GuestAuthentication
   {
      public string Password { get; set; }
      public string Username { get; set; }
   }
   public class SSPIAuthentication : GuestAuthentication
   {
      public string SspiToken { get; set; }
   }
   public class VirtualBusLogicController : VirtualSCSIController { }
   public class VirtualCdrom : VirtualDevice { }
   public class VirtualCdromAtapiBackingInfo : VirtualDeviceDeviceBackingInfo { }
   public class VirtualCdromIsoBackingInfo : VirtualDeviceFileBackingInfo { }
   public class VirtualCdromRemoteAtapiBackingInfo : VirtualDeviceRemoteDeviceBackingInfo { }
   public class VirtualCdromRemotePassthroughBackingInfo : VirtualDeviceRemoteDeviceBackingInfo
   {
      public bool Exclusive { get; set; }
   }
   public class VirtualController : VirtualDevice
   {
      public int BusNumber { get; set; }
      public int[] Device { get; set; }
   }
   public class VirtualDevice : DynamicData
   {
      public VirtualDeviceBackingInfo Backing { get; set; }
      public VirtualDeviceConnectInfo Connectable { get; set; }
      public int? ControllerKey { get; set; }
      public Description DeviceInfo { get; set; }
      public int Key { get; set; }
      public int? UnitNumber { get; set; }
   }
   public class VirtualDeviceBackingInfo : DynamicData { }
   public class VirtualDeviceBackingOption : DynamicData { }
   public class VirtualDeviceConfigSpec : DynamicData
   {
      public VirtualDevice Device { get; set; }
      public VirtualDeviceConfigSpecFileOperation? FileOperation { get; set; }
      public VirtualDeviceConfigSpecOperation? Operation { get; set; }
   }
   public class VirtualDeviceConnectInfo : DynamicData
   {
      public bool AllowGuestControl { get; set; }
      public bool Connected { get; set; }
      public bool StartConnected { get; set; }
   }
   public class VirtualDeviceDeviceBackingInfo : VirtualDeviceBackingInfo
   {
      public string DeviceName { get; set; }
   }
   public class VirtualDeviceFileBackingInfo : VirtualDeviceBackingInfo
   {
      public ManagedObjectReference Datastore { get; set; }
      public string FileName { get; set; }
   }
   public class VirtualDeviceOption : DynamicData { }
   public class VirtualDeviceRemoteDeviceBackingInfo : VirtualDeviceBackingInfo
   {
      public string DeviceName { get; set; }
   }
   public class VirtualDisk : VirtualDevice
   {
      public long CapacityInKB { get; set; }
      public SharesInfo Shares { get; set; }
      public StorageIOAllocationInfo StorageIOAllocation { get; set; }
   }
   public class VirtualDiskAntiAffinityRuleSpec : ClusterRuleInfo
   {
      public int[] DiskId { get; set; }
   }
   public class VirtualDiskConfigSpec : DynamicData { }
   public class VirtualDiskFlatVer1BackingInfo : VirtualDeviceFileBackingInfo
   {
      public string DiskMode { get; set; }
      public VirtualDiskFlatVer1BackingInfo Parent { get; set; }
      public bool? Split { get; set; }
   }
   public class VirtualDiskFlatVer2BackingInfo : VirtualDeviceFileBackingInfo
   {
      public string DiskMode { get; set; }
      public bool? EagerlyScrub { get; set; }
      public VirtualDiskFlatVer2BackingInfo Parent { get; set; }
      public bool? Split { get; set; }
      public bool? ThinProvisioned { get; set; }
      public bool WriteThrough { get; set; }
   }
   public class VirtualDiskFlatVer2BackingOption : VirtualDeviceBackingOption
   {
      public bool Growable { get; set; }
      public bool HotGrowable { get; set; }
   }
   public class VirtualDiskOption : VirtualDeviceOption
   {
      public VirtualDeviceBackingOption[] BackingOption { get; set; }
      public string ControllerType { get; set; }
   }
   public class VirtualDiskRawDiskMappingVer1BackingInfo : VirtualDeviceFileBackingInfo
   {
      public string CompatibilityMode { get; set; }
      public string DeviceName { get; set; }
      public string DiskMode { get; set; }
      public string LunUuid { get; set; }
      public VirtualDiskRawDiskMappingVer1BackingInfo Parent { get; set; }
   }
   public class VirtualDiskRawDiskVer2BackingInfo : VirtualDeviceDeviceBackingInfo
   {
      public string DescriptorFileName { get; set; }
   }
   public class VirtualDiskSparseVer1BackingInfo : VirtualDeviceFileBackingInfo
   {
      public VirtualDiskSparseVer1BackingInfo Parent { get; set; }
   }
   public class VirtualDiskSparseVer2BackingInfo : VirtualDeviceFileBackingInfo
   {
      public VirtualDiskSparseVer2BackingInfo Parent { get; set; }
   }
   public class VirtualDiskSparseVer2BackingOption : VirtualDeviceBackingOption
   {
      public bool Growable { get; set; }
      public bool HotGrowable { get; set; }
   }
   public class VirtualDiskSpec : DynamicData
   {
      public string AdapterType { get; set; }
      public string DiskType { get; set; }
   }
   public class VirtualE1000 : VirtualEthernetCard { }
   public class VirtualEthernetCard : VirtualDevice
   {
      public string AddressType { get; set; }
      public string MacAddress { get; set; }
      public bool? WakeOnLanEnabled { get; set; }
   }
   public class VirtualEthernetCardDistributedVirtualPortBackingInfo : VirtualDeviceBackingInfo
   {
      public DistributedVirtualSwitchPortConnection Port { get; set; }
   }
   public class VirtualEthernetCardNetworkBackingInfo : VirtualDeviceDeviceBackingInfo
   {
      public ManagedObjectReference Network { get; set; }
   }
   public class VirtualFloppy : VirtualDevice { }
   public class VirtualFloppyDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
   public class VirtualFloppyImageBackingInfo : VirtualDeviceFileBackingInfo { }
   public class VirtualFloppyRemoteDeviceBackingInfo : VirtualDeviceRemoteDeviceBackingInfo { }
   public class VirtualHardware : DynamicData
   {
      public VirtualDevice[] Device { get; set; }
      public int MemoryMB { get; set; }
      public int? NumCoresPerSocket { get; set; }
      public int NumCPU { get; set; }
   }
   public class VirtualHardwareOption : DynamicData
   {
      public VirtualDeviceOption[] VirtualDeviceOption { get; set; }
   }
   public class VirtualIDEController : VirtualController { }
   public class VirtualLsiLogicController : VirtualSCSIController { }
   public class VirtualLsiLogicSASController : VirtualSCSIController { }
   public class VirtualMachineAffinityInfo : DynamicData
   {
      public int[] AffinitySet { get; set; }
   }
   public class VirtualMachineCdromInfo : DynamicData
   {
      public string Name { get; set; }
   }
   public class VirtualMachineCloneSpec : DynamicData
   {
      public VirtualMachineConfigSpec Config { get; set; }
      public CustomizationSpec Customization { get; set; }
      public VirtualMachineRelocateSpec Location { get; set; }
      public ManagedObjectReference Snapshot { get; set; }
      public bool Template { get; set; }
   }
   public class VirtualMachineConfigInfo : DynamicData
   {
      public string Annotation { get; set; }
      public string ChangeVersion { get; set; }
      public VirtualMachineAffinityInfo CpuAffinity { get; set; }
      public ResourceAllocationInfo CpuAllocation { get; set; }
      public OptionValue[] ExtraConfig { get; set; }
      public VirtualMachineFileInfo Files { get; set; }
      public VirtualMachineFlagInfo Flags { get; set; }
      public string GuestId { get; set; }
      public VirtualHardware Hardware { get; set; }
      public string InstanceUuid { get; set; }
      public ResourceAllocationInfo MemoryAllocation { get; set; }
      public string Name { get; set; }
      public string SwapPlacement { get; set; }
      public bool Template { get; set; }
      public string Uuid { get; set; }
      public string Version { get; set; }
   }
   public class VirtualMachineConfigOption : DynamicData
   {
      public VirtualDevice[] DefaultDevice { get; set; }
      public string Description { get; set; }
      public int GuestOSDefaultIndex { get; set; }
      public GuestOsDescriptor[] GuestOSDescriptor { get; set; }
      public VirtualHardwareOption HardwareOptions { get; set; }
      public string Version { get; set; }
   }
   public class VirtualMachineConfigSpec : DynamicData
   {
      public string AlternateGuestName { get; set; }
      public string Annotation { get; set; }
      public VirtualMachineAffinityInfo CpuAffinity { get; set; }
      public ResourceAllocationInfo CpuAllocation { get; set; }
      public VirtualDeviceConfigSpec[] DeviceChange { get; set; }
      public OptionValue[] ExtraConfig { get; set; }
      public VirtualMachineFileInfo Files { get; set; }
      public VirtualMachineFlagInfo Flags { get; set; }
      public string GuestId { get; set; }
      public ResourceAllocationInfo MemoryAllocation { get; set; }
      public long? MemoryMB { get; set; }
      public string Name { get; set; }
      public int? NumCPUs { get; set; }
      public string SwapPlacement { get; set; }
      public string Version { get; set; }
   }
   public class VirtualMachineConfigSummary : DynamicData
   {
      public string Annotation { get; set; }
      public FaultToleranceConfigInfo FtInfo { get; set; }
      public string GuestFullName { get; set; }
      public string GuestId { get; set; }
      public string InstanceUuid { get; set; }
      public int? MemorySizeMB { get; set; }
      public string Name { get; set; }
      public int? NumCpu { get; set; }
      public int? NumEthernetCards { get; set; }
      public int? NumVirtualDisks { get; set; }
      public bool Template { get; set; }
      public string Uuid { get; set; }
      public string VmPathName { get; set; }
   }
   public class VirtualMachineDatastoreInfo : DynamicData
   {
      public DatastoreSummary Datastore { get; set; }
      public long MaxFileSize { get; set; }
      public string Mode { get; set; }
      public string Name { get; set; }
   }
   public class VirtualMachineFileLayout : DynamicData
   {
      public VirtualMachineFileLayoutSnapshotLayout[] Snapshot { get; set; }
   }
   public class VirtualMachineFileLayoutEx : DynamicData
   {
      public VirtualMachineFileLayoutExDiskLayout[] Disk { get; set; }
      public VirtualMachineFileLayoutExFileInfo[] File { get; set; }
      public VirtualMachineFileLayoutExSnapshotLayout[] Snapshot { get; set; }
      public System.DateTime Timestamp { get; set; }
   }
   public class VirtualMachineFileLayoutExDiskLayout : DynamicData
   {
      public VirtualMachineFileLayoutExDiskUnit[] Chain { get; set; }
   }
   public class VirtualMachineFileLayoutExDiskUnit : DynamicData
   {
      public int[] FileKey { get; set; }
   }
   public class VirtualMachineFileLayoutExSnapshotLayout : DynamicData
   {
      public int DataKey { get; set; }
      public VirtualMachineFileLayoutExDiskLayout[] Disk { get; set; }
      public ManagedObjectReference Key { get; set; }
   }
   public class VirtualMachineFileLayoutSnapshotLayout : DynamicData
   {
      public ManagedObjectReference Key { get; set; }
      public string[] SnapshotFile { get; set; }
   }
   public class VirtualMachineFlagInfo : DynamicData
   {
      public string HtSharing { get; set; }
   }
   public class VirtualMachineGuestSummary : DynamicData
   {
      public string GuestFullName { get; set; }
      public string GuestId { get; set; }
      public string HostName { get; set; }
      public string IpAddress { get; set; }
      public VirtualMachineToolsStatus? ToolsStatus { get; set; }
   }
   public class VirtualMachineNetworkInfo : DynamicData
   {
      public string Name { get; set; }
      public NetworkSummary Network { get; set; }
   }
   public class VirtualMachinePciPassthroughInfo : DynamicData
   {
      public HostPciDevice PciDevice { get; set; }
      public string SystemId { get; set; }
   }
   public class VirtualMachineQuickStats : DynamicData
   {
      public int? GuestMemoryUsage { get; set; }
      public int? OverallCpuUsage { get; set; }
   }
   public class VirtualMachineQuestionInfo : DynamicData
   {
      public ChoiceOption Choice { get; set; }
      public string Id { get; set; }
      public string Text { get; set; }
   }
   public class VirtualMachineRelocateSpec : DynamicData
   {
      public ManagedObjectReference Datastore { get; set; }
      public VirtualMachineRelocateSpecDiskLocator[] Disk { get; set; }
      public string DiskMoveType { get; set; }
      public ManagedObjectReference Host { get; set; }
      public ManagedObjectReference Pool { get; set; }
      public VirtualMachineRelocateTransformation? Transform { get; set; }
   }
   public class VirtualMachineRelocateSpecDiskLocator : DynamicData
   {
      public ManagedObjectReference Datastore { get; set; }
      public VirtualDeviceBackingInfo DiskBackingInfo { get; set; }
      public int DiskId { get; set; }
   }
   public class VirtualMachineRuntimeInfo : DynamicData
   {
      public System.DateTime? BootTime { get; set; }
      public VirtualMachineConnectionState ConnectionState { get; set; }
      public ManagedObjectReference Host { get; set; }
      public VirtualMachinePowerState PowerState { get; set; }
      public VirtualMachineQuestionInfo Question { get; set; }
      public bool ToolsInstallerMounted { get; set; }
   }
   public class VirtualMachineScsiPassthroughInfo : DynamicData
   {
      public string Name { get; set; }
      public int PhysicalUnitNumber { get; set; }
      public string ScsiClass { get; set; }
      public string Vendor { get; set; }
   }
   public class VirtualMachineSnapshotInfo : DynamicData
   {
      public ManagedObjectReference CurrentSnapshot { get; set; }
      public VirtualMachineSnapshotTree[] RootSnapshotList { get; set; }
   }
   public class VirtualMachineSnapshotTree : DynamicData
   {
      public VirtualMachineSnapshotTree[] ChildSnapshotList { get; set; }
      public System.DateTime CreateTime { get; set; }
      public string Description { get; set; }
      public int? Id { get; set; }
      public string Name { get; set; }
      public bool Quiesced { get; set; }
      public bool? ReplaySupported { get; set; }
      public ManagedObjectReference Snapshot { get; set; }
      public VirtualMachinePowerState State { get; set; }
      public ManagedObjectReference Vm { get; set; }
   }
   public class VirtualMachineStorageInfo : DynamicData { }
   public class VirtualMachineStorageSummary : DynamicData
   {
      public long Committed { get; set; }
      public System.DateTime Timestamp { get; set; }
      public long Uncommitted { get; set; }
      public long Unshared { get; set; }
   }
   public class VirtualMachineSummary : DynamicData
   {
      public VirtualMachineConfigSummary Config { get; set; }
      public VirtualMachineGuestSummary Guest { get; set; }
      public ManagedEntityStatus OverallStatus { get; set; }
      public VirtualMachineQuickStats QuickStats { get; set; }
      public VirtualMachineRuntimeInfo Runtime { get; set; }
      public VirtualMachineStorageSummary Storage { get; set; }
      public ManagedObjectReference Vm { get; set; }
   }
   public class VirtualPCIPassthrough : VirtualDevice { }
   public class VirtualPCIPassthroughDeviceBackingInfo : VirtualDeviceDeviceBackingInfo
   {
      public string DeviceId { get; set; }
      public string Id { get; set; }
      public string SystemId { get; set; }
      public short VendorId { get; set; }
   }
   public class VirtualPCNet32 : VirtualEthernetCard { }
   public class VirtualSCSIController : VirtualController
   {
      public bool? HotAddRemove { get; set; }
      public int? ScsiCtlrUnitNumber { get; set; }
      public VirtualSCSISharing SharedBus { get; set; }
   }
   public class VirtualSCSIPassthrough : VirtualDevice { }
   public class VirtualSCSIPassthroughDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
   public class VirtualUSB : VirtualDevice { }
   public class VirtualUSBController : VirtualController { }
   public class VirtualVmxnet : VirtualEthernetCard { }
   public class VirtualVmxnet2 : VirtualVmxnet { }
   public class VirtualVmxnet3 : VirtualVmxnet { }
}
