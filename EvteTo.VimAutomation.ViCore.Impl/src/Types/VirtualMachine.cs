using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Inventory view of a VM. HostId and VMHostId hold the same host id. The nullable HA and DRS
   /// members are null when the VM uses the cluster setting.
   /// </summary>
   public interface VirtualMachine : InventoryItem,
                                     DatastoreUser
   {
      // Indicates the powerstate of the VM
      PowerState PowerState { get; }

      // Description of the Virtual Machine
      string Description { get; }

      // Notes on the Virtual Machine
      string Notes { get; }

      // Object containing guest system information
      ViCore.Types.V1.VM.Guest.VMGuest Guest { get; }

      // Number of CPUs on the virtual machine
      int NumCpu { get; }

      // Megabytes of memory on the virtual machine
      int MemoryMB { get; }

      /// <summary>
      /// Arrays list every device of each kind attached to the VM.
      /// </summary>
      ViCore.Types.V1.VirtualDevice.CDDrive[] CDDrives { get; }
      ViCore.Types.V1.VirtualDevice.FloppyDrive[] FloppyDrives { get; }
      ViCore.Types.V1.VirtualDevice.HardDisk[] HardDisks { get; }

      ViCore.Types.V1.VirtualDevice.NetworkAdapter[] NetworkAdapters { get; }

      /// <summary>
      /// USB devices attached to the VM.
      /// </summary>
      UsbDevice[] UsbDevices { get; }

      // The host the VM lives on
      ViCore.Types.V1.Inventory.VMHost Host { get; }

      // Id of the host the VM lives on
      string HostId { get; }
      /// <summary>
      /// Id of the host the VM lives on
      /// </summary>
      string VMHostId { get; }

      // Id of the folder containing the VM
      string FolderId { get; }

      // Id of the resource pool containing the VM
      string ResourcePoolId { get; }

      // EvteTo HARestartPriority determines the sequence for restarting virtual machines on other hosts.
      HARestartPriority? HARestartPriority { get; }

      // EvteTo HAIsolationResponse determines when a HA cluster has detected a failure.
      HAIsolationResponse? HAIsolationResponse { get; }

      // EvteTo HAVMSwapfile determines where the virtual machine swapfile resides.
      VMSwapfilePolicy? VMSwapfilePolicy { get; }

      // If DRS is enabled, automatic DRS migration is to occur with this cluster. Otherwise DRS will
      // generate recommended VM migrations.
      DrsAutomationLevel? DrsAutomationLevel { get; }
   }
}
