namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

   /// <summary>
   /// The name of a virtual machine given for a VirtualMachine parameter; only the name is known.
   /// </summary>
   public class StringWrapperVirtualMachine : StringWrapperImpl, VirtualMachine
   {
      public StringWrapperVirtualMachine(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public PowerState PowerState { get { return 0; } }
      public string Description { get { return null; } }
      public string Notes { get { return null; } }
      public VMGuest Guest { get { return null; } }
      public int NumCpu { get { return 0; } }
      public decimal MemoryMB { get { return 0; } }
      public decimal MemoryGB { get { return 0; } }
      public CDDrive[] CDDrives { get { return null; } }
      public FloppyDrive[] FloppyDrives { get { return null; } }
      public HardDisk[] HardDisks { get { return null; } }
      public NetworkAdapter[] NetworkAdapters { get { return null; } }
      public UsbDevice[] UsbDevices { get { return null; } }
      public VMHost Host { get { return null; } }
      public string HostId { get { return null; } }
      public string VMHostId { get { return null; } }
      public VMHost VMHost { get { return null; } }
      public VApp VApp { get { return null; } }
      public string FolderId { get { return null; } }
      public Folder Folder { get { return null; } }
      public string ResourcePoolId { get { return null; } }
      public ResourcePool ResourcePool { get { return null; } }
      public HARestartPriority? HARestartPriority { get { return null; } }
      public HAIsolationResponse? HAIsolationResponse { get { return null; } }
      public DrsAutomationLevel? DrsAutomationLevel { get { return null; } }
      public VMSwapfilePolicy? VMSwapfilePolicy { get { return null; } }
      public VMResourceConfiguration VMResourceConfiguration { get { return null; } }
      public VMVersion Version { get { return 0; } }
      public string PersistentId { get { return null; } }
      public decimal UsedSpaceGB { get { return 0; } }
      public decimal ProvisionedSpaceGB { get { return 0; } }
      public string[] DatastoreIdList { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
