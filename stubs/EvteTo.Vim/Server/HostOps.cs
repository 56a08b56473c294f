// Stand-in for the Vim server (in-process): what a host's configuration managers do to its network, storage, services, firewall, time, accounts and options, written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private readonly Dictionary<string, Dictionary<string, string>> _hostState = new Dictionary<string, Dictionary<string, string>>();

      /// <summary>Per-host key/value state (kernel module options, accounts ...).</summary>
      private Dictionary<string, string> HostBag(HostSystem host, string kind)
      {
         Dictionary<string, string> bag;
         if (!_hostState.TryGetValue(host.MoRef.Value + "/" + kind, out bag)) _hostState[host.MoRef.Value + "/" + kind] = bag = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
         return bag;
      }

      private static VimException NotFoundFault(string what) { return Faults.Raise(new NotFound(), what + " was not found."); }

      private static VimException ExistsFault(string name) { return Faults.Raise(Make<AlreadyExists>("name", name), name + " already exists."); }

      // ---- network ----

      private HostNetworkInfo Net(HostNetworkSystem ns) { return ns.NetworkInfo; }

      private void NetworkChanged(HostNetworkSystem ns) { SyncHostManagers(HostOf(ns)); }

      internal void HostNetworkSystem_AddVirtualSwitch(HostNetworkSystem ns, string vswitchName, HostVirtualSwitchSpec spec)
      {
         var net = Net(ns);
         if ((net.Vswitch ?? new HostVirtualSwitch[0]).Any(v => v.Name == vswitchName)) throw ExistsFault(vswitchName);
         var ports = spec == null || spec.NumPorts == 0 ? 128 : spec.NumPorts;
         net.Vswitch = Append(net.Vswitch, Make<HostVirtualSwitch>("name", vswitchName, "key", "key-vim.host.VirtualSwitch-" + vswitchName, "numPorts", ports, "numPortsAvailable", ports - 8,
            "mtu", spec == null ? 1500 : (object)spec.Mtu ?? 1500, "portgroup", new string[0], "pnic", BridgeNics(net, spec), "spec", spec ?? new HostVirtualSwitchSpec { NumPorts = ports })).ToArray();
         NetworkChanged(ns);
      }

      private static string[] BridgeNics(HostNetworkInfo net, HostVirtualSwitchSpec spec)
      {
         var devices = Val(spec, "bridge.nicDevice") as string[] ?? new string[0];
         var bad = devices.FirstOrDefault(d => !(net.Pnic ?? new PhysicalNic[0]).Any(p => p.Device == d));
         if (bad != null) throw NotFoundFault("The physical NIC " + bad);
         return devices.Select(d => "key-vim.host.PhysicalNic-" + d).ToArray();
      }

      private static HostVirtualSwitch Switch(HostNetworkInfo net, string name)
      {
         var sw = (net.Vswitch ?? new HostVirtualSwitch[0]).FirstOrDefault(v => v.Name == name);
         if (sw == null) throw NotFoundFault("The virtual switch " + name);
         return sw;
      }

      internal void HostNetworkSystem_UpdateVirtualSwitch(HostNetworkSystem ns, string vswitchName, HostVirtualSwitchSpec spec)
      {
         var net = Net(ns);
         var sw = Switch(net, vswitchName); var pnic = BridgeNics(net, spec);
         sw.Spec = spec;
         if (spec.NumPorts > 0) { sw.NumPorts = spec.NumPorts; sw.NumPortsAvailable = spec.NumPorts - 8; }
         if (spec.Mtu != null) sw.Mtu = spec.Mtu;
         Set(sw, "pnic", pnic);
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_RemoveVirtualSwitch(HostNetworkSystem ns, string vswitchName)
      {
         var net = Net(ns);
         var sw = Switch(net, vswitchName);
         if ((net.Portgroup ?? new HostPortGroup[0]).Any(p => p.Vswitch == sw.Key && (net.Vnic ?? new HostVirtualNic[0]).Any(v => v.Portgroup == p.Spec.Name)))
         {
            throw Faults.Raise(Make<ResourceInUse>("name", vswitchName), "The virtual switch " + vswitchName + " has virtual NICs in use.");
         }
         foreach (var pg in (net.Portgroup ?? new HostPortGroup[0]).Where(p => p.Vswitch == sw.Key).ToList()) RemovePortGroup(ns, pg.Spec.Name);
         net.Vswitch = net.Vswitch.Where(v => v != sw).ToArray();
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_AddPortGroup(HostNetworkSystem ns, HostPortGroupSpec portgrp)
      {
         var net = Net(ns);
         if ((net.Portgroup ?? new HostPortGroup[0]).Any(p => p.Spec.Name == portgrp.Name)) throw ExistsFault(portgrp.Name);
         if (portgrp.VlanId < 0 || portgrp.VlanId > 4095) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "portgrp.vlanId"), "The VLAN ID " + portgrp.VlanId + " is not valid (0-4095).");
         var sw = Switch(net, portgrp.VswitchName);
         var pg = NewPortGroup(portgrp.Name, portgrp.VswitchName, portgrp.VlanId);
         pg.Spec = portgrp;
         net.Portgroup = Append(net.Portgroup, pg).ToArray();
         sw.Portgroup = Append(sw.Portgroup, pg.Key).ToArray();
         FindOrAddNetwork(portgrp.Name, HostOf(ns));
         NetworkChanged(ns);
      }

      private static HostPortGroup PortGroup(HostNetworkInfo net, string name)
      {
         var pg = (net.Portgroup ?? new HostPortGroup[0]).FirstOrDefault(p => p.Spec.Name == name);
         if (pg == null) throw NotFoundFault("The port group " + name);
         return pg;
      }

      internal void HostNetworkSystem_UpdatePortGroup(HostNetworkSystem ns, string pgName, HostPortGroupSpec portgrp)
      {
         var net = Net(ns);
         var pg = PortGroup(net, pgName);
         if (portgrp.Name != pgName && net.Portgroup.Any(p => p.Spec.Name == portgrp.Name)) throw ExistsFault(portgrp.Name);
         var oldSwitch = Switch(net, pg.Spec.VswitchName);
         var newSwitch = Switch(net, portgrp.VswitchName ?? pg.Spec.VswitchName);
         portgrp.VswitchName = portgrp.VswitchName ?? pg.Spec.VswitchName;
         pg.Spec = portgrp;
         pg.Vswitch = newSwitch.Key;
         if (oldSwitch != newSwitch) { oldSwitch.Portgroup = oldSwitch.Portgroup.Where(k => k != pg.Key).ToArray(); newSwitch.Portgroup = Append(newSwitch.Portgroup, pg.Key).ToArray(); }
         if (pgName != pg.Spec.Name)
         {
            pg.Key = "key-vim.host.PortGroup-" + pg.Spec.Name;
            foreach (var v in net.Vnic ?? new HostVirtualNic[0]) if (v.Portgroup == pgName) v.Portgroup = pg.Spec.Name;
            FindOrAddNetwork(pg.Spec.Name, HostOf(ns));
         }
         NetworkChanged(ns);
      }

      private void RemovePortGroup(HostNetworkSystem ns, string pgName)
      {
         var net = Net(ns);
         var pg = PortGroup(net, pgName);
         if ((net.Vnic ?? new HostVirtualNic[0]).Any(v => v.Portgroup == pgName)) throw Faults.Raise(Make<ResourceInUse>("name", pgName), "The port group " + pgName + " is in use.");
         net.Portgroup = net.Portgroup.Where(p => p != pg).ToArray();
         foreach (var sw in net.Vswitch ?? new HostVirtualSwitch[0]) sw.Portgroup = (sw.Portgroup ?? new string[0]).Where(k => k != pg.Key).ToArray();
         var host = HostOf(ns);
         var network = (host.Network ?? new ManagedObjectReference[0]).Select(r => Get(r) as Network).FirstOrDefault(n => n != null && n.Name == pgName);
         if (network != null)
         {
            host.Network = Without(host.Network, network.MoRef);
            network.Host = Without(network.Host, host.MoRef);
            if (network.Host.Length == 0 && (network.Vm ?? new ManagedObjectReference[0]).Length == 0)
            {
               var dc = DatacenterOf(network);
               if (dc != null) dc.Network = Without(dc.Network, network.MoRef);
               Detach(network);
               Remove(network.MoRef);
            }
         }
      }

      internal void HostNetworkSystem_RemovePortGroup(HostNetworkSystem ns, string pgName)
      {
         RemovePortGroup(ns, pgName);
         NetworkChanged(ns);
      }

      private string AddVnic(HostNetworkSystem ns, string portgroup, HostVirtualNicSpec nic, bool console)
      {
         var net = Net(ns);
         PortGroup(net, portgroup);
         var all = (net.Vnic ?? new HostVirtualNic[0]).Concat(net.ConsoleVnic ?? new HostVirtualNic[0]).ToList();
         var prefix = console ? "vswif" : "vmk";
         int n = 0;
         while (all.Any(v => v.Device == prefix + n)) n++;
         var device = prefix + n;
         if (nic.Mac == null) nic.Mac = string.Format("00:50:56:7f:{0:x2}:{1:x2}", int.Parse(HostOf(ns).MoRef.Value.Split('-').Last()) & 0xff, n);
         if (nic.Mtu == null) nic.Mtu = 1500;
         var vnic = new HostVirtualNic { Device = device, Key = "key-vim.host.VirtualNic-" + device, Portgroup = portgroup, Spec = nic };
         if (console) net.ConsoleVnic = Append(net.ConsoleVnic, vnic).ToArray(); else net.Vnic = Append(net.Vnic, vnic).ToArray();
         NetworkChanged(ns);
         return device;
      }

      internal string HostNetworkSystem_AddVirtualNic(HostNetworkSystem ns, string portgroup, HostVirtualNicSpec nic) { return AddVnic(ns, portgroup, nic, false); }

      internal string HostNetworkSystem_AddServiceConsoleVirtualNic(HostNetworkSystem ns, string portgroup, HostVirtualNicSpec nic) { return AddVnic(ns, portgroup, nic, true); }

      private HostVirtualNic Vnic(HostVirtualNic[] list, string device)
      {
         var vnic = (list ?? new HostVirtualNic[0]).FirstOrDefault(v => v.Device == device);
         if (vnic == null) throw NotFoundFault("The virtual NIC " + device);
         return vnic;
      }

      internal void HostNetworkSystem_UpdateVirtualNic(HostNetworkSystem ns, string device, HostVirtualNicSpec nic)
      {
         var vnic = Vnic(Net(ns).Vnic, device);
         vnic.Spec = (HostVirtualNicSpec)Merge(vnic.Spec ?? new HostVirtualNicSpec(), nic);
         // There is no DHCP server behind the stand-in: an address taken by DHCP stays empty.
         if (nic.Ip != null && nic.Ip.Dhcp) { vnic.Spec.Ip.Dhcp = true; vnic.Spec.Ip.IpAddress = nic.Ip.IpAddress ?? ""; vnic.Spec.Ip.SubnetMask = nic.Ip.SubnetMask ?? ""; }
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdateServiceConsoleVirtualNic(HostNetworkSystem ns, string device, HostVirtualNicSpec nic)
      {
         var vnic = Vnic(Net(ns).ConsoleVnic, device);
         vnic.Spec = (HostVirtualNicSpec)Merge(vnic.Spec ?? new HostVirtualNicSpec(), nic);
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_RemoveVirtualNic(HostNetworkSystem ns, string device)
      {
         var net = Net(ns);
         var vnic = Vnic(net.Vnic, device);
         net.Vnic = net.Vnic.Where(v => v != vnic).ToArray();
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_RemoveServiceConsoleVirtualNic(HostNetworkSystem ns, string device)
      {
         var net = Net(ns);
         var vnic = Vnic(net.ConsoleVnic, device);
         net.ConsoleVnic = net.ConsoleVnic.Where(v => v != vnic).ToArray();
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdatePhysicalNicLinkSpeed(HostNetworkSystem ns, string device, PhysicalNicLinkInfo linkSpeed)
      {
         var pnic = (Net(ns).Pnic ?? new PhysicalNic[0]).FirstOrDefault(p => p.Device == device);
         if (pnic == null) throw NotFoundFault("The physical NIC " + device);
         // On a real host a null link speed means auto-negotiate. This stub instead fixes the NIC
         // at 1000 Mb full duplex and stores null as the configured speed.
         pnic.LinkSpeed = linkSpeed ?? Make<PhysicalNicLinkInfo>("speedMb", 1000, "duplex", true);
         Set(pnic, "spec.linkSpeed", linkSpeed);
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdateDnsConfig(HostNetworkSystem ns, HostDnsConfig config)
      {
         if (config.Dhcp && !string.IsNullOrEmpty((string)Val(config, "virtualNicDevice"))) Vnic(Net(ns).Vnic, (string)Val(config, "virtualNicDevice"));
         Net(ns).DnsConfig = (HostDnsConfig)Merge(Net(ns).DnsConfig ?? new HostDnsConfig(), config);
         Net(ns).DnsConfig.Dhcp = config.Dhcp;
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdateIpRouteConfig(HostNetworkSystem ns, HostIpRouteConfig config)
      {
         Net(ns).IpRouteConfig = (HostIpRouteConfig)Merge(Net(ns).IpRouteConfig ?? new HostIpRouteConfig(), config);
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdateConsoleIpRouteConfig(HostNetworkSystem ns, HostIpRouteConfig config)
      {
         Net(ns).ConsoleIpRouteConfig = (HostIpRouteConfig)Merge(Net(ns).ConsoleIpRouteConfig ?? new HostIpRouteConfig(), config);
         NetworkChanged(ns);
      }

      internal void HostNetworkSystem_UpdateIpRouteTableConfig(HostNetworkSystem ns, HostIpRouteTableConfig config)
      {
         var routes = ((Val(Net(ns), "routeTableInfo.ipRoute") as Array) ?? new object[0]).Cast<object>().ToList();
         foreach (var change in (Val(config, "ipRoute") as Array) ?? new object[0])
         {
            var op = Convert.ToString(Val(change, "changeOperation"));
            var route = Val(change, "route") ?? change;
            var removed = routes.RemoveAll(r => Equals(Val(r, "network"), Val(route, "network")) && Equals(Val(r, "prefixLength"), Val(route, "prefixLength")));
            if (op == "add" && removed > 0) throw ExistsFault("The route to " + Val(route, "network") + "/" + Val(route, "prefixLength"));
            if (op == "remove" && removed == 0) throw NotFoundFault("The route to " + Val(route, "network") + "/" + Val(route, "prefixLength"));
            if (op != "remove") routes.Add(route);
         }
         Set(Net(ns), "routeTableInfo.ipRoute", routes);
         NetworkChanged(ns);
      }

      /// <summary>Applies port group changes of a network config (the part the callers send).</summary>
      internal HostNetworkConfigResult HostNetworkSystem_UpdateNetworkConfig(HostNetworkSystem ns, HostNetworkConfig config, string changeMode)
      {
         // changeMode is never read, so a replace request is applied like modify. Only the port
         // group and virtual switch entries and the IPv6 flag are applied; the rest of the config
         // is ignored. The result always lists no created virtual NIC devices, while a real host
         // reports any it added.
         foreach (var pgc in config.Portgroup ?? new HostPortGroupConfig[0])
         {
            var spec = (HostPortGroupSpec)Val(pgc, "spec");
            var op = Convert.ToString(Val(pgc, "changeOperation"));
            if (op == "remove") RemovePortGroup(ns, spec.Name);
            else if (op == "add") HostNetworkSystem_AddPortGroup(ns, spec);
            else HostNetworkSystem_UpdatePortGroup(ns, spec.Name, spec);
         }
         foreach (var swc in (Val(config, "vswitch") as Array) ?? new object[0])
         {
            var name = (string)Val(swc, "name");
            var op = Convert.ToString(Val(swc, "changeOperation"));
            if (op == "remove") HostNetworkSystem_RemoveVirtualSwitch(ns, name);
            else if (op == "add") HostNetworkSystem_AddVirtualSwitch(ns, name, (HostVirtualSwitchSpec)Val(swc, "spec"));
            else HostNetworkSystem_UpdateVirtualSwitch(ns, name, (HostVirtualSwitchSpec)Val(swc, "spec"));
         }
         if (config.IpV6Enabled != null) Net(ns).IpV6Enabled = config.IpV6Enabled;
         NetworkChanged(ns);
         return new HostNetworkConfigResult { VnicDevice = new string[0], ConsoleVnicDevice = new string[0] };
      }

      internal void HostVMotionSystem_SelectVnic(HostVMotionSystem vs, string device)
      {
         Vnic(Net((HostNetworkSystem)Get(HostOf(vs).ConfigManager.NetworkSystem)).Vnic, device);
         vs.NetConfig.SelectedVnic = "key-vim.host.VirtualNic-" + device;
         Set(NicTypeConfig((HostVirtualNicManager)Get(HostOf(vs).ConfigManager.VirtualNicManager), "vmotion"), "selectedVnic", new[] { vs.NetConfig.SelectedVnic });
         SyncHostManagers(HostOf(vs));
      }

      internal void HostVMotionSystem_DeselectVnic(HostVMotionSystem vs)
      {
         vs.NetConfig.SelectedVnic = null;
         Set(NicTypeConfig((HostVirtualNicManager)Get(HostOf(vs).ConfigManager.VirtualNicManager), "vmotion"), "selectedVnic", new string[0]);
         SyncHostManagers(HostOf(vs));
      }

      private object NicTypeConfig(HostVirtualNicManager m, string nicType)
      {
         var config = ((Val(m.Info, "netConfig") as Array) ?? new object[0]).Cast<object>().FirstOrDefault(c => Equals(Val(c, "nicType"), nicType));
         if (config == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "nicType"), "Unknown NIC type " + nicType + ".");
         return config;
      }

      internal void HostVirtualNicManager_SelectVnicForNicType(HostVirtualNicManager m, string nicType, string device)
      {
         var config = NicTypeConfig(m, nicType);
         Vnic(Net((HostNetworkSystem)Get(HostOf(m).ConfigManager.NetworkSystem)).Vnic, device);
         var key = "key-vim.host.VirtualNic-" + device;
         var selected = ((Val(config, "selectedVnic") as string[]) ?? new string[0]).ToList();
         if (!selected.Contains(key)) selected.Add(key);
         Set(config, "selectedVnic", selected.ToArray());
         if (nicType == "vmotion") ((HostVMotionSystem)Get(HostOf(m).ConfigManager.VmotionSystem)).NetConfig.SelectedVnic = key;
         SyncHostManagers(HostOf(m));
      }

      internal void HostVirtualNicManager_DeselectVnicForNicType(HostVirtualNicManager m, string nicType, string device)
      {
         var config = NicTypeConfig(m, nicType);
         Set(config, "selectedVnic", ((Val(config, "selectedVnic") as string[]) ?? new string[0]).Where(k => k != "key-vim.host.VirtualNic-" + device).ToArray());
         if (nicType == "vmotion") ((HostVMotionSystem)Get(HostOf(m).ConfigManager.VmotionSystem)).NetConfig.SelectedVnic = null;
         SyncHostManagers(HostOf(m));
      }

      // ---- services, firewall, time ----

      private HostService Service(HostServiceSystem ss, string id)
      {
         var svc = ((HostService[])Val(ss.ServiceInfo, "service") ?? new HostService[0]).FirstOrDefault(s => s.Key == id);
         if (svc == null) throw NotFoundFault("The service " + id);
         return svc;
      }

      internal void HostServiceSystem_RefreshServices(HostServiceSystem ss) { SyncHostManagers(HostOf(ss)); }

      internal void HostServiceSystem_StartService(HostServiceSystem ss, string id)
      {
         var svc = Service(ss, id);
         if (svc.Running) throw Faults.Raise(new InvalidState(), "The service " + id + " is already running.");
         svc.Running = true;
         SyncHostManagers(HostOf(ss));
      }

      internal void HostServiceSystem_StopService(HostServiceSystem ss, string id)
      {
         var svc = Service(ss, id);
         if (!svc.Running) throw Faults.Raise(new InvalidState(), "The service " + id + " is not running.");
         svc.Running = false;
         SyncHostManagers(HostOf(ss));
      }

      internal void HostServiceSystem_RestartService(HostServiceSystem ss, string id)
      {
         Service(ss, id).Running = true;
         SyncHostManagers(HostOf(ss));
      }

      internal void HostServiceSystem_UpdateServicePolicy(HostServiceSystem ss, string id, string policy)
      {
         if (policy != "on" && policy != "off" && policy != "automatic") throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "policy"), "Invalid policy " + policy + ".");
         Service(ss, id).Policy = policy;
         SyncHostManagers(HostOf(ss));
      }

      private HostFirewallRuleset Ruleset(HostFirewallSystem fs, string id)
      {
         var rs = (fs.FirewallInfo.Ruleset ?? new HostFirewallRuleset[0]).FirstOrDefault(r => r.Key == id);
         if (rs == null) throw NotFoundFault("The firewall ruleset " + id);
         return rs;
      }

      internal void HostFirewallSystem_EnableRuleset(HostFirewallSystem fs, string id) { Ruleset(fs, id).Enabled = true; SyncHostManagers(HostOf(fs)); }

      internal void HostFirewallSystem_DisableRuleset(HostFirewallSystem fs, string id)
      {
         var rs = Ruleset(fs, id);
         if (Equals(Val(rs, "required"), true)) throw Faults.Raise(new NotSupported(), "The ruleset " + id + " is required.");
         rs.Enabled = false;
         SyncHostManagers(HostOf(fs));
      }

      internal void HostFirewallSystem_UpdateDefaultPolicy(HostFirewallSystem fs, HostFirewallDefaultPolicy defaultPolicy)
      {
         fs.FirewallInfo.DefaultPolicy = (HostFirewallDefaultPolicy)Merge(fs.FirewallInfo.DefaultPolicy ?? new HostFirewallDefaultPolicy(), defaultPolicy);
         SyncHostManagers(HostOf(fs));
      }

      private static readonly string[] s_timeZones = { "UTC:0", "GMT:0", "Europe/London:0", "Europe/Berlin:3600", "Europe/Sofia:7200", "America/New_York:-18000", "America/Los_Angeles:-28800", "Asia/Tokyo:32400" };

      internal HostDateTimeSystemTimeZone[] HostDateTimeSystem_QueryAvailableTimeZones(HostDateTimeSystem ds)
      {
         // Only these eight fixed zones are returned, whereas a real host returns the whole zone
         // database it carries. Each entry's key, name and description are the same text, and
         // gmtOffset is parsed from the number after the colon.
         return s_timeZones.Select(z => { var p = z.Split(':'); return Make<HostDateTimeSystemTimeZone>("key", p[0], "name", p[0], "description", p[0], "gmtOffset", int.Parse(p[1])); }).ToArray();
      }


      internal void HostDateTimeSystem_UpdateDateTimeConfig(HostDateTimeSystem ds, HostDateTimeConfig config)
      {
         if (config.TimeZone != null)
         {
            var zone = HostDateTimeSystem_QueryAvailableTimeZones(ds).FirstOrDefault(z => Equals(Val(z, "key"), config.TimeZone));
            if (zone == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "timeZone"), "Unknown time zone " + config.TimeZone + ".");
            ds.DateTimeInfo.TimeZone = zone;
         }
         if (config.NtpConfig != null) ds.DateTimeInfo.NtpConfig = config.NtpConfig;
         SyncHostManagers(HostOf(ds));
      }

      // ---- kernel modules, firmware, accounts, SNMP, autostart, diagnostics, patches, AD ----

      internal string[] HostKernelModuleSystem_QueryConfiguredModules(HostKernelModuleSystem ks)
      {
         var bag = HostBag(HostOf(ks), "modules");
         // The module list is seeded with fixed names rather than the modules a real host has
         // loaded. Any name added to the bag through option updates also shows up here. Seeding
         // happens on every query, so the option query and update below call this first to make
         // the seeded names found.
         foreach (var m in new[] { "vmkernel", "standin_net", "standin_scsi", "iscsi_vmk", "nfsclient", "vmfs3" }) if (!bag.ContainsKey(m)) bag[m] = "";
         return bag.Keys.OrderBy(k => k).ToArray();
      }

      internal string HostKernelModuleSystem_QueryConfiguredModuleOptionString(HostKernelModuleSystem ks, string name)
      {
         HostKernelModuleSystem_QueryConfiguredModules(ks);
         string options;
         if (!HostBag(HostOf(ks), "modules").TryGetValue(name, out options)) throw NotFoundFault("The module " + name);
         return options;
      }

      internal void HostKernelModuleSystem_UpdateModuleOptionString(HostKernelModuleSystem ks, string name, string options)
      {
         HostKernelModuleSystem_QueryConfiguredModuleOptionString(ks, name);
         HostBag(HostOf(ks), "modules")[name] = options ?? "";
      }

      internal void HostLocalAccountManager_CreateUser(HostLocalAccountManager am, HostAccountSpec user)
      {
         var users = HostBag(HostOf(am), "users");
         if (users.ContainsKey(user.Id)) throw ExistsFault(user.Id);
         users[user.Id] = user.Description ?? "";
         if (!_users.ContainsKey(user.Id)) _users[user.Id] = user.Password ?? "";
         KeepShellAccess(am, user);
      }

      /// <summary>A user of the host: one with a host account or, on a host reached directly, one who logs in (as its user directory lists them).</summary>
      private bool HostUserExists(HostLocalAccountManager am, string userName)
      {
         return HostBag(HostOf(am), "users").ContainsKey(userName) || (HostAgent && _users.ContainsKey(userName));
      }

      internal void HostLocalAccountManager_UpdateUser(HostLocalAccountManager am, HostAccountSpec user)
      {
         var users = HostBag(HostOf(am), "users");
         if (!HostUserExists(am, user.Id)) throw NotFoundFault("The user " + user.Id);
         if (user.Description != null) users[user.Id] = user.Description;
         if (user.Password != null) _users[user.Id] = user.Password;
         KeepShellAccess(am, user);
      }

      internal void HostLocalAccountManager_RemoveUser(HostLocalAccountManager am, string userName)
      {
         if (!HostUserExists(am, userName)) throw NotFoundFault("The user " + userName);
         HostBag(HostOf(am), "users").Remove(userName);
         if (HostAgent) _users.Remove(userName);
         foreach (var key in HostBag(HostOf(am), "members").Keys.Where(k => k.StartsWith(userName + "/")).ToList()) HostBag(HostOf(am), "members").Remove(key);
      }

      internal void HostLocalAccountManager_CreateGroup(HostLocalAccountManager am, HostAccountSpec group)
      {
         var groups = HostBag(HostOf(am), "groups");
         if (groups.ContainsKey(group.Id)) throw ExistsFault(group.Id);
         groups[group.Id] = group.Description ?? "";
      }

      internal void HostLocalAccountManager_RemoveGroup(HostLocalAccountManager am, string groupName)
      {
         if (!HostBag(HostOf(am), "groups").Remove(groupName)) throw NotFoundFault("The group " + groupName);
      }

      internal void HostLocalAccountManager_AssignUserToGroup(HostLocalAccountManager am, string user, string group)
      {
         if (!HostUserExists(am, user)) throw NotFoundFault("The user " + user);
         if (!HostBag(HostOf(am), "groups").ContainsKey(group)) throw NotFoundFault("The group " + group);
         var members = HostBag(HostOf(am), "members");
         if (members.ContainsKey(user + "/" + group)) throw ExistsFault(user + " in " + group);
         members[user + "/" + group] = "";
      }

      internal void HostLocalAccountManager_UnassignUserFromGroup(HostLocalAccountManager am, string user, string group)
      {
         if (!HostBag(HostOf(am), "members").Remove(user + "/" + group)) throw NotFoundFault("The user " + user + " in group " + group);
      }

      internal void HostSnmpSystem_ReconfigureSnmpAgent(HostSnmpSystem ss, HostSnmpConfigSpec spec)
      {
         ss.Configuration = (HostSnmpConfigSpec)Merge(ss.Configuration ?? new HostSnmpConfigSpec(), spec);
         // A destination without a host name (sent to clear the list) is no trap target.
         if (ss.Configuration.TrapTargets != null) ss.Configuration.TrapTargets = ss.Configuration.TrapTargets.Where(t => !string.IsNullOrEmpty(t.HostName)).ToArray();
      }

      internal void HostSnmpSystem_SendTestNotification(HostSnmpSystem ss)
      {
         if (!Equals(Val(ss.Configuration, "enabled"), true)) throw Faults.Raise(new InvalidState(), "The SNMP agent is not enabled.");
         var targets = Val(ss.Configuration, "trapTargets") as Array;
         // No trap is ever sent. The call only checks that the agent is enabled and has at least
         // one target, and otherwise returns without doing anything. A real host sends a test
         // notification to each target.
         if (targets == null || targets.Length == 0) throw Faults.Raise(new InvalidState(), "The SNMP agent has no trap targets.");
      }

      internal void HostAutoStartManager_ReconfigureAutostart(HostAutoStartManager am, HostAutoStartManagerConfig spec)
      {
         var defaults = Val(spec, "defaults");
         if (defaults != null) Set(am.Config, "defaults", Merge(Val(am.Config, "defaults"), defaults));
         var list = ((Val(am.Config, "powerInfo") as Array) ?? new object[0]).Cast<object>().ToList();
         foreach (var info in (Val(spec, "powerInfo") as Array) ?? new object[0])
         {
            var key = Val(info, "key") as ManagedObjectReference;
            Get<VirtualMachine>(key);
            list.RemoveAll(x => Equals(Val(x, "key"), key));
            // Orders stay unique: an entry put at an order already held moves that one and those after it down by one.
            var order = Val(info, "startOrder") as int?;
            if (order > 0 && list.Any(x => Equals(Val(x, "startOrder"), order))) foreach (var x in list.Where(x => (int)Val(x, "startOrder") >= order)) Set(x, "startOrder", (int)Val(x, "startOrder") + 1);
            if (!Equals(Val(info, "startAction"), "none") || !Equals(Val(info, "stopAction"), "none")) list.Add(info);
         }
         Set(am.Config, "powerInfo", list);
         SyncHostManagers(HostOf(am));
      }

      internal HostDiagnosticPartition[] HostDiagnosticSystem_QueryAvailablePartition(HostDiagnosticSystem ds) { return DiagnosticPartitions(ds).ToArray(); }

      internal void HostDiagnosticSystem_SelectActivePartition(HostDiagnosticSystem ds, HostScsiDiskPartition partition)
      {
         var found = partition == null ? null : DiagnosticPartitions(ds).FirstOrDefault(p => p.Id.DiskName == partition.DiskName && p.Id.Partition == partition.Partition);
         if (partition != null && found == null) throw Faults.Raise(new NotFound(), "The host has no diagnostic partition " + partition.Partition + " on " + partition.DiskName + ".");
         ds.ActivePartition = found;
      }

      private HostPatchManagerResult PatchResult(HostSystem host)
      {
         var installed = string.Join("", HostBag(host, "patches").Select(k => "<bulletin><id>" + System.Security.SecurityElement.Escape(k.Key) + "</id><installDate>" + k.Value.Split('|')[0] + "</installDate><summary>" + System.Security.SecurityElement.Escape("Installed from " + k.Value.Split('|')[1]) + "</summary></bulletin>"));
         return Make<HostPatchManagerResult>("xmlResult", "<esxupdate-response><version>1.0</version><bulletin-results>" + installed + "</bulletin-results></esxupdate-response>");
      }

      internal HostPatchManagerResult HostPatchManager_QueryHostPatch(HostPatchManager pm, HostPatchManagerPatchManagerOperationSpec spec) { return PatchResult(HostOf(pm)); }

      internal HostPatchManagerResult HostPatchManager_ScanHostPatchV2(HostPatchManager pm, string[] metaUrls, string[] bundleUrls, HostPatchManagerPatchManagerOperationSpec spec)
      {
         // The metadata and bundle URLs are only checked for presence and never fetched. The
         // result lists only bulletins already recorded as installed on this host, not what the
         // sources offer as a real scan would.
         if ((metaUrls == null || metaUrls.Length == 0) && (bundleUrls == null || bundleUrls.Length == 0)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "metaUrls"), "No patch source given.");
         return PatchResult(HostOf(pm));
      }

      internal HostPatchManagerResult HostPatchManager_InstallHostPatchV2(HostPatchManager pm, string[] metaUrls, string[] bundleUrls, string[] vibUrls, HostPatchManagerPatchManagerOperationSpec spec)
      {
         var host = HostOf(pm);
         NeedMaintenance(host);
         return InstallPatches(host, (metaUrls ?? new string[0]).Concat(bundleUrls ?? new string[0]).Concat(vibUrls ?? new string[0]));
      }

      internal void HostPatchManager_InstallHostPatch(HostPatchManager pm, HostPatchManagerLocator repository, string updateID, bool? force)
      {
         var host = HostOf(pm);
         NeedMaintenance(host);
         if (repository == null || string.IsNullOrEmpty(repository.Url)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "repository"), "No patch repository given.");
         var patches = HostBag(host, "patches");
         if (patches.ContainsKey(updateID) && force != true) throw Faults.Raise(new InvalidState(), "The update " + updateID + " is already installed.");
         // Nothing is downloaded or applied, unlike on a real host. The update ID is only recorded
         // with the current UTC time and the repository URL, joined by a bar, and PatchResult
         // later splits them apart again.
         patches[updateID] = DateTime.UtcNow.ToString("o") + "|" + repository.Url;
      }

      internal HostPatchManagerStatus[] HostPatchManager_ScanHostPatch(HostPatchManager pm, HostPatchManagerLocator repository, string[] updateID)
      {
         var patches = HostBag(HostOf(pm), "patches");
         // The repository is ignored. Every ID asked for, or every recorded ID when none are
         // given, is reported as applicable and as needing no reconnect; only the installed flag
         // reflects recorded state.
         return (updateID ?? patches.Keys.ToArray()).Select(id => Make<HostPatchManagerStatus>("id", id, "applicable", true, "installed", patches.ContainsKey(id), "reconnectRequired", false)).ToArray();
      }

      private object AdInfo(HostActiveDirectoryAuthentication ad)
      {
         var am = (HostAuthenticationManager)Get(HostOf(ad).ConfigManager.AuthenticationManager);
         return ((Val(am.Info, "authConfig") as Array) ?? new object[0]).Cast<object>().FirstOrDefault(x => x is HostActiveDirectoryInfo);
      }

      internal void HostActiveDirectoryAuthentication_JoinDomain(HostActiveDirectoryAuthentication ad, string domainName, string userName, string password)
      {
         var info = AdInfo(ad);
         if (Equals(Val(info, "enabled"), true)) throw Faults.Raise(new InvalidState(), "The host is already in domain " + Val(info, "joinedDomain") + ".");
         // The password is never checked and no domain controller is contacted; a real host
         // authenticates against the domain. Any non-empty domain and user name joins, and the
         // membership status is set to ok.
         if (string.IsNullOrEmpty(domainName) || string.IsNullOrEmpty(userName)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "domainName"), "Domain and user are required.");
         Set(info, "enabled", true);
         Set(info, "joinedDomain", domainName);
         Set(info, "domainMembershipStatus", "ok");
         Set(ad, "info", info);
         SyncHostManagers(HostOf(ad));
      }

      internal void HostActiveDirectoryAuthentication_LeaveCurrentDomain(HostActiveDirectoryAuthentication ad, bool force)
      {
         var info = AdInfo(ad);
         if (!Equals(Val(info, "enabled"), true)) throw Faults.Raise(new InvalidState(), "The host is not in a domain.");
         // The force flag is ignored, so leaving always succeeds while the host is joined. A real
         // host refuses to leave without force when domain accounts still hold permissions on it.
         Set(info, "enabled", false);
         Set(info, "joinedDomain", null);
         Set(info, "domainMembershipStatus", null);
         SyncHostManagers(HostOf(ad));
      }

      // ---- storage ----

      private HostHostBusAdapter Hba(HostStorageSystem ss, string device)
      {
         var hba = (ss.StorageDeviceInfo.HostBusAdapter ?? new HostHostBusAdapter[0]).FirstOrDefault(h => Equals(Val(h, "device"), device));
         if (hba == null) throw NotFoundFault("The host bus adapter " + device);
         return hba;
      }


      internal void HostStorageSystem_UpdateInternetScsiName(HostStorageSystem ss, string device, string iScsiName)
      {
         Set(Hba(ss, device), "iScsiName", iScsiName);
         SyncHostManagers(HostOf(ss));
      }

      internal void HostStorageSystem_UpdateInternetScsiAuthenticationProperties(HostStorageSystem ss, string device, HostInternetScsiHbaAuthenticationProperties props, HostInternetScsiHbaTargetSet targetSet)
      {
         var hba = Hba(ss, device);
         if (targetSet == null) Set(hba, "authenticationProperties", props);
         else
         {
            foreach (var t in ((Val(hba, "configuredSendTarget") as Array) ?? new object[0]).Cast<object>().Concat(((Val(hba, "configuredStaticTarget") as Array) ?? new object[0]).Cast<object>()))
            {
               var wanted = ((Val(targetSet, "sendTargets") as Array) ?? new object[0]).Cast<object>().Concat(((Val(targetSet, "staticTargets") as Array) ?? new object[0]).Cast<object>());
               if (wanted.Any(w => Equals(Val(w, "address"), Val(t, "address")) && Equals(Val(w, "port"), Val(t, "port")))) Set(t, "authenticationProperties", props);
            }
         }
         SyncHostManagers(HostOf(ss));
      }

      private void ChangeTargets(HostStorageSystem ss, string device, string property, Array targets, bool add)
      {
         var hba = Hba(ss, device);
         var list = ((Val(hba, property) as Array) ?? new object[0]).Cast<object>().ToList();
         foreach (var t in targets ?? new object[0])
         {
            var same = list.FirstOrDefault(x => Equals(Val(x, "address"), Val(t, "address")) && Equals(Val(x, "port") ?? 3260, Val(t, "port") ?? 3260) && Equals(Val(x, "iScsiName"), Val(t, "iScsiName")));
            if (add) { if (same != null) throw ExistsFault("The target " + Val(t, "address")); list.Add(t); }
            else { if (same == null) throw NotFoundFault("The target " + Val(t, "address")); list.Remove(same); }
         }
         Set(hba, property, list);
         SyncHostManagers(HostOf(ss));
      }

      internal void HostStorageSystem_AddInternetScsiSendTargets(HostStorageSystem ss, string device, HostInternetScsiHbaSendTarget[] targets) { ChangeTargets(ss, device, "configuredSendTarget", targets, true); }

      internal void HostStorageSystem_RemoveInternetScsiSendTargets(HostStorageSystem ss, string device, HostInternetScsiHbaSendTarget[] targets) { ChangeTargets(ss, device, "configuredSendTarget", targets, false); }

      internal void HostStorageSystem_AddInternetScsiStaticTargets(HostStorageSystem ss, string device, HostInternetScsiHbaStaticTarget[] targets) { ChangeTargets(ss, device, "configuredStaticTarget", targets, true); }

      internal void HostStorageSystem_RemoveInternetScsiStaticTargets(HostStorageSystem ss, string device, HostInternetScsiHbaStaticTarget[] targets) { ChangeTargets(ss, device, "configuredStaticTarget", targets, false); }

      /// <summary>Turns software iSCSI on or off; the software adapter goes online or offline with it.</summary>
      internal void HostStorageSystem_UpdateSoftwareInternetScsiEnabled(HostStorageSystem ss, bool enabled)
      {
         ss.StorageDeviceInfo.SoftwareInternetScsiEnabled = enabled;
         foreach (var hba in (ss.StorageDeviceInfo.HostBusAdapter ?? new HostHostBusAdapter[0]).Where(h => Equals(Val(h, "isSoftwareBased"), true))) Set(hba, "status", enabled ? "online" : "offline");
         SyncHostManagers(HostOf(ss));
      }

      // The stand-in host has no devices beyond those its state holds: a rescan or refresh reads that state anew into the host's configuration.
      internal void HostStorageSystem_RescanAllHba(HostStorageSystem ss) { SyncHostManagers(HostOf(ss)); }

      internal void HostStorageSystem_RescanVmfs(HostStorageSystem ss) { SyncHostManagers(HostOf(ss)); }

      internal void HostStorageSystem_RefreshStorageSystem(HostStorageSystem ss) { SyncHostManagers(HostOf(ss)); }

      private object Lun(HostStorageSystem ss, string lunId)
      {
         var lun = ((Val(ss.StorageDeviceInfo, "multipathInfo.lun") as Array) ?? new object[0]).Cast<object>().FirstOrDefault(l => Equals(Val(l, "id"), lunId) || Equals(Val(l, "key"), lunId) || Equals(Val(l, "lun"), lunId)
            || (ss.StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).Any(s => Equals(Val(s, "canonicalName"), lunId) && Equals(Val(s, "key"), Val(l, "lun"))));
         if (lun == null) throw NotFoundFault("The LUN " + lunId);
         return lun;
      }

      internal void HostStorageSystem_SetMultipathLunPolicy(HostStorageSystem ss, string lunId, HostMultipathInfoLogicalUnitPolicy policy)
      {
         // Only the fixed policy has a preferred path.
         Set(Lun(ss, lunId), "policy", policy is HostMultipathInfoFixedLogicalUnitPolicy && !(policy.Policy ?? "").ToLowerInvariant().EndsWith("fixed") ? new HostMultipathInfoLogicalUnitPolicy { Policy = policy.Policy } : policy);
         SyncHostManagers(HostOf(ss));
      }

      private object Path(HostStorageSystem ss, string pathName)
      {
         var path = ((Val(ss.StorageDeviceInfo, "multipathInfo.lun") as Array) ?? new object[0]).Cast<object>().SelectMany(l => ((Val(l, "path") as Array) ?? new object[0]).Cast<object>()).FirstOrDefault(p => Equals(Val(p, "name"), pathName));
         if (path == null) throw NotFoundFault("The path " + pathName);
         return path;
      }

      internal void HostStorageSystem_EnableMultipathPath(HostStorageSystem ss, string pathName) { var p = Path(ss, pathName); Set(p, "pathState", "active"); Set(p, "state", "active"); SyncHostManagers(HostOf(ss)); }

      internal void HostStorageSystem_DisableMultipathPath(HostStorageSystem ss, string pathName) { var p = Path(ss, pathName); Set(p, "pathState", "disabled"); Set(p, "state", "disabled"); SyncHostManagers(HostOf(ss)); }

      private ScsiLun Disk(HostStorageSystem ss, string devicePath)
      {
         var disk = (ss.StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).FirstOrDefault(l => Equals(Val(l, "devicePath"), devicePath) || Equals(Val(l, "canonicalName"), devicePath));
         if (disk == null) throw NotFoundFault("The disk " + devicePath);
         return disk;
      }

      /// <summary>A disk holding a datastore has one VMFS partition over its whole size; other disks have none.</summary>
      internal HostDiskPartitionInfo[] HostStorageSystem_RetrieveDiskPartitionInfo(HostStorageSystem ss, string[] devicePath)
      {
         return (devicePath ?? new string[0]).Select(p =>
         {
            var disk = Disk(ss, p);
            var name = (string)Val(disk, "canonicalName");
            var used = _vmfsDisks.Contains(HostOf(ss).MoRef.Value + "/" + name);
            HostDiskPartitionInfo stored;
            if (_partitions.TryGetValue(HostOf(ss).MoRef.Value + "/" + name, out stored)) return stored;
            var blocks = Convert.ToInt64(Val(disk, "capacity.block") ?? 0L);
            var total = Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks);
            var partitions = used ? new[] { Make<HostDiskPartitionAttributes>("partition", 1, "type", "vmfs", "startSector", 2048L, "endSector", blocks - 1) } : new HostDiskPartitionAttributes[0];
            return Make<HostDiskPartitionInfo>("deviceName", p, "spec", Make<HostDiskPartitionSpec>("partitionFormat", "gpt", "totalSectors", blocks, "chs", Chs(blocks), "partition", partitions),
               "layout", Make<HostDiskPartitionLayout>("total", total, "partition", used ? new[] { Make<HostDiskPartitionBlockRange>("partition", 1, "type", "vmfs", "start", Make<HostDiskDimensionsLba>("blockSize", 512, "block", 2048L), "end", Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks - 1)) } : new HostDiskPartitionBlockRange[0]));
         }).ToArray();
      }

      private readonly Dictionary<string, HostDiskPartitionInfo> _partitions = new Dictionary<string, HostDiskPartitionInfo>();

      internal HostDiskPartitionInfo HostStorageSystem_ComputeDiskPartitionInfo(HostStorageSystem ss, string devicePath, HostDiskPartitionLayout layout, string partitionFormat)
      {
         var info = HostStorageSystem_RetrieveDiskPartitionInfo(ss, new[] { devicePath })[0];
         Set(info, "layout", layout);
         Set(info, "spec", SpecOfLayout(info.Spec, layout));
         Set(info, "spec.partitionFormat", partitionFormat ?? "gpt");
         return info;
      }

      internal void HostStorageSystem_UpdateDiskPartitions(HostStorageSystem ss, string devicePath, HostDiskPartitionSpec spec)
      {
         var info = HostStorageSystem_RetrieveDiskPartitionInfo(ss, new[] { devicePath })[0];
         Set(info, "spec", spec);
         foreach (var block in info.Layout.Partition ?? new HostDiskPartitionBlockRange[0]) block.Type = ((spec.Partition ?? new HostDiskPartitionAttributes[0]).FirstOrDefault(a => a.Partition == block.Partition) ?? new HostDiskPartitionAttributes { Type = block.Type }).Type;
         _partitions[HostOf(ss).MoRef.Value + "/" + (string)Val(Disk(ss, devicePath), "canonicalName")] = info;
      }

      internal HostVmfsVolume HostStorageSystem_FormatVmfs(HostStorageSystem ss, HostVmfsSpec createSpec)
      {
         var host = HostOf(ss);
         var name = (string)Val(createSpec, "volumeName");
         var extent = Val(createSpec, "extent");
         var ds = CreateVmfs(host, name, Val(extent, "diskName") as string, extent);
         return (HostVmfsVolume)Val(ds.Info, "vmfs");
      }
   }
}
