// Stand-in for the Vim server (in-process): the teaming policies a host's network holds (a switch's own, each port group's computed from its switch's), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// A switch's teaming policy is complete (missing parts take the defaults, the failover order its uplinks);
      /// a port group's computed policy is its switch's with the settings the port group sets itself over it.
      /// The host's vMotion option (Migrate.Enabled) is there, as on a new host; its route table holds the routes its addresses give.
      /// </summary>
      internal void ComputeHostNetwork(HostSystem host, HostNetworkInfo net)
      {
         // vMotion is enabled on a host unless its advanced option says otherwise.
         var options = (OptionManager)Get(host.ConfigManager.AdvancedOption);
         if (!(options.Setting ?? new OptionValue[0]).Any(o => o.Key == "Migrate.Enabled")) options.Setting = Append(options.Setting, new OptionValue { Key = "Migrate.Enabled", Value = 1L }).ToArray();
         // Every VMkernel NIC is a candidate for each NIC type; a removed one is selected for none. vMotion's selection is the vMotion system's.
         var vnics = net.Vnic ?? new HostVirtualNic[0];
         var vmotion = (HostVMotionSystem)Get(host.ConfigManager.VmotionSystem);
         if (vmotion.NetConfig.SelectedVnic != null && !vnics.Any(v => v.Key == vmotion.NetConfig.SelectedVnic)) vmotion.NetConfig.SelectedVnic = null;
         vmotion.NetConfig.CandidateVnic = vnics.Select(v => v.Key).ToArray();
         foreach (var config in ((HostVirtualNicManager)Get(host.ConfigManager.VirtualNicManager)).Info.NetConfig ?? new VirtualNicManagerNetConfig[0])
         {
            Set(config, "candidateVnic", vnics);
            config.SelectedVnic = config.NicType == "vmotion" ? (vmotion.NetConfig.SelectedVnic == null ? new string[0] : new[] { vmotion.NetConfig.SelectedVnic }) : (config.SelectedVnic ?? new string[0]).Where(k => vnics.Any(v => v.Key == k)).ToArray();
         }
         // The route table: the default route over the default gateway, a route to the network of each VMkernel NIC with a static address, then the static routes.
         var table = net.RouteTableInfo ?? (net.RouteTableInfo = new HostIpRouteTableInfo());
         var routes = new List<HostIpRouteEntry>();
         var gateway = net.IpRouteConfig == null ? null : net.IpRouteConfig.DefaultGateway;
         if (!string.IsNullOrEmpty(gateway)) routes.Add(new HostIpRouteEntry { Network = "0.0.0.0", PrefixLength = 0, Gateway = gateway });
         foreach (var ip in vnics.Select(v => Val(v, "spec.ip") as HostIpConfig).Where(ip => ip != null && !ip.Dhcp && IPAddress.TryParse(ip.IpAddress, out _) && IPAddress.TryParse(ip.SubnetMask, out _)))
         {
            var address = IPAddress.Parse(ip.IpAddress).GetAddressBytes();
            var mask = IPAddress.Parse(ip.SubnetMask).GetAddressBytes();
            var network = new IPAddress(address.Select((b, i) => (byte)(b & mask[i])).ToArray()).ToString();
            var prefix = mask.Sum(b => Convert.ToString(b, 2).Count(c => c == '1'));
            if (!routes.Any(r => r.Network == network && r.PrefixLength == prefix)) routes.Add(new HostIpRouteEntry { Network = network, PrefixLength = prefix, Gateway = "0.0.0.0" });
         }
         routes.AddRange((table.IpRoute ?? new HostIpRouteEntry[0]).Where(r => r.Gateway != "0.0.0.0" && !(r.Network == "0.0.0.0" && r.PrefixLength == 0)));
         table.IpRoute = routes.ToArray();
         table.Ipv6Route = table.Ipv6Route ?? new HostIpRouteEntry[0];
         foreach (var sw in net.Vswitch ?? new HostVirtualSwitch[0])
         {
            // A switch lists the keys of the port groups on it (a renamed port group has a new key).
            sw.Portgroup = (net.Portgroup ?? new HostPortGroup[0]).Where(p => p.Vswitch == sw.Key).Select(p => p.Key).ToArray();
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
