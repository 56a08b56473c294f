// Stand-in for the Vim server (in-process): the teaming policies a host's network holds (a switch's own, each port group's computed from its switch's), written from the callers in this project.
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// A switch's teaming policy is complete (missing parts take the defaults, the failover order its uplinks);
      /// a port group's computed policy is its switch's with the settings the port group sets itself over it.
      /// </summary>
      internal static void ComputeNetworkPolicies(HostNetworkInfo net)
      {
         foreach (var sw in net.Vswitch ?? new HostVirtualSwitch[0])
         {
            if (sw.Spec == null) sw.Spec = new HostVirtualSwitchSpec { NumPorts = sw.NumPorts };
            if (sw.Spec.Policy == null) sw.Spec.Policy = new HostNetworkPolicy();
            var teaming = sw.Spec.Policy.NicTeaming ?? (sw.Spec.Policy.NicTeaming = new HostNicTeamingPolicy());
            teaming.Policy = teaming.Policy ?? "loadbalance_srcid";
            teaming.NotifySwitches = teaming.NotifySwitches ?? true;
            teaming.RollingOrder = teaming.RollingOrder ?? false;
            teaming.FailureCriteria = teaming.FailureCriteria ?? new HostNicFailureCriteria();
            teaming.FailureCriteria.CheckBeacon = teaming.FailureCriteria.CheckBeacon ?? false;
            teaming.NicOrder = teaming.NicOrder ?? new HostNicOrderPolicy { ActiveNic = (Val(sw.Spec, "bridge.nicDevice") as string[]) ?? new string[0] };
         }
         foreach (var pg in net.Portgroup ?? new HostPortGroup[0])
         {
            var sw = (net.Vswitch ?? new HostVirtualSwitch[0]).FirstOrDefault(v => v.Key == pg.Vswitch);
            if (sw == null) continue;
            if (pg.Spec.Policy == null) pg.Spec.Policy = new HostNetworkPolicy();
            var own = pg.Spec.Policy.NicTeaming;
            var computed = (HostNicTeamingPolicy)PropertyPath.Clone(sw.Spec.Policy.NicTeaming);
            if (own != null)
            {
               computed.Policy = own.Policy ?? computed.Policy;
               computed.NotifySwitches = own.NotifySwitches ?? computed.NotifySwitches;
               computed.RollingOrder = own.RollingOrder ?? computed.RollingOrder;
               if (own.FailureCriteria != null) computed.FailureCriteria = (HostNicFailureCriteria)Merge(computed.FailureCriteria, PropertyPath.Clone(own.FailureCriteria));
               if (own.NicOrder != null) computed.NicOrder = (HostNicOrderPolicy)PropertyPath.Clone(own.NicOrder);
            }
            pg.ComputedPolicy = new HostNetworkPolicy { NicTeaming = computed };
         }
      }
   }
}
