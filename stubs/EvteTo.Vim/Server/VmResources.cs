// Stand-in for the Vim server (in-process): the CPU and memory allocation of virtual machines, written from the callers in this project (Get-/Set-VMResourceConfiguration).
using System;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// A VM's allocation: no reservation, no limit (-1) until set; shares by level as a server gives them (CPU 500/1000/2000
      /// a virtual CPU, memory 5/10/20 a MB for low/normal/high), kept as given when the level is custom; hyperthreaded core
      /// sharing "any" until set; each disk's I/O shares 500/1000/2000 by level.
      /// </summary>
      private void VmAllocation(VirtualMachine vm)
      {
         var cpus = Convert.ToInt32(Val(vm.Config, "hardware.numCPU") ?? 1);
         var memory = Convert.ToInt32(Val(vm.Config, "hardware.memoryMB") ?? 0);
         vm.Config.CpuAllocation = Allocation(vm.Config.CpuAllocation, cpus * 1000);
         vm.Config.MemoryAllocation = Allocation(vm.Config.MemoryAllocation, memory * 10);
         if (Val(vm.Config, "flags.htSharing") == null) Set(vm.Config, "flags.htSharing", "any");
         foreach (var disk in ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>())
         {
            // The I/O allocation's shares, when given, are the disk's shares.
            if (disk.StorageIOAllocation == null) disk.StorageIOAllocation = Make<StorageIOAllocationInfo>("limit", -1L);
            if (disk.StorageIOAllocation.Shares != null) disk.Shares = disk.StorageIOAllocation.Shares;
            if (disk.Shares == null) disk.Shares = Make<SharesInfo>("level", SharesLevel.normal);
            disk.StorageIOAllocation.Shares = disk.Shares;
            if (disk.Shares.Level != SharesLevel.custom) disk.Shares.Shares = disk.Shares.Level == SharesLevel.high ? 2000 : disk.Shares.Level == SharesLevel.low ? 500 : 1000;
         }
      }

      private static ResourceAllocationInfo Allocation(ResourceAllocationInfo current, int normalShares)
      {
         var info = current ?? Make<ResourceAllocationInfo>("reservation", 0L, "limit", -1L, "expandableReservation", false);
         if (info.Reservation == null) info.Reservation = 0;
         if (info.Limit == null) info.Limit = -1;
         if (info.Shares == null) info.Shares = Make<SharesInfo>("level", SharesLevel.normal);
         if (info.Shares.Level != SharesLevel.custom)
            info.Shares.Shares = info.Shares.Level == SharesLevel.high ? normalShares * 2 : info.Shares.Level == SharesLevel.low ? normalShares / 2 : normalShares;
         return info;
      }
   }
}
