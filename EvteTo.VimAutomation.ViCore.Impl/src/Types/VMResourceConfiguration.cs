namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// VirtualMachineId and VMId name the same VM. The nullable limits are null when the VM has no
   /// limit.
   /// </summary>
   public interface VMResourceConfiguration  : VIObjectCore
   {
      // VirtualMachine unique identifier.
      string VirtualMachineId { get; }

      // VirtualMachine unique identifier.
      string VMId { get; }

      // The number of CPU shares configured for the virtual machine based on its shares level.
      int NumCpuShares { get; }

      // The amount of CPU resource in MHz that will be guaranteed available to the virtual machine.
      long CpuReservationMhz { get; }

      // The maximum amount of CPU resource in MHz that is allowed to be used by the virtual machine.
      long? CpuLimitMhz { get; }

      // The CPU shares level for the virtual machine.
      ViCore.Types.V1.SharesLevel CpuSharesLevel { get; }

      // The number of memory shares configured for the virtual machine based on the level configured.
      int NumMemShares { get; }

      // The amount of memory resource in megabytes that will be guaranteed available to the virtual machine.
      long MemReservationMB { get; }

      // The maximum amount of memory resource in megabytes that is allowed to be used by the virtual machine.
      long? MemLimitMB { get; }

      // The memory shares level for the virtual machine.
      ViCore.Types.V1.SharesLevel MemSharesLevel { get; }

      // Resource configuration associated with disk.
      ViCore.Types.V1.VM.VMDiskResourceConfiguration[] DiskResourceConfiguration { get; }

      // Configurationinformation about the HT (Hyper-Threading) core sharing setting
      ViCore.Types.V1.VM.HTCoreSharing HTCoreSharing { get; }

      // Configurationinformation about the CPU affinity setting
      ViCore.Types.V1.VM.CpuAffinity CpuAffinity { get; }
   }
}
