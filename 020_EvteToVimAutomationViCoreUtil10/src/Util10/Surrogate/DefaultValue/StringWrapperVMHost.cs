namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// The name of a host given for a VMHost parameter; only the name is known.
   /// </summary>
   public class StringWrapperVMHost : StringWrapperVIContainer, VMHost
   {
      public StringWrapperVMHost(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public VMHostState State { get { return 0; } }
      public VMHostPowerState PowerState { get { return 0; } }
      public string VMSwapfileDatastoreId { get { return null; } }
      public EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public VMHostTimeZone TimeZone { get { return null; } }
      public string Version { get { return null; } }
      public string Build { get { return null; } }
      public InventoryItem Parent { get { return null; } }
      public Datastore VMSwapfileDatastore { get { return null; } }
      public VMHostStorageInfo StorageInfo { get { return null; } }
      public VMHostNetworkInfo NetworkInfo { get { return null; } }
      public VMHostDiagnosticPartition DiagnosticPartition { get { return null; } }
      public VMHostFirewallDefaultPolicy FirewallDefaultPolicy { get { return null; } }
      public bool IsStandalone { get { return false; } }
      public VMHostState ConnectionState { get { return 0; } }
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
      public string[] DatastoreIdList { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
