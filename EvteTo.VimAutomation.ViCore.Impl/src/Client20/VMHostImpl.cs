/*
 * Host inventory item with its state, connection state and power state, its swapfile settings and
 * hardware details. It also gives CPU and memory totals and usage, the time zone, and the version
 * and build.
 */
namespace EvteTo.VimAutomation.Client20 {
   using System;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;

   public interface VMHostImpl : EvteTo.VimAutomation.Types.VMHost, InventoryItemImpl
   {
      ViCore.Types.V1.Host.VMHostState State { get; }

      ViCore.Types.V1.Host.VMHostState ConnectionState { get; }

      ViCore.Types.V1.Host.VMHostPowerState PowerState { get; }

      string VMSwapfileDatastoreId { get; }
      VMSwapfilePolicy? VMSwapfilePolicy { get; }

      string ParentId { get; }

      string Manufacturer { get; }

      string Model { get; }

      int NumCpu { get; }

      /// <summary>
      /// CPU figures are ints in MHz and memory figures in MB, and free capacity is total minus
      /// usage; for example, 20000 and 4500 MHz leave 15500 MHz.
      /// </summary>
      int CpuTotalMhz { get; }

      int CpuUsageMhz { get; }

      int MemoryTotalMB { get; }

      int MemoryUsageMB { get; }

      string ProcessorType { get; }

      bool HyperthreadingActive { get; }

      VMHostTimeZone TimeZone { get; }

      string Version { get; }

      string Build { get; }
   }
}
