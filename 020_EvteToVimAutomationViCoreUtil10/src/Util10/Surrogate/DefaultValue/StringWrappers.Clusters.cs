// Name wrappers for the object parameters of the cluster, DRS and resource pool cmdlets (and the hosts and VMs they take).
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   /// <summary>
   /// The name of a cluster given for a Cluster parameter; only the name is known.
   /// </summary>
   public class StringWrapperCluster : StringWrapperImpl, Cluster
   {
      public StringWrapperCluster(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public Folder ParentFolder { get { return null; } }
      public bool HAEnabled { get { return false; } }
      public bool HAAdmissionControlEnabled { get { return false; } }
      public int HAFailoverLevel { get { return 0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority? HARestartPriority { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse? HAIsolationResponse { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public bool DrsEnabled { get { return false; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsMode DrsMode { get { return (EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsMode)0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel DrsAutomationLevel { get { return (EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel)0; } }
      public int? HATotalSlots { get { return null; } }
      public int? HAUsedSlots { get { return null; } }
      public int? HAAvailableSlots { get { return null; } }
      public int? HASlotCpuMHz { get { return null; } }
      public int? HASlotMemoryMb { get { return null; } }
      public decimal? HASlotMemoryGB { get { return null; } }
      public int? HASlotNumVCpus { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a resource pool given for a ResourcePool parameter; only the name is known.
   /// </summary>
   public class StringWrapperResourcePool : StringWrapperImpl, ResourcePool
   {
      public StringWrapperResourcePool(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public InventoryItem Parent { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel CpuSharesLevel { get { return (EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel)0; } }
      public int NumCpuShares { get { return 0; } }
      public long CpuReservationMHz { get { return 0; } }
      public bool CpuExpandableReservation { get { return false; } }
      public long CpuLimitMHz { get { return 0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel MemSharesLevel { get { return (EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel)0; } }
      public int NumMemShares { get { return 0; } }
      public long MemReservationMB { get { return 0; } }
      public decimal MemReservationGB { get { return 0; } }
      public bool MemExpandableReservation { get { return false; } }
      public long MemLimitMB { get { return 0; } }
      public decimal MemLimitGB { get { return 0; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a vApp given for a VApp parameter; only the name is known.
   /// </summary>
   public class StringWrapperVApp : StringWrapperImpl, VApp
   {
      public StringWrapperVApp(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public InventoryItem Parent { get { return null; } }
      public VAppStatus Status { get { return (VAppStatus)0; } }
      public int NumCpuShares { get { return 0; } }
      public long CpuReservationMhz { get { return 0; } }
      public bool CpuExpandableReservation { get { return false; } }
      public long CpuLimitMhz { get { return 0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel CpuSharesLevel { get { return (EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel)0; } }
      public int NumMemShares { get { return 0; } }
      public long MemReservationMB { get { return 0; } }
      public decimal MemReservationGB { get { return 0; } }
      public bool MemExpandableReservation { get { return false; } }
      public long MemLimitMB { get { return 0; } }
      public decimal MemLimitGB { get { return 0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel MemSharesLevel { get { return (EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel)0; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a host given for a VMHost parameter; only the name is known.
   /// </summary>
   public class StringWrapperVMHost : StringWrapperImpl, VMHost
   {
      public StringWrapperVMHost(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState State { get { return (EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState)0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostPowerState PowerState { get { return (EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostPowerState)0; } }
      public string VMSwapfileDatastoreId { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostTimeZone TimeZone { get { return null; } }
      public string Version { get { return null; } }
      public string Build { get { return null; } }
      public InventoryItem Parent { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore VMSwapfileDatastore { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.VMHostStorageInfo StorageInfo { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VMHostNetworkInfo NetworkInfo { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostDiagnosticPartition DiagnosticPartition { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostFirewallDefaultPolicy FirewallDefaultPolicy { get { return null; } }
      public bool IsStandalone { get { return false; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState ConnectionState { get { return (EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState)0; } }
      public string Manufacturer { get { return null; } }
      public string Model { get { return null; } }
      public int NumCpu { get { return 0; } }
      public int CpuTotalMhz { get { return 0; } }
      public int CpuUsageMhz { get { return 0; } }
      public decimal MemoryTotalMB { get { return 0; } }
      public decimal MemoryTotalGB { get { return 0; } }
      public decimal MemoryUsageMB { get { return 0; } }
      public decimal MemoryUsageGB { get { return 0; } }
      public string ProcessorType { get { return null; } }
      public bool HyperthreadingActive { get { return false; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
      public string[] DatastoreIdList { get { return null; } }
   }

   /// <summary>
   /// The name of a virtual machine given for a VirtualMachine parameter; only the name is known.
   /// </summary>
   public class StringWrapperVirtualMachine : StringWrapperImpl, VirtualMachine
   {
      public StringWrapperVirtualMachine(string name)
         : base(name)
      {
      }

      public PowerState PowerState { get { return (PowerState)0; } }
      public string Description { get { return null; } }
      public string Notes { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest.VMGuest Guest { get { return null; } }
      public int NumCpu { get { return 0; } }
      public decimal MemoryMB { get { return 0; } }
      public decimal MemoryGB { get { return 0; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.CDDrive[] CDDrives { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.FloppyDrive[] FloppyDrives { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk[] HardDisks { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.NetworkAdapter[] NetworkAdapters { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.UsbDevice[] UsbDevices { get { return null; } }
      public VMHost Host { get { return null; } }
      public string HostId { get { return null; } }
      public string VMHostId { get { return null; } }
      public VMHost VMHost { get { return null; } }
      public VApp VApp { get { return null; } }
      public string FolderId { get { return null; } }
      public Folder Folder { get { return null; } }
      public string ResourcePoolId { get { return null; } }
      public ResourcePool ResourcePool { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority? HARestartPriority { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse? HAIsolationResponse { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel? DrsAutomationLevel { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VM.VMResourceConfiguration VMResourceConfiguration { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion Version { get { return (EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion)0; } }
      public string PersistentId { get { return null; } }
      public decimal UsedSpaceGB { get { return 0; } }
      public decimal ProvisionedSpaceGB { get { return 0; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public string Id { get { return null; } }
      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
      public string[] DatastoreIdList { get { return null; } }
   }
}
