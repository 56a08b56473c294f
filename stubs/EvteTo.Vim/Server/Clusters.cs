// Stand-in for the Vim server (in-process): the HA state of a cluster's hosts, written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The most hosts of an HA cluster that are primary; the others are secondary.</summary>
      private const int MaxDasPrimaryHosts = 5;

      /// <summary>Gives the hosts of a cluster their HA state: with HA on, the first connected ones are primary; with HA off, none.</summary>
      internal void RefreshDasHostStates(ClusterComputeResource cluster)
      {
         var haOn = Equals(Val(cluster.ConfigurationEx, "dasConfig.enabled"), true);
         var primaries = 0;
         foreach (var host in (cluster.Host ?? new ManagedObjectReference[0]).Where(Exists).Select(h => (HostSystem)Get(h)))
         {
            if (host.Runtime == null) continue;
            var connected = IsEffective(host);
            host.Runtime.DasHostState = !haOn ? null : Make<ClusterDasFdmHostState>("state", connected && primaries++ < MaxDasPrimaryHosts ? ClusterDasFdmAvailabilityState.primary.ToString() : connected ? "secondary" : "hostDown");
         }
      }

      /// <summary>The powered-on VMs on the hosts of a compute resource.</summary>
      internal IEnumerable<VirtualMachine> PoweredOnVms(ComputeResource cr)
      {
         return All<VirtualMachine>().Where(v => v.Runtime != null && v.Runtime.PowerState == VirtualMachinePowerState.poweredOn && v.Runtime.Host != null && (cr.Host ?? new ManagedObjectReference[0]).Contains(v.Runtime.Host));
      }

      /// <summary>
      /// HA slots of a cluster with HA on: a slot is the largest CPU (at least 32 MHz) and memory reservation and the most
      /// vCPUs of its powered-on VMs; each connected host holds as many slots as its CPU and memory allow; every powered-on
      /// VM takes one; the slots of the failover-level largest hosts are kept back.
      /// </summary>
      private ClusterDasFailoverLevelAdvancedRuntimeInfo DasSlotInfo(ClusterComputeResource cluster)
      {
         var vms = PoweredOnVms(cluster).ToList();
         var slotCpu = Math.Max(32, vms.Select(v => Convert.ToInt32(Val(v, "config.cpuAllocation.reservation") ?? 0L)).DefaultIfEmpty(0).Max());
         var slotMem = vms.Select(v => Convert.ToInt32(Val(v, "config.memoryAllocation.reservation") ?? 0L)).DefaultIfEmpty(0).Max();
         var slotCpus = Math.Max(1, vms.Select(v => Convert.ToInt32(Val(v, "config.hardware.numCPU") ?? 1)).DefaultIfEmpty(1).Max());
         var perHost = (cluster.Host ?? new ManagedObjectReference[0]).Where(Exists).Select(h => (HostSystem)Get(h))
            .Where(IsEffective)
            .Select(h =>
            {
               var cpu = (int)(Convert.ToInt64(Val(h, "hardware.cpuInfo.hz") ?? 0L) / 1000000) * Convert.ToInt32(Val(h, "hardware.cpuInfo.numCpuCores") ?? 0);
               var mem = (int)(Convert.ToInt64(Val(h, "hardware.memorySize") ?? 0L) / 1048576);
               return Math.Min(cpu / slotCpu, slotMem > 0 ? mem / slotMem : int.MaxValue);
            }).OrderByDescending(n => n).ToList();
         var total = perHost.Sum();
         var reserved = perHost.Take(Convert.ToInt32(Val(cluster.ConfigurationEx, "dasConfig.failoverLevel") ?? 1)).Sum();
         return Make<ClusterDasFailoverLevelAdvancedRuntimeInfo>("slotInfo", Make<ClusterDasFailoverLevelAdvancedRuntimeInfoSlotInfo>("cpuMHz", slotCpu, "memoryMB", slotMem, "numVcpus", slotCpus),
            "totalSlots", total, "usedSlots", vms.Count, "unreservedSlots", Math.Max(0, total - vms.Count - reserved));
      }
   }
}
