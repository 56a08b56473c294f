// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   /// <summary>
   /// Declares cluster, DRS, HA, OVF import, storage-placement and resource-allocation data shapes
   /// as DynamicData subclasses holding only auto-properties, with no constructors, checks or
   /// defaults. Each Spec class pairs with a matching Info class: the *VmConfigSpec and RuleSpec
   /// types wrap an Info object together with an ArrayUpdateOperation, and RemoveKey is typed
   /// object in ClusterRuleSpec and StorageDrsOptionSpec. Nullable value types such as bool? and
   /// int? stay null when unset, so an absent value can be told apart from false or zero.
   /// Non-nullable ones, such as StorageDrsPodConfigInfo.Enabled, default to false or zero.
   /// </summary>
   public class ApplyStorageRecommendationResult : DynamicData
   {
      public ManagedObjectReference Vm { get; set; }
   }
   public class ClusterAction : Action
   {
      public ManagedObjectReference Target { get; set; }
      public string Type { get; set; }
   }
   public class ClusterAffinityRuleSpec : ClusterRuleInfo
   {
      public ManagedObjectReference[] Vm { get; set; }
   }
   public class ClusterAntiAffinityRuleSpec : ClusterRuleInfo
   {
      public ManagedObjectReference[] Vm { get; set; }
   }
   public class ClusterConfigInfo : DynamicData
   {
      public ClusterDasConfigInfo DasConfig { get; set; }
      public ClusterDasVmConfigInfo[] DasVmConfig { get; set; }
      public ClusterDrsConfigInfo DrsConfig { get; set; }
      public ClusterDrsVmConfigInfo[] DrsVmConfig { get; set; }
      public ClusterRuleInfo[] Rule { get; set; }
   }
   public class ClusterConfigInfoEx : ComputeResourceConfigInfo
   {
      public ClusterDasConfigInfo DasConfig { get; set; }
      public ClusterDrsConfigInfo DrsConfig { get; set; }
      public ClusterGroupInfo[] Group { get; set; }
      public ClusterRuleInfo[] Rule { get; set; }
   }
   public class ClusterConfigSpec : DynamicData
   {
      public ClusterDasConfigInfo DasConfig { get; set; }
      public ClusterDasVmConfigSpec[] DasVmConfigSpec { get; set; }
      public ClusterDrsConfigInfo DrsConfig { get; set; }
      public ClusterDrsVmConfigSpec[] DrsVmConfigSpec { get; set; }
      public ClusterRuleSpec[] RulesSpec { get; set; }
   }
   public class ClusterConfigSpecEx : ComputeResourceConfigSpec
   {
      public ClusterDasConfigInfo DasConfig { get; set; }
      public ClusterDasVmConfigSpec[] DasVmConfigSpec { get; set; }
      public ClusterDrsConfigInfo DrsConfig { get; set; }
      public ClusterDrsVmConfigSpec[] DrsVmConfigSpec { get; set; }
      public string VmSwapPlacement { get; set; }
   }
   public class ClusterDasAamHostInfo : ClusterDasHostInfo
   {
      public string[] PrimaryHosts { get; set; }
   }
   public class ClusterDasAdvancedRuntimeInfo : DynamicData
   {
      public ClusterDasHostInfo DasHostInfo { get; set; }
   }
   public class ClusterDasConfigInfo : DynamicData
   {
      public bool? AdmissionControlEnabled { get; set; }
      public ClusterDasVmSettings DefaultVmSettings { get; set; }
      public bool? Enabled { get; set; }
      public int? FailoverLevel { get; set; }
      public OptionValue[] Option { get; set; }
   }
   public class ClusterDasFailoverLevelAdvancedRuntimeInfo : ClusterDasAdvancedRuntimeInfo
   {
      public ClusterDasFailoverLevelAdvancedRuntimeInfoSlotInfo SlotInfo { get; set; }
      public int? TotalSlots { get; set; }
      public int? UnreservedSlots { get; set; }
      public int? UsedSlots { get; set; }
   }
   public class ClusterDasFailoverLevelAdvancedRuntimeInfoSlotInfo : DynamicData
   {
      public int CpuMHz { get; set; }
      public int MemoryMB { get; set; }
      public int NumVcpus { get; set; }
   }
   public class ClusterDasFdmHostState : DynamicData
   {
      public string State { get; set; }
   }
   public class ClusterDasHostInfo : DynamicData { }
   public class ClusterDasVmConfigInfo : DynamicData
   {
      public ClusterDasVmSettings DasSettings { get; set; }
      public ManagedObjectReference Key { get; set; }
      public bool? PowerOffOnIsolation { get; set; }
      public DasVmPriority RestartPriority { get; set; }
   }
   public class ClusterDasVmConfigSpec : DynamicData
   {
      public ClusterDasVmConfigInfo Info { get; set; }
      public ArrayUpdateOperation Operation { get; set; }
   }
   public class ClusterDasVmSettings : DynamicData
   {
      public string IsolationResponse { get; set; }
      public string RestartPriority { get; set; }
   }
   public class ClusterDrsConfigInfo : DynamicData
   {
      public DrsBehavior? DefaultVmBehavior { get; set; }
      public bool? Enabled { get; set; }
      public OptionValue[] Option { get; set; }
      public int? VmotionRate { get; set; }
   }
   public class ClusterDrsFaults : DynamicData
   {
      public ClusterDrsFaultsFaultsByVm[] FaultsByVm { get; set; }
      public string Reason { get; set; }
   }
   public class ClusterDrsFaultsFaultsByVm : DynamicData
   {
      public LocalizedMethodFault[] Fault { get; set; }
   }
   public class ClusterDrsMigration : DynamicData
   {
      public ManagedObjectReference Destination { get; set; }
      public ManagedObjectReference Source { get; set; }
   }
   public class ClusterDrsVmConfigInfo : DynamicData
   {
      public DrsBehavior Behavior { get; set; }
      public bool? Enabled { get; set; }
      public ManagedObjectReference Key { get; set; }
   }
   public class ClusterDrsVmConfigSpec : DynamicData
   {
      public ClusterDrsVmConfigInfo Info { get; set; }
      public ArrayUpdateOperation Operation { get; set; }
      public ManagedObjectReference RemoveKey { get; set; }
   }
   public class ClusterGroupInfo : DynamicData
   {
      public string Name { get; set; }
   }
   public class ClusterHostGroup : ClusterGroupInfo
   {
      public ManagedObjectReference[] Host { get; set; }
   }
   public class ClusterHostPowerAction : ClusterAction
   {
      public HostPowerOperationType OperationType { get; set; }
   }
   public class ClusterInitialPlacementAction : ClusterAction
   {
      public ManagedObjectReference TargetHost { get; set; }
   }
   public class ClusterMigrationAction : ClusterAction
   {
      public ClusterDrsMigration DrsMigration { get; set; }
   }
   public class ClusterRecommendation : DynamicData
   {
      public ClusterAction[] Action { get; set; }
      public string Key { get; set; }
      public int Rating { get; set; }
      public string Reason { get; set; }
      public string ReasonText { get; set; }
      public ManagedObjectReference Target { get; set; }
      public System.DateTime Time { get; set; }
      public string Type { get; set; }
   }
   public class ClusterRuleInfo : DynamicData
   {
      public bool? Enabled { get; set; }
      public int? Key { get; set; }
      public bool? Mandatory { get; set; }
      public string Name { get; set; }
      public bool? UserCreated { get; set; }
   }
   public class ClusterRuleSpec : DynamicData
   {
      public ClusterRuleInfo Info { get; set; }
      public ArrayUpdateOperation Operation { get; set; }
      public object RemoveKey { get; set; }
   }
   public class ClusterVmGroup : ClusterGroupInfo
   {
      public ManagedObjectReference[] Vm { get; set; }
   }
   public class ClusterVmHostRuleInfo : ClusterRuleInfo
   {
      public string AffineHostGroupName { get; set; }
      public string AntiAffineHostGroupName { get; set; }
      public string VmGroupName { get; set; }
   }
   public class ComputeResourceConfigInfo : DynamicData
   {
      public string VmSwapPlacement { get; set; }
   }
   public class ComputeResourceConfigSpec : DynamicData { }
   public class HttpNfcLeaseDeviceUrl : DynamicData
   {
      public bool? Disk { get; set; }
      public string ImportKey { get; set; }
      public string Key { get; set; }
      public string Url { get; set; }
   }
   public class HttpNfcLeaseInfo : DynamicData
   {
      public HttpNfcLeaseDeviceUrl[] DeviceUrl { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public ManagedObjectReference Lease { get; set; }
      public int LeaseTimeout { get; set; }
      public long TotalDiskCapacityInKB { get; set; }
   }
   public class HttpNfcLeaseManifestEntry : DynamicData
   {
      public long Capacity { get; set; }
      public string Key { get; set; }
      public long PopulatedSize { get; set; }
      public string Sha1 { get; set; }
   }
   public class ImportSpec : DynamicData { }
   public class OvfCreateDescriptorParams : DynamicData
   {
      public string Description { get; set; }
      public bool IncludeImageFiles { get; set; }
      public string Name { get; set; }
      public OvfFile[] OvfFiles { get; set; }
   }
   public class OvfCreateDescriptorResult : DynamicData
   {
      public LocalizedMethodFault[] Error { get; set; }
      public bool? IncludeImageFiles { get; set; }
      public string OvfDescriptor { get; set; }
      public LocalizedMethodFault[] Warning { get; set; }
   }
   public class OvfCreateImportSpecParams : DynamicData
   {
      public string DeploymentOption { get; set; }
      public string DiskProvisioning { get; set; }
      public string EntityName { get; set; }
      public ManagedObjectReference HostSystem { get; set; }
      public string Locale { get; set; }
      public OvfResourceMap[] ResourceMapping { get; set; }
   }
   public class OvfCreateImportSpecResult : DynamicData
   {
      public LocalizedMethodFault[] Error { get; set; }
      public OvfFileItem[] FileItem { get; set; }
      public ImportSpec ImportSpec { get; set; }
   }
   public class OvfFile : DynamicData
   {
      public string DeviceId { get; set; }
      public string Path { get; set; }
      public long Size { get; set; }
   }
   public class OvfFileItem : DynamicData
   {
      public long? ChunkSize { get; set; }
      public int CimType { get; set; }
      public string CompressionMethod { get; set; }
      public bool Create { get; set; }
      public string DeviceId { get; set; }
      public string Path { get; set; }
      public long Size { get; set; }
   }
   public class OvfParseDescriptorParams : DynamicData
   {
      public string DeploymentOption { get; set; }
      public string Locale { get; set; }
   }
   public class OvfParseDescriptorResult : DynamicData
   {
      public long? ApproximateFlatDeploymentSize { get; set; }
      public string DefaultEntityName { get; set; }
      public LocalizedMethodFault[] Error { get; set; }
      public bool VirtualApp { get; set; }
   }
   public class OvfResourceMap : DynamicData
   {
      public ManagedObjectReference Datastore { get; set; }
      public string Source { get; set; }
   }
   public class OvfValidateHostParams : DynamicData
   {
      public string DeploymentOption { get; set; }
      public string Locale { get; set; }
   }
   public class OvfValidateHostResult : DynamicData
   {
      public LocalizedMethodFault[] Error { get; set; }
   }
   public class PodDiskLocator : DynamicData
   {
      public VirtualDeviceBackingInfo DiskBackingInfo { get; set; }
      public int DiskId { get; set; }
   }
   public class PodStorageDrsEntry : DynamicData
   {
      public StorageDrsConfigInfo StorageDrsConfig { get; set; }
   }
   public class ResourceAllocationInfo : DynamicData
   {
      public bool? ExpandableReservation { get; set; }
      public long? Limit { get; set; }
      public long? OverheadLimit { get; set; }
      public long? Reservation { get; set; }
      public SharesInfo Shares { get; set; }
   }
   public class ResourceConfigSpec : DynamicData
   {
      public ResourceAllocationInfo CpuAllocation { get; set; }
      public ResourceAllocationInfo MemoryAllocation { get; set; }
   }
   public class SharesInfo : DynamicData
   {
      public SharesLevel Level { get; set; }
      public int Shares { get; set; }
   }
   public class StorageDrsConfigInfo : DynamicData
   {
      public StorageDrsPodConfigInfo PodConfig { get; set; }
   }
   public class StorageDrsConfigSpec : DynamicData
   {
      public StorageDrsPodConfigSpec PodConfigSpec { get; set; }
   }
   public class StorageDrsIoLoadBalanceConfig : DynamicData
   {
      public int? IoLatencyThreshold { get; set; }
   }
   public class StorageDrsOptionSpec : DynamicData
   {
      public ArrayUpdateOperation Operation { get; set; }
      public OptionValue Option { get; set; }
      public object RemoveKey { get; set; }
   }
   public class StorageDrsPodConfigInfo : DynamicData
   {
      public bool? DefaultIntraVmAffinity { get; set; }
      public string DefaultVmBehavior { get; set; }
      public bool Enabled { get; set; }
      public StorageDrsIoLoadBalanceConfig IoLoadBalanceConfig { get; set; }
      public bool IoLoadBalanceEnabled { get; set; }
      public OptionValue[] Option { get; set; }
      public StorageDrsSpaceLoadBalanceConfig SpaceLoadBalanceConfig { get; set; }
   }
   public class StorageDrsPodConfigSpec : DynamicData
   {
      public string DefaultVmBehavior { get; set; }
      public bool? Enabled { get; set; }
      public StorageDrsIoLoadBalanceConfig IoLoadBalanceConfig { get; set; }
      public bool? IoLoadBalanceEnabled { get; set; }
      public StorageDrsOptionSpec[] Option { get; set; }
      public StorageDrsSpaceLoadBalanceConfig SpaceLoadBalanceConfig { get; set; }
   }
   public class StorageDrsPodSelectionSpec : DynamicData
   {
      public VmPodConfigForPlacement[] InitialVmConfig { get; set; }
      public ManagedObjectReference StoragePod { get; set; }
   }
   public class StorageDrsSpaceLoadBalanceConfig : DynamicData
   {
      public int? SpaceUtilizationThreshold { get; set; }
   }
   public class StorageDrsVmConfigInfo : DynamicData
   {
      public string Behavior { get; set; }
      public bool? Enabled { get; set; }
      public bool? IntraVmAffinity { get; set; }
      public VirtualDiskAntiAffinityRuleSpec IntraVmAntiAffinity { get; set; }
   }
   public class StorageIORMConfigSpec : DynamicData
   {
      public int? CongestionThreshold { get; set; }
      public bool? Enabled { get; set; }
   }
   public class StorageIORMInfo : DynamicData
   {
      public int CongestionThreshold { get; set; }
      public bool Enabled { get; set; }
   }
   public class StorageMigrationAction : ClusterAction
   {
      public ManagedObjectReference Destination { get; set; }
      public ManagedObjectReference Vm { get; set; }
   }
   public class StoragePlacementResult : DynamicData
   {
      public ClusterDrsFaults DrsFault { get; set; }
      public ClusterRecommendation[] Recommendations { get; set; }
      public ManagedObjectReference Task { get; set; }
   }
   public class StoragePlacementSpec : DynamicData
   {
      public string CloneName { get; set; }
      public VirtualMachineCloneSpec CloneSpec { get; set; }
      public VirtualMachineConfigSpec ConfigSpec { get; set; }
      public ManagedObjectReference Folder { get; set; }
      public ManagedObjectReference Host { get; set; }
      public StorageDrsPodSelectionSpec PodSelectionSpec { get; set; }
      public VirtualMachineMovePriority Priority { get; set; }
      public VirtualMachineRelocateSpec RelocateSpec { get; set; }
      public ManagedObjectReference ResourcePool { get; set; }
      public string Type { get; set; }
      public ManagedObjectReference Vm { get; set; }
   }
   public class StoragePodSummary : DynamicData
   {
      public long Capacity { get; set; }
      public long FreeSpace { get; set; }
      public string Name { get; set; }
   }
   public class VAppCloneSpec : DynamicData
   {
      public ManagedObjectReference Host { get; set; }
      public ManagedObjectReference Location { get; set; }
      public ManagedObjectReference VmFolder { get; set; }
   }
   public class VAppConfigSpec : DynamicData { }
   public class VirtualAppImportSpec : ImportSpec
   {
      public ImportSpec[] Child { get; set; }
      public string Name { get; set; }
      public ResourceConfigSpec ResourcePoolSpec { get; set; }
   }
   public class VirtualAppSummary : DynamicData
   {
      public string Name { get; set; }
      public VirtualAppVAppState? VAppState { get; set; }
   }
   public class VirtualMachineImportSpec : ImportSpec
   {
      public VirtualMachineConfigSpec ConfigSpec { get; set; }
   }
   public class VmPodConfigForPlacement : DynamicData
   {
      public PodDiskLocator[] Disk { get; set; }
      public ClusterRuleInfo[] InterVmRule { get; set; }
      public ManagedObjectReference StoragePod { get; set; }
      public StorageDrsVmConfigInfo VmConfig { get; set; }
   }
}
