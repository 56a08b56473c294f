// The name wrappers of the remaining object types that the cmdlets resolve by name (see StringWrappers.cs).
namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
   using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using System;
   using System.Collections.Generic;

   /// <summary>A name given for a VMHost parameter; only the name is known.</summary>
   public class StringWrapperVMHost : StringWrapperImpl, VMHost
   {
      /// <summary>
      /// The constructor passes the name to StringWrapperImpl and stores nothing else. Every VMHost
      /// member below except Name therefore yields a fixed default and reads no server state.
      /// </summary>
      public StringWrapperVMHost(string name) : base(name) { }
      public string Build { get { return null; } }
      /// <summary>
      /// In C# a literal 0 converts implicitly to any enum type. ConnectionState and State
      /// therefore return the enum's zero value, whether or not that value has a declared member
      /// name.
      /// </summary>
      public VMHostState ConnectionState { get { return 0; } }
      /// <summary>
      /// All CPU figures are int zero, so a usage ratio such as CpuUsageMhz / CpuTotalMhz computes
      /// 0 / 0 and throws DivideByZeroException.
      /// </summary>
      public int CpuTotalMhz { get { return 0; } }
      public int CpuUsageMhz { get { return 0; } }
      /// <summary>
      /// Reference-typed members return null rather than empty collections. A foreach over
      /// CustomFields or DatastoreIdList throws NullReferenceException, so callers must test for
      /// null first.
      /// </summary>
      public IDictionary<string, string> CustomFields { get { return null; } }
      public string[] DatastoreIdList { get { return null; } }
      public VMHostDiagnosticPartition DiagnosticPartition { get { return null; } }
      public object ExtensionData { get { return null; } }
      public VMHostFirewallDefaultPolicy FirewallDefaultPolicy { get { return null; } }
      public bool HyperthreadingActive { get { return false; } }
      /// <summary>
      /// Id and Uid are null, so code that keys objects on Id cannot tell two of these wrappers
      /// apart. Only Name distinguishes one given host name from another.
      /// </summary>
      public string Id { get { return null; } }
      public bool IsStandalone { get { return false; } }
      public string Manufacturer { get { return null; } }
      /// <summary>
      /// Memory totals and usage are decimal zero in both GB and MB. The units agree under any
      /// conversion, but a usage percentage divides zero by zero and throws.
      /// </summary>
      public decimal MemoryTotalGB { get { return 0; } }
      public decimal MemoryTotalMB { get { return 0; } }
      public decimal MemoryUsageGB { get { return 0; } }
      public decimal MemoryUsageMB { get { return 0; } }
      public string Model { get { return null; } }
      /// <summary>
      /// Name is the only member that reads from the base class, through its inherited String
      /// member. Every other member returns a constant that does not depend on the constructor
      /// argument.
      /// </summary>
      public string Name { get { return String; } }
      public VMHostNetworkInfo NetworkInfo { get { return null; } }
      public int NumCpu { get { return 0; } }
      /// <summary>
      /// Parent and ParentId are both null, so any walk up the inventory tree from this object
      /// stops immediately.
      /// </summary>
      public InventoryItem Parent { get { return null; } }
      public string ParentId { get { return null; } }
      public VMHostPowerState PowerState { get { return 0; } }
      public string ProcessorType { get { return null; } }
      public VMHostState State { get { return 0; } }
      public VMHostStorageInfo StorageInfo { get { return null; } }
      public VMHostTimeZone TimeZone { get { return null; } }
      public string Uid { get { return null; } }
      public string Version { get { return null; } }
      public Datastore VMSwapfileDatastore { get { return null; } }
      public string VMSwapfileDatastoreId { get { return null; } }
      /// <summary>
      /// Nullable members such as VMSwapfilePolicy return null to mean no value. Non-nullable
      /// members have no such state and must fall back to 0, false or a null reference.
      /// </summary>
      public VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      /// <summary>
      /// LockUpdates and UnlockUpdates have empty bodies because there is no state to guard. They
      /// may be called in any order or number, unbalanced pairs included, with no effect.
      /// </summary>
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a VirtualMachine parameter; only the name is known.</summary>
   public class StringWrapperVirtualMachine : StringWrapperImpl, VirtualMachine
   {
      /// <summary>
      /// The constructor follows the host wrapper's pattern: only the name reaches the base, and
      /// every VirtualMachine member except Name is a constant.
      /// </summary>
      public StringWrapperVirtualMachine(string name) : base(name) { }
      /// <summary>
      /// The CD, floppy, hard disk, network adapter and USB device arrays are all null, not empty.
      /// Reading Length or iterating them throws unless the caller checks for null first.
      /// </summary>
      public CDDrive[] CDDrives { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public string[] DatastoreIdList { get { return null; } }
      public string Description { get { return null; } }
      /// <summary>
      /// DrsAutomationLevel and the HA settings are nullable here and return null, so a caller sees
      /// them as unset. The Cluster wrapper's non-nullable DrsAutomationLevel returns the enum's
      /// zero value instead.
      /// </summary>
      public DrsAutomationLevel? DrsAutomationLevel { get { return null; } }
      public object ExtensionData { get { return null; } }
      public FloppyDrive[] FloppyDrives { get { return null; } }
      public Folder Folder { get { return null; } }
      public string FolderId { get { return null; } }
      public VMGuest Guest { get { return null; } }
      public HAIsolationResponse? HAIsolationResponse { get { return null; } }
      public HardDisk[] HardDisks { get { return null; } }
      public HARestartPriority? HARestartPriority { get { return null; } }
      /// <summary>
      /// Host, VMHost, HostId and VMHostId are all null, so placement lookups that start from this
      /// object find nothing.
      /// </summary>
      public VMHost Host { get { return null; } }
      public string HostId { get { return null; } }
      public string Id { get { return null; } }
      /// <summary>
      /// MemoryGB and MemoryMB are both zero, so they stay consistent with each other under any
      /// GB-to-MB conversion.
      /// </summary>
      public decimal MemoryGB { get { return 0; } }
      public decimal MemoryMB { get { return 0; } }
      public string Name { get { return String; } }
      public NetworkAdapter[] NetworkAdapters { get { return null; } }
      public string Notes { get { return null; } }
      public int NumCpu { get { return 0; } }
      public string PersistentId { get { return null; } }
      /// <summary>
      /// PowerState returns the PowerState enum's zero value through the literal-0 conversion.
      /// Which state that is depends on the enum's declaration.
      /// </summary>
      public PowerState PowerState { get { return 0; } }
      public decimal ProvisionedSpaceGB { get { return 0; } }
      public ResourcePool ResourcePool { get { return null; } }
      public string ResourcePoolId { get { return null; } }
      public string Uid { get { return null; } }
      public UsbDevice[] UsbDevices { get { return null; } }
      public decimal UsedSpaceGB { get { return 0; } }
      public VApp VApp { get { return null; } }
      /// <summary>
      /// Version is an enum as well, so 0 here is that enum's zero value, not a version number.
      /// </summary>
      public VMVersion Version { get { return 0; } }
      public VMHost VMHost { get { return null; } }
      public string VMHostId { get { return null; } }
      public VMResourceConfiguration VMResourceConfiguration { get { return null; } }
      public VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Datastore parameter; only the name is known.</summary>
   public class StringWrapperDatastore : StringWrapperImpl, Datastore
   {
      /// <summary>
      /// The constructor forwards only the name. The Datastore members below are defaults that
      /// never change after construction.
      /// </summary>
      public StringWrapperDatastore(string name) : base(name) { }
      /// <summary>
      /// Accessible is false, so code that keeps only accessible datastores drops this object.
      /// </summary>
      public bool Accessible { get { return false; } }
      /// <summary>
      /// Capacity and free space report 0 in both GB and MB. A free-space percentage computed as
      /// FreeSpaceGB / CapacityGB divides decimal zero by zero and throws DivideByZeroException.
      /// </summary>
      public decimal CapacityGB { get { return 0; } }
      public decimal CapacityMB { get { return 0; } }
      /// <summary>
      /// A null congestion threshold reads as unset, which differs from a threshold of zero
      /// milliseconds.
      /// </summary>
      public int? CongestionThresholdMillisecond { get { return null; } }
      public Datacenter Datacenter { get { return null; } }
      public string DatacenterId { get { return null; } }
      public string DatastoreBrowserPath { get { return null; } }
      public object ExtensionData { get { return null; } }
      public decimal FreeSpaceGB { get { return 0; } }
      public decimal FreeSpaceMB { get { return 0; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public Folder ParentFolder { get { return null; } }
      public string ParentFolderId { get { return null; } }
      /// <summary>
      /// State returns the DatastoreState enum's zero value, and StorageIOControlEnabled on the
      /// next lines is false.
      /// </summary>
      public DatastoreState State { get { return 0; } }
      public bool StorageIOControlEnabled { get { return false; } }
      public string Type { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Cluster parameter; only the name is known.</summary>
   public class StringWrapperCluster : StringWrapperImpl, Cluster
   {
      /// <summary>
      /// The constructor forwards only the name. All Cluster settings below are constants.
      /// </summary>
      public StringWrapperCluster(string name) : base(name) { }
      public IDictionary<string, string> CustomFields { get { return null; } }
      /// <summary>
      /// DrsAutomationLevel and DrsMode are non-nullable and return their enums' zero values.
      /// DrsEnabled and HAEnabled are false, so readers see a cluster with both features off.
      /// </summary>
      public DrsAutomationLevel DrsAutomationLevel { get { return 0; } }
      public bool DrsEnabled { get { return false; } }
      public DrsMode DrsMode { get { return 0; } }
      public object ExtensionData { get { return null; } }
      public bool HAAdmissionControlEnabled { get { return false; } }
      /// <summary>
      /// The HA slot counts are nullable and null. Lifted arithmetic on null int? values yields
      /// null rather than throwing, so a sum such as HAUsedSlots + HAAvailableSlots is null.
      /// </summary>
      public int? HAAvailableSlots { get { return null; } }
      public bool HAEnabled { get { return false; } }
      /// <summary>
      /// HAFailoverLevel is non-nullable and therefore 0, unlike its nullable HA neighbours.
      /// </summary>
      public int HAFailoverLevel { get { return 0; } }
      public HAIsolationResponse? HAIsolationResponse { get { return null; } }
      public HARestartPriority? HARestartPriority { get { return null; } }
      public int? HASlotCpuMHz { get { return null; } }
      /// <summary>
      /// HASlotMemoryGB and HASlotMemoryMb are both null, so neither unit can fill in for the
      /// other.
      /// </summary>
      public decimal? HASlotMemoryGB { get { return null; } }
      public int? HASlotMemoryMb { get { return null; } }
      public int? HASlotNumVCpus { get { return null; } }
      public int? HATotalSlots { get { return null; } }
      public int? HAUsedSlots { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public Folder ParentFolder { get { return null; } }
      public string ParentId { get { return null; } }
      public string Uid { get { return null; } }
      public VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Template parameter; only the name is known.</summary>
   public class StringWrapperTemplate : StringWrapperImpl, Template
   {
      /// <summary>
      /// The Template wrapper has few members. All of them are null except Name.
      /// </summary>
      public StringWrapperTemplate(string name) : base(name) { }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public string[] DatastoreIdList { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string FolderId { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// As elsewhere, lock and unlock are empty and keep no count.
      /// </summary>
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a ResourcePool parameter; only the name is known.</summary>
   public class StringWrapperResourcePool : StringWrapperImpl, ResourcePool
   {
      /// <summary>
      /// The constructor forwards only the name. Every ResourcePool allocation setting below is a
      /// fixed default.
      /// </summary>
      public StringWrapperResourcePool(string name) : base(name) { }
      public bool CpuExpandableReservation { get { return false; } }
      /// <summary>
      /// CPU limit and reservation are long zero. These values are the wrapper's defaults, not
      /// settings read from a server.
      /// </summary>
      public long CpuLimitMHz { get { return 0; } }
      public long CpuReservationMHz { get { return 0; } }
      /// <summary>
      /// CpuSharesLevel returns the SharesLevel enum's zero value through the literal-0 conversion.
      /// MemSharesLevel further down does the same.
      /// </summary>
      public SharesLevel CpuSharesLevel { get { return 0; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      public bool MemExpandableReservation { get { return false; } }
      /// <summary>
      /// MemLimitGB (decimal) and MemLimitMB (long) are both 0, so the two units agree. The same
      /// holds for the reservation pair.
      /// </summary>
      public decimal MemLimitGB { get { return 0; } }
      public long MemLimitMB { get { return 0; } }
      public decimal MemReservationGB { get { return 0; } }
      public long MemReservationMB { get { return 0; } }
      public SharesLevel MemSharesLevel { get { return 0; } }
      public string Name { get { return String; } }
      /// <summary>
      /// NumCpuShares and NumMemShares are int zero, independent of the shares level returned
      /// above.
      /// </summary>
      public int NumCpuShares { get { return 0; } }
      public int NumMemShares { get { return 0; } }
      /// <summary>
      /// Parent and ParentId are null, so this pool has no place in a hierarchy.
      /// </summary>
      public InventoryItem Parent { get { return null; } }
      public string ParentId { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a VApp parameter; only the name is known.</summary>
   public class StringWrapperVApp : StringWrapperImpl, VApp
   {
      /// <summary>
      /// The VApp wrapper mirrors the ResourcePool wrapper and adds Status. Its CPU members are
      /// spelled CpuLimitMhz and CpuReservationMhz, following the VApp interface.
      /// </summary>
      public StringWrapperVApp(string name) : base(name) { }
      public bool CpuExpandableReservation { get { return false; } }
      public long CpuLimitMhz { get { return 0; } }
      public long CpuReservationMhz { get { return 0; } }
      public SharesLevel CpuSharesLevel { get { return 0; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      public bool MemExpandableReservation { get { return false; } }
      /// <summary>
      /// The memory limit and reservation agree across GB and MB only because both are zero.
      /// </summary>
      public decimal MemLimitGB { get { return 0; } }
      public long MemLimitMB { get { return 0; } }
      public decimal MemReservationGB { get { return 0; } }
      public long MemReservationMB { get { return 0; } }
      public SharesLevel MemSharesLevel { get { return 0; } }
      public string Name { get { return String; } }
      public int NumCpuShares { get { return 0; } }
      public int NumMemShares { get { return 0; } }
      public InventoryItem Parent { get { return null; } }
      public string ParentId { get { return null; } }
      /// <summary>
      /// Status returns the VAppStatus enum's zero value.
      /// </summary>
      public VAppStatus Status { get { return 0; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a OSCustomizationSpec parameter; only the name is known.</summary>
   public class StringWrapperOSCustomizationSpec : StringWrapperImpl, OSCustomizationSpec
   {
      /// <summary>
      /// The constructor forwards only the name. Every OSCustomizationSpec field below is null,
      /// false or zero.
      /// </summary>
      public StringWrapperOSCustomizationSpec(string name) : base(name) { }
      /// <summary>
      /// AdminPassword has a setter whose body discards the value. After an assignment the getter
      /// still returns null, so nothing written here can be read back.
      /// </summary>
      public string AdminPassword { get { return null; } set { } }
      public int? AutoLogonCount { get { return null; } }
      /// <summary>
      /// The nullable bools ChangeSid and DeleteAccounts return null, a third state distinct from
      /// false.
      /// </summary>
      public bool? ChangeSid { get { return null; } }
      public bool? DeleteAccounts { get { return null; } }
      public string Description { get { return null; } }
      public string[] DnsServer { get { return null; } }
      public string[] DnsSuffix { get { return null; } }
      public string Domain { get { return null; } }
      /// <summary>
      /// DomainAdminPassword follows the same pattern as AdminPassword: the setter accepts and
      /// discards the value, and the getter returns null.
      /// </summary>
      public string DomainAdminPassword { get { return null; } set { } }
      public string DomainAdminUsername { get { return null; } }
      /// <summary>
      /// DomainPassword also discards assignments, while DomainUsername beside it has only a getter
      /// that returns null.
      /// </summary>
      public string DomainPassword { get { return null; } set { } }
      public string DomainUsername { get { return null; } }
      /// <summary>
      /// EncryptionKey is a null sbyte array, so code that reads its length must check for null
      /// first.
      /// </summary>
      public sbyte[] EncryptionKey { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string FullName { get { return null; } }
      public string[] GuiRunOnce { get { return null; } }
      public string Id { get { return null; } }
      /// <summary>
      /// LastUpdate is a null DateTime?, so lifted comparisons against it evaluate to false.
      /// </summary>
      public DateTime? LastUpdate { get { return null; } }
      public int? LicenseMaxConnections { get { return null; } }
      public LicenseMode? LicenseMode { get { return null; } }
      public string Name { get { return String; } }
      public string NamingPrefix { get { return null; } }
      public NamingScheme? NamingScheme { get { return null; } }
      public string OrgName { get { return null; } }
      public OSType? OSType { get { return null; } }
      public string ProductKey { get { return null; } }
      /// <summary>
      /// Server and ServerId are null, so this spec is tied to no connection.
      /// </summary>
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      public string TimeZone { get { return null; } }
      /// <summary>
      /// Type is non-nullable and returns OSCustomizationSpecType's zero value, whereas OSType
      /// above is nullable and returns null.
      /// </summary>
      public OSCustomizationSpecType Type { get { return 0; } }
      public string Uid { get { return null; } }
      public string Workgroup { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a VirtualSwitch parameter; only the name is known.</summary>
   public class StringWrapperVirtualSwitch : StringWrapperImpl, VirtualSwitch
   {
      /// <summary>
      /// The constructor forwards only the name. The VirtualSwitch members below are defaults.
      /// </summary>
      public StringWrapperVirtualSwitch(string name) : base(name) { }
      public object ExtensionData { get { return null; } }
      public string Key { get { return null; } }
      /// <summary>
      /// A null Mtu means no value, which differs from an MTU of zero.
      /// </summary>
      public int? Mtu { get { return null; } }
      public string Name { get { return String; } }
      /// <summary>
      /// Nic is a null string array, not an empty one.
      /// </summary>
      public string[] Nic { get { return null; } }
      /// <summary>
      /// NumPorts and NumPortsAvailable are both 0, so no ports are reported as in use either.
      /// </summary>
      public int NumPorts { get { return 0; } }
      public int NumPortsAvailable { get { return 0; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// VMHost and VMHostId are null, so this switch is attached to no host.
      /// </summary>
      public VMHost VMHost { get { return null; } }
      public string VMHostId { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a DistributedSwitch parameter; only the name is known.</summary>
   public class StringWrapperDistributedSwitch : StringWrapperImpl, DistributedSwitch
   {
      /// <summary>
      /// The constructor forwards only the name. The DistributedSwitch members below are defaults.
      /// </summary>
      public StringWrapperDistributedSwitch(string name) : base(name) { }
      /// <summary>
      /// Datacenter is null, so no datacenter scope can be derived from this object.
      /// </summary>
      public Datacenter Datacenter { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      public string Key { get { return null; } }
      public int? Mtu { get { return null; } }
      public string Name { get { return String; } }
      public string Notes { get { return null; } }
      /// <summary>
      /// NumPorts is int zero, while Mtu above is nullable and null.
      /// </summary>
      public int NumPorts { get { return 0; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a DatastoreCluster parameter; only the name is known.</summary>
   public class StringWrapperDatastoreCluster : StringWrapperImpl, DatastoreCluster
   {
      /// <summary>
      /// The constructor forwards only the name. The DatastoreCluster members below are defaults.
      /// </summary>
      public StringWrapperDatastoreCluster(string name) : base(name) { }
      /// <summary>
      /// CapacityGB and FreeSpaceGB are both zero, so a fill ratio divides decimal zero by zero and
      /// throws.
      /// </summary>
      public decimal CapacityGB { get { return 0; } }
      public object ExtensionData { get { return null; } }
      public decimal FreeSpaceGB { get { return 0; } }
      public string Id { get { return null; } }
      public int? IOLatencyThresholdMillisecond { get { return null; } }
      /// <summary>
      /// IOLoadBalanceEnabled is false, and the I/O latency threshold above it is null.
      /// </summary>
      public bool IOLoadBalanceEnabled { get { return false; } }
      public string Name { get { return String; } }
      /// <summary>
      /// SdrsAutomationLevel is typed as DrsAutomationLevel and returns that enum's zero value.
      /// </summary>
      public DrsAutomationLevel SdrsAutomationLevel { get { return 0; } }
      /// <summary>
      /// A null SpaceUtilizationThresholdPercent means unset, which differs from 0 percent.
      /// </summary>
      public int? SpaceUtilizationThresholdPercent { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Role parameter; only the name is known.</summary>
   public class StringWrapperRole : StringWrapperImpl, Role
   {
      /// <summary>
      /// The constructor forwards only the name. The Role members below are defaults.
      /// </summary>
      public StringWrapperRole(string name) : base(name) { }
      public string Description { get { return null; } }
      public object ExtensionData { get { return null; } }
      /// <summary>
      /// Id is an int here and returns 0 rather than null. A caller checking for a missing id must
      /// compare against 0.
      /// </summary>
      public int Id { get { return 0; } }
      /// <summary>
      /// IsSystem is false, and PrivilegeList below is a null array rather than an empty one.
      /// </summary>
      public bool IsSystem { get { return false; } }
      public string Name { get { return String; } }
      public string[] PrivilegeList { get { return null; } }
      /// <summary>
      /// Server and ServerId are null, so this role belongs to no connection.
      /// </summary>
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a StatInterval parameter; only the name is known.</summary>
   public class StringWrapperStatInterval : StringWrapperImpl, StatInterval
   {
      /// <summary>
      /// The constructor forwards only the name. The StatInterval members below are defaults.
      /// </summary>
      public StringWrapperStatInterval(string name) : base(name) { }
      public object ExtensionData { get { return null; } }
      public string Name { get { return String; } }
      /// <summary>
      /// SamplingPeriodSecs and StorageTimeSecs are both 0. A sample count computed as
      /// StorageTimeSecs / SamplingPeriodSecs divides int zero by zero and throws
      /// DivideByZeroException.
      /// </summary>
      public int SamplingPeriodSecs { get { return 0; } }
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      public int StorageTimeSecs { get { return 0; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Privilege parameter; only the name is known.</summary>
   public class StringWrapperPrivilege : StringWrapperImpl, Privilege
   {
      /// <summary>
      /// The constructor forwards only the name. Every Privilege member except Name is null.
      /// </summary>
      public StringWrapperPrivilege(string name) : base(name) { }
      public string Description { get { return null; } }
      public object ExtensionData { get { return null; } }
      /// <summary>
      /// Id is a null string, unlike the Role wrapper's int Id of 0.
      /// </summary>
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a CustomAttribute parameter; only the name is known.</summary>
   public class StringWrapperCustomAttribute : StringWrapperImpl, CustomAttribute
   {
      /// <summary>
      /// Unlike most wrappers in this file, the CustomAttribute wrapper declares no LockUpdates or
      /// UnlockUpdates.
      /// </summary>
      public StringWrapperCustomAttribute(string name) : base(name) { }
      public string Name { get { return String; } }
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      /// <summary>
      /// TargetType is nullable and returns null, so no target type is implied.
      /// </summary>
      public CustomAttributeTargetType? TargetType { get { return null; } }
      public string Uid { get { return null; } }
   }

   /// <summary>A name given for a AlarmDefinition parameter; only the name is known.</summary>
   public class StringWrapperAlarmDefinition : StringWrapperImpl, AlarmDefinition
   {
      /// <summary>
      /// The constructor forwards only the name. The AlarmDefinition members below are defaults.
      /// </summary>
      public StringWrapperAlarmDefinition(string name) : base(name) { }
      /// <summary>
      /// ActionRepeatMinutes is 0 and Enabled is false, so readers see a disabled alarm that does
      /// not repeat.
      /// </summary>
      public int ActionRepeatMinutes { get { return 0; } }
      public string Description { get { return null; } }
      public bool Enabled { get { return false; } }
      /// <summary>
      /// Entity is null, so the alarm is attached to no object.
      /// </summary>
      public VIObject Entity { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Snapshot parameter; only the name is known.</summary>
   public class StringWrapperSnapshot : StringWrapperImpl, Snapshot
   {
      /// <summary>
      /// The constructor forwards only the name. The Snapshot members below are defaults.
      /// </summary>
      public StringWrapperSnapshot(string name) : base(name) { }
      /// <summary>
      /// Children, Parent and ParentSnapshot are all null, so the snapshot tree from this object
      /// has no edges in either direction.
      /// </summary>
      public Snapshot[] Children { get { return null; } }
      /// <summary>
      /// DateTime is a non-nullable struct, so Created falls back to DateTime.MinValue. Any
      /// comparison places this object before every real creation time.
      /// </summary>
      public DateTime Created { get { return DateTime.MinValue; } }
      public string Description { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      /// <summary>
      /// IsCurrent, IsReplaySupported and Quiesced are all false.
      /// </summary>
      public bool IsCurrent { get { return false; } }
      public bool IsReplaySupported { get { return false; } }
      public string Name { get { return String; } }
      public Snapshot Parent { get { return null; } }
      public Snapshot ParentSnapshot { get { return null; } }
      public string ParentSnapshotId { get { return null; } }
      public PowerState PowerState { get { return 0; } }
      public bool Quiesced { get { return false; } }
      /// <summary>
      /// SizeGB is nullable and null, while SizeMB is non-nullable and 0. A caller converting
      /// between them sees null on one side and zero on the other.
      /// </summary>
      public decimal? SizeGB { get { return null; } }
      public decimal SizeMB { get { return 0; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// VM and VMId are null, so this snapshot belongs to no virtual machine.
      /// </summary>
      public VirtualMachine VM { get { return null; } }
      public string VMId { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a IScsiHbaTarget parameter; only the name is known.</summary>
   public class StringWrapperIScsiHbaTarget : StringWrapperImpl, IScsiHbaTarget
   {
      /// <summary>
      /// The constructor forwards only the name. The IScsiHbaTarget members below are defaults.
      /// </summary>
      public StringWrapperIScsiHbaTarget(string name) : base(name) { }
      /// <summary>
      /// Address is null and Port is a null int?, so no endpoint can be built from this object.
      /// </summary>
      public string Address { get { return null; } }
      public IScsiHbaAuthenticationProperties AuthenticationProperties { get { return null; } }
      public object ExtensionData { get { return null; } }
      /// <summary>
      /// IScsiHbaKey and IScsiHbaName are null, so the target links to no adapter.
      /// </summary>
      public string IScsiHbaKey { get { return null; } }
      public string IScsiHbaName { get { return null; } }
      public string Name { get { return String; } }
      public int? Port { get { return null; } }
      /// <summary>
      /// Type returns IScsiHbaTargetType's zero value.
      /// </summary>
      public IScsiHbaTargetType Type { get { return 0; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a IScsiHba parameter; only the name is known.</summary>
   public class StringWrapperIScsiHba : StringWrapperImpl, IScsiHba
   {
      /// <summary>
      /// The constructor forwards only the name. The IScsiHba members below are defaults.
      /// </summary>
      public StringWrapperIScsiHba(string name) : base(name) { }
      public IScsiHbaAuthenticationCapability AuthenticationCapability { get { return null; } }
      public IScsiHbaAuthenticationProperties AuthenticationProperties { get { return null; } }
      /// <summary>
      /// Bus is non-nullable and 0, so it cannot signal absence the way the nullable speed members
      /// do.
      /// </summary>
      public int Bus { get { return 0; } }
      /// <summary>
      /// CurrentSpeedMb and MaxSpeedMb are null, so any speed comparison between them is lifted and
      /// evaluates to false.
      /// </summary>
      public int? CurrentSpeedMb { get { return null; } }
      public string Device { get { return null; } }
      public string Driver { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string IScsiAlias { get { return null; } }
      public string IScsiName { get { return null; } }
      /// <summary>
      /// IsSoftwareBased is false, and the iSCSI alias and name nearby are null.
      /// </summary>
      public bool IsSoftwareBased { get { return false; } }
      public string Key { get { return null; } }
      public int? MaxSpeedMb { get { return null; } }
      public string Model { get { return null; } }
      public string Name { get { return String; } }
      public string Pci { get { return null; } }
      public string[] ScsiLunUids { get { return null; } }
      public string Status { get { return null; } }
      /// <summary>
      /// Type returns the HbaType enum's zero value.
      /// </summary>
      public HbaType Type { get { return 0; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// VMHost and VMHostId are null, so this adapter is attached to no host.
      /// </summary>
      public VMHost VMHost { get { return null; } }
      public string VMHostId { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a VMHostTimeZone parameter; only the name is known.</summary>
   public class StringWrapperVMHostTimeZone : StringWrapperImpl, VMHostTimeZone
   {
      /// <summary>
      /// Like the CustomAttribute wrapper, the VMHostTimeZone wrapper has no lock or unlock
      /// methods.
      /// </summary>
      public StringWrapperVMHostTimeZone(string name) : base(name) { }
      public string Description { get { return null; } }
      /// <summary>
      /// GmtOffset is 0, which reads the same as a real zero offset. Only Name carries the caller's
      /// input.
      /// </summary>
      public int GmtOffset { get { return 0; } }
      public string Key { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// VMHost and VMHostId are null, so this time zone belongs to no host.
      /// </summary>
      public VMHost VMHost { get { return null; } }
      public string VMHostId { get { return null; } }
   }

   /// <summary>A name given for a ScsiController parameter; only the name is known.</summary>
   public class StringWrapperScsiController : StringWrapperImpl, ScsiController
   {
      /// <summary>
      /// The constructor forwards only the name. The ScsiController members below are defaults, and
      /// the class has no lock or unlock methods.
      /// </summary>
      public StringWrapperScsiController(string name) : base(name) { }
      /// <summary>
      /// BusSharingMode returns ScsiBusSharingMode's zero value.
      /// </summary>
      public ScsiBusSharingMode BusSharingMode { get { return 0; } }
      /// <summary>
      /// ConnectionState here is a ConnectInfo reference and returns null, unlike the enum-typed
      /// ConnectionState of the host wrapper.
      /// </summary>
      public ConnectInfo ConnectionState { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      /// <summary>
      /// Parent is a null VIObject and ParentId is null, so the controller belongs to no device
      /// owner.
      /// </summary>
      public VIObject Parent { get { return null; } }
      public string ParentId { get { return null; } }
      public ScsiControllerType Type { get { return 0; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// UnitNumber is int zero, and Type above is ScsiControllerType's zero value.
      /// </summary>
      public int UnitNumber { get { return 0; } }
   }

   /// <summary>A name given for a HostAccount parameter; only the name is known.</summary>
   public class StringWrapperHostAccount : StringWrapperImpl, HostAccount
   {
      /// <summary>
      /// The constructor forwards only the name. The HostAccount members below are defaults.
      /// </summary>
      public StringWrapperHostAccount(string name) : base(name) { }
      public string Description { get { return null; } }
      /// <summary>
      /// Domain is null, so no domain qualifies the account name.
      /// </summary>
      public string Domain { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      /// <summary>
      /// Server and ServerId are null, so this account belongs to no connection.
      /// </summary>
      public VIServer Server { get { return null; } }
      public string ServerId { get { return null; } }
      public string Uid { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>A name given for a Hba parameter; only the name is known.</summary>
   public class StringWrapperHba : StringWrapperImpl, Hba
   {
      /// <summary>
      /// The constructor forwards only the name. The Hba members below are defaults.
      /// </summary>
      public StringWrapperHba(string name) : base(name) { }
      /// <summary>
      /// Bus is int zero, while Device, Driver, Model and Pci that follow are null.
      /// </summary>
      public int Bus { get { return 0; } }
      public string Device { get { return null; } }
      public string Driver { get { return null; } }
      public object ExtensionData { get { return null; } }
      public string Key { get { return null; } }
      public string Model { get { return null; } }
      public string Name { get { return String; } }
      public string Pci { get { return null; } }
      /// <summary>
      /// ScsiLunUids is a null array, so iterating it without a check throws.
      /// </summary>
      public string[] ScsiLunUids { get { return null; } }
      public string Status { get { return null; } }
      /// <summary>
      /// Type returns the HbaType enum's zero value, matching the IScsiHba wrapper.
      /// </summary>
      public HbaType Type { get { return 0; } }
      public string Uid { get { return null; } }
      /// <summary>
      /// VMHost and VMHostId are null, so this adapter is attached to no host.
      /// </summary>
      public VMHost VMHost { get { return null; } }
      public string VMHostId { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
