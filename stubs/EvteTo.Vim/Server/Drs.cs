// Stand-in for the Vim server (in-process): DRS recommendations of a cluster, computed from its rules and where its VMs run, written from the callers in this project.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The rating of a recommendation that fixes a rule violation (priority 1).</summary>
      private const int RuleFixRating = 5;

      /// <summary>
      /// Runs DRS over a cluster: with DRS on, each enabled VM-VM rule whose powered-on VMs break it gives migration
      /// recommendations. Keep-together: the VMs not on the host that runs most of them go there. Separate: all but one of
      /// the VMs sharing a host go to the cluster's connected hosts that run none of them, the least loaded first.
      /// A recommendation that stays the same keeps its key. Fully automated DRS applies them at once instead. A VM's own DRS
      /// setting (off, or another level) goes before the cluster's.
      /// </summary>
      internal void RefreshDrsRecommendations(ClusterComputeResource cluster)
      {
         var result = new List<ClusterRecommendation>();
         var old = cluster.Recommendation ?? new ClusterRecommendation[0];
         if (Equals(Val(cluster.ConfigurationEx, "drsConfig.enabled"), true))
         {
            var hosts = (cluster.Host ?? new ManagedObjectReference[0]).Where(Exists).Select(h => (HostSystem)Get(h))
               .Where(h => h.Runtime != null && h.Runtime.ConnectionState == HostSystemConnectionState.connected && h.Runtime.InMaintenanceMode != true).ToList();
            // A VM whose own DRS setting is off takes no part.
            var overrides = ((Val(cluster.Configuration, "drsVmConfig") as ClusterDrsVmConfigInfo[]) ?? new ClusterDrsVmConfigInfo[0]).Where(c => c.Key != null).ToList();
            var running = PoweredOnVms(cluster).Where(v => !overrides.Any(c => v.MoRef.Equals(c.Key) && c.Enabled == false)).ToList();
            foreach (var rule in ((Val(cluster.Configuration, "rule") as ClusterRuleInfo[]) ?? new ClusterRuleInfo[0]).Where(r => r.Enabled == true))
            {
               var members = ((Val(rule, "vm") as ManagedObjectReference[]) ?? new ManagedObjectReference[0]).Select(r => running.FirstOrDefault(v => v.MoRef.Equals(r))).Where(v => v != null).ToList();
               if (rule is ClusterAffinityRuleSpec)
               {
                  var byHost = members.GroupBy(v => v.Runtime.Host).OrderByDescending(g => g.Count()).ToList();
                  if (byHost.Count < 2) continue;
                  var target = (HostSystem)Get(byHost[0].Key);
                  foreach (var vm in byHost.Skip(1).SelectMany(g => g)) result.Add(MigrationRecommendation(old, vm, target, "Fix affinity rule '" + rule.Name + "': keep its virtual machines together."));
               }
               else if (rule is ClusterAntiAffinityRuleSpec)
               {
                  var free = hosts.Where(h => !members.Any(v => h.MoRef.Equals(v.Runtime.Host))).OrderBy(h => running.Count(v => h.MoRef.Equals(v.Runtime.Host))).ToList();
                  foreach (var vm in members.GroupBy(v => v.Runtime.Host).SelectMany(g => g.Skip(1)))
                  {
                     if (free.Count == 0) break;
                     result.Add(MigrationRecommendation(old, vm, free[0], "Fix anti-affinity rule '" + rule.Name + "': keep its virtual machines apart."));
                     free.RemoveAt(0);
                  }
               }
            }
         }
         // Fully automated DRS (the cluster's level, or the VM's own) carries out its migrations itself.
         var vmConfig = ((Val(cluster.Configuration, "drsVmConfig") as ClusterDrsVmConfigInfo[]) ?? new ClusterDrsVmConfigInfo[0]).Where(c => c.Key != null && c.Enabled != false).ToList();
         var clusterBehavior = Val(cluster.ConfigurationEx, "drsConfig.defaultVmBehavior");
         foreach (var rec in result.Where(r => Equals(vmConfig.Where(c => c.Key.Equals(r.Target)).Select(c => (object)c.Behavior).FirstOrDefault() ?? clusterBehavior, DrsBehavior.fullyAutomated)).ToList())
         {
            ApplyClusterActions(rec);
            result.Remove(rec);
         }
         cluster.Recommendation = result.ToArray();
      }

      private ClusterRecommendation MigrationRecommendation(ClusterRecommendation[] old, VirtualMachine vm, HostSystem target, string reason)
      {
         var same = old.FirstOrDefault(r => vm.MoRef.Equals(r.Target) && r.Action != null && r.Action.OfType<ClusterMigrationAction>().Any(a => target.MoRef.Equals(Val(a, "drsMigration.destination"))));
         var action = Make<ClusterMigrationAction>("target", vm.MoRef, "drsMigration", Make<ClusterDrsMigration>("source", vm.Runtime.Host, "destination", target.MoRef));
         return Make<ClusterRecommendation>("key", same != null ? same.Key : Interlocked.Increment(ref _nextId).ToString(), "rating", RuleFixRating, "reasonText", reason, "target", vm.MoRef, "action", new ClusterAction[] { action });
      }

      /// <summary>Carries out the actions of a recommendation: a migration moves its VM to the destination host.</summary>
      internal void ApplyClusterActions(ClusterRecommendation rec)
      {
         foreach (var migration in (rec.Action ?? new ClusterAction[0]).OfType<ClusterMigrationAction>())
         {
            VirtualMachine_RelocateVM(Get<VirtualMachine>(migration.Target), Make<VirtualMachineRelocateSpec>("host", Val(migration, "drsMigration.destination")), null);
         }
      }
   }
}
