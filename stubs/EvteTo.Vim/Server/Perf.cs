// Stand-in for the Vim server (in-process): performance samples (QueryPerf), written from its callers in this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The stand-in collects statistics from the time it starts.</summary>
      private readonly DateTime _perfStart = DateTime.UtcNow;

      /// <summary>
      /// Samples of the asked counters, one every sampling period of the interval (the realtime one is the refresh
      /// rate, 20 s) from the server's start (or the spec's start) to now (or the spec's end), newest last, in CSV form.
      /// Each value comes from the objects' state at that time: a VM uses its configured CPUs (at the host's clock
      /// rate) and memory while powered on since its boot time; a host or a container sums its VMs against its hosts'
      /// capacity; uptime counts from the boot time. The stand-in does no disk or network I/O.
      /// </summary>
      internal PerfEntityMetricBase[] PerformanceManager_QueryPerf(PerformanceManager pm, PerfQuerySpec[] querySpec)
      {
         var result = new List<PerfEntityMetricBase>();
         foreach (var q in querySpec ?? new PerfQuerySpec[0])
         {
            var entity = Get(q.Entity);
            var period = q.IntervalId > 0 ? q.IntervalId : 20;
            if (period != 20 && !pm.HistoricalInterval.Any(i => i.SamplingPeriod == period))
            {
               throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "intervalId"), "No interval with sampling period " + period + ".");
            }
            var now = DateTime.UtcNow;
            var end = q.EndTime > DateTime.MinValue && q.EndTime < now ? q.EndTime.ToUniversalTime() : now;
            var begin = q.StartTime > _perfStart ? q.StartTime.ToUniversalTime() : _perfStart;
            var times = new List<DateTime>();
            for (var t = end; t >= begin || times.Count == 0; t = t.AddSeconds(-period)) times.Insert(0, t);
            var info = new StringBuilder();
            foreach (var t in times) info.Append(info.Length == 0 ? "" : ",").Append(period).Append(',').Append(t.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
            var series = new List<PerfMetricSeriesCSV>();
            foreach (var id in q.MetricId ?? new PerfMetricId[0])
            {
               var counter = pm.PerfCounter.FirstOrDefault(c => c.Key == id.CounterId);
               if (counter == null) continue;
               var name = counter.GroupInfo.Key + "." + counter.NameInfo.Key;
               series.Add(new PerfMetricSeriesCSV { Id = new PerfMetricId { CounterId = id.CounterId, Instance = "" }, Value = string.Join(",", times.Select(t => SampleValue(entity, name, t).ToString(CultureInfo.InvariantCulture))) });
            }
            result.Add(Make<PerfEntityMetricCSV>("entity", entity.MoRef, "sampleInfoCSV", info.ToString(), "value", series.ToArray()));
         }
         return result.ToArray();
      }

      /// <summary>The value of a counter ("group.name") of an entity at a time; percents in hundredths.</summary>
      private long SampleValue(ViewBase entity, string counter, DateTime t)
      {
         var vm = entity as VirtualMachine;
         var host = entity as HostSystem;
         var vms = vm != null ? new List<VirtualMachine> { vm }
            : host != null ? All<VirtualMachine>().Where(v => host.MoRef.Equals(Val(v, "runtime.host"))).ToList()
            : Descendants(entity).OfType<VirtualMachine>().ToList();
         var hosts = host != null ? new List<HostSystem> { host } : vm != null ? new List<HostSystem>() : Descendants(entity).OfType<HostSystem>().ToList();
         var pool = entity as ResourcePool;
         if (pool != null && pool.Owner != null && Exists(pool.Owner)) hosts = Descendants(Get(pool.Owner)).OfType<HostSystem>().ToList();
         var running = vms.Where(v => v.Runtime != null && v.Runtime.PowerState == VirtualMachinePowerState.poweredOn && (Val(v, "runtime.bootTime") as DateTime? ?? t) <= t).ToList();
         long mhz = running.GroupBy(v => Val(v, "runtime.host") as ManagedObjectReference).Sum(g => Math.Min(g.Sum(VmCpuMhz), HostCapacityMhz(g.Key)));
         long memKb = running.Sum(v => (long)Num(v, "config.hardware.memoryMB") * 1024);
         long configuredMhz = vm != null ? Num(vm, "config.hardware.numCPU") * HostMhz(Val(vm, "runtime.host") as ManagedObjectReference) : hosts.Sum(h => (long)Num(h, "hardware.cpuInfo.numCpuCores") * HostMhz(h.MoRef));
         long configuredKb = vm != null ? Num(vm, "config.hardware.memoryMB") * 1024L : hosts.Sum(h => Convert.ToInt64(Val(h, "hardware.memorySize") ?? 0L) / 1024);
         switch (counter)
         {
            case "cpu.usagemhz": return mhz;
            case "cpu.usage": return configuredMhz == 0 ? 0 : mhz * 10000 / configuredMhz;
            case "mem.consumed": case "mem.active": case "mem.granted": return memKb;
            case "mem.usage": return configuredKb == 0 ? 0 : memKb * 10000 / configuredKb;
            case "sys.uptime":
               var boot = vm != null ? (running.Count == 0 ? null : Val(vm, "runtime.bootTime") as DateTime?) : host != null ? Val(host, "runtime.bootTime") as DateTime? : null;
               return boot == null || boot > t ? 0 : (long)(t - boot.Value).TotalSeconds;
            default: return 0;
         }
      }

      private long HostMhz(ManagedObjectReference host)
      {
         return host == null || !Exists(host) ? 0 : Convert.ToInt64(Val(Get(host), "hardware.cpuInfo.hz") ?? 0L) / 1000000;
      }

      /// <summary>A host's CPU capacity: its cores at its speed; what its VMs use is bounded by it.</summary>
      private long HostCapacityMhz(ManagedObjectReference host)
      {
         return host == null || !Exists(host) ? 0 : Num(Get(host), "hardware.cpuInfo.numCpuCores") * HostMhz(host);
      }

      /// <summary>A running VM uses all its CPUs at its host's speed, up to its CPU limit (-1: none).</summary>
      private long VmCpuMhz(VirtualMachine vm)
      {
         long limit = Convert.ToInt64(Val(vm, "config.cpuAllocation.limit") ?? -1L);
         long mhz = Num(vm, "config.hardware.numCPU") * HostMhz(vm.Runtime.Host);
         return limit >= 0 ? Math.Min(mhz, limit) : mhz;
      }
   }
}
