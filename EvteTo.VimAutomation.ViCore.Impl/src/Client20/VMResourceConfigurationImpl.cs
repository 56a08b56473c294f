/*
 * CPU, memory and per-disk resource allocation of one VM: shares with their levels, reservations,
 * optional limits, hyperthreading core sharing and CPU affinity. CPU, memory and each disk entry
 * all use the same SharesLevel type.
 */
namespace EvteTo.VimAutomation.Client20 {
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM;
   
   public interface VMResourceConfigurationImpl : EvteTo.VimAutomation.Types.VMResourceConfiguration, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string VirtualMachineId { get; }

      [Description("ID of the virtual machine.")]
      string VMId { get; }

      [Description("Number of allocated shares for the VM's CPU resources.")]
      int NumCpuShares { get; }

      /// <summary>
      /// Reservations are non-nullable longs, while the matching limits are nullable and may be
      /// absent.
      /// </summary>
      [Description("Quantity of CPU resources (in MHz) that are guaranteed available to the virtual machine when the VM is powered on.")]
      long CpuReservationMhz { get; }

      /// <summary>
      /// The limit uses the reservation's unit; for example, a 1000 MHz reservation with a 2000 MHz
      /// limit keeps the VM's CPU use between 1000 and 2000 MHz while it is powered on.
      /// </summary>
      [Description("Upper limit (in MHz) for CPU resources consumption from the VM. This upper limit is applicable even when there is no resource contention on the host.")]
      Nullable<long> CpuLimitMhz { get; }

      [Description("Whether the number of CPU shares is based on custom values or when the VM is powered on.")]
      SharesLevel CpuSharesLevel { get; }

      /// <summary>
      /// CPU and memory shares are separate counts; under memory contention, a VM with 2000 memory
      /// shares gets twice the proportion of a VM with 1000.
      /// </summary>
      [Description("Number of allocated shares for the VM's memory resources.")]
      int NumMemShares { get; }

      [Description("Quantity of memory resources (in MB) that are guaranteed available to the virtual machine when the VM is powered on.")]
      long MemReservationMB { get; }

      [Description("Upper limit (in MB) for host memory that can be used by the VM. Even when there is no resource contention on the host, this upper limit is applicable.")]
      Nullable<long> MemLimitMB { get; }

      [Description("Whether the number of memory shares is based on custom values or when the VM is powered on.")]
      SharesLevel MemSharesLevel { get; }

      /// <summary>
      /// Entries are matched to disks by each entry's device key.
      /// </summary>
      [Description("Allocation configurations for the VM's disk resources.")]
      VMDiskResourceConfiguration[] DiskResourceConfiguration { get; }

      [Description("Hyperthreading configuration for the virtual machine.")]
      HTCoreSharing HTCoreSharing { get; }

      [Description("List of which physical processors the VM can run on. When empty, the VM may run on any processor.")]
      CpuAffinity CpuAffinity { get; }
   }
}
