// Stand-in for the Vim server (in-process): hosts (adding makes a host with plain devices), their states and their configuration managers, written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>A new data object with the given path/value pairs set (paths its class lacks are skipped).</summary>
      internal static T Make<T>(params object[] pairs) where T : new()
      {
         var obj = new T();
         for (int i = 0; i + 1 < pairs.Length; i += 2) Set(obj, (string)pairs[i], pairs[i + 1]);
         return obj;
      }

      /// <summary>The volume a mount shows: the VMFS volume itself when its class is a file system volume, else a plain one with its name, type and size.</summary>
      internal static object MountVolume(HostVmfsVolume volume, string name, long capacity)
      {
         if (typeof(HostFileSystemVolume).IsAssignableFrom(typeof(HostVmfsVolume))) return volume;
         return Make<HostFileSystemVolume>("name", name, "type", "VMFS", "capacity", capacity);
      }

      /// <summary>The disks that hold a VMFS volume, as "host-N/diskName".</summary>
      private readonly HashSet<string> _vmfsDisks = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

      internal static int Num(object obj, string path) { return Convert.ToInt32(Val(obj, path) ?? 0); }

      /// <summary>Copies the properties two objects share by name.</summary>
      internal static T CopyByName<T>(object from, T to)
      {
         foreach (var p in from.GetType().GetProperties())
         {
            var value = p.GetIndexParameters().Length == 0 ? p.GetValue(from) : null;
            if (value != null) Set(to, p.Name, value);
         }
         return to;
      }

      internal static List<T> Append<T>(object array, T item)
      {
         var list = ((array as Array) ?? new object[0]).Cast<T>().ToList();
         list.Add(item);
         return list;
      }

      private HostSystem FindHostByName(string name)
      {
         return All<HostSystem>().FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));
      }

      /// <summary>
      /// The license argument is ignored here, whereas the real server assigns the given license
      /// key to the new host.
      /// </summary>
      internal ManagedObjectReference Folder_AddStandaloneHost(Folder folder, HostConnectSpec spec, ComputeResourceConfigSpec compResSpec, bool addConnected, string license)
      {
         CheckChildType(folder, "ComputeResource");
         var name = (string)Val(spec, "hostName");
         CheckHostSpec(name);
         CheckNewName(folder, name);
         var cr = NewComputeResource(new ComputeResource(), folder, name, "domain-s");
         if (compResSpec != null) cr.ConfigurationEx = CopyByName(compResSpec, new ComputeResourceConfigInfo());
         var host = NewHost(spec, addConnected);
         AddHostTo(cr, host);
         return cr.MoRef;
      }

      /// <summary>
      /// The resourcePool and license arguments are never read here. A real cluster puts the host's
      /// resources under the given pool and applies the license key. This stub also checks the host
      /// name only against hosts it already holds, and the cluster's own child names are not
      /// checked.
      /// </summary>
      internal ManagedObjectReference ClusterComputeResource_AddHost(ClusterComputeResource cluster, HostConnectSpec spec, bool asConnected, ManagedObjectReference resourcePool, string license)
      {
         var name = (string)Val(spec, "hostName");
         CheckHostSpec(name);
         var host = NewHost(spec, asConnected);
         AddHostTo(cluster, host);
         return host.MoRef;
      }

      private void CheckHostSpec(string name)
      {
         if (string.IsNullOrEmpty(name)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "hostName"), "No host name.");
         if (HostAgent && All<HostSystem>().Any()) throw Faults.Raise(new NotSupported(), "A host reached directly cannot manage other hosts.");
         if (FindHostByName(name) != null) throw Faults.Raise(new AlreadyExists { Name = name }, "The host " + name + " is already managed by this server.");
      }

      /// <summary>
      /// Only the host name and the user name are checked here: the password and sslThumbprint are
      /// ignored and no host is contacted. A real server connects to the host and fails on a wrong
      /// login or thumbprint. It also reports the host's VMs, networks and datastores, which this
      /// stub leaves out.
      /// </summary>
      internal HostConnectInfo Datacenter_QueryConnectionInfo(Datacenter dc, string hostname, int port, string username, string password, string sslThumbprint)
      {
         if (string.IsNullOrEmpty(hostname)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "hostname"), "No host name.");
         if (string.IsNullOrEmpty(username)) throw Faults.Raise(new InvalidLogin(), "Cannot log in to " + hostname + " without a user name.");
         return Make<HostConnectInfo>("serverIp", hostname, "host", Make<HostListSummary>("config", Make<HostConfigSummary>("name", hostname, "port", port)));
      }

      internal void ClusterComputeResource_MoveHostInto(ClusterComputeResource cluster, ManagedObjectReference hostRef, ManagedObjectReference resourcePool)
      {
         var host = Get<HostSystem>(hostRef);
         if (host.Runtime != null && host.Runtime.InMaintenanceMode != true && host.Parent != null && Get(host.Parent) is ClusterComputeResource)
         {
            throw Faults.Raise(new InvalidState(), "The host must be in maintenance mode to leave its cluster.");
         }
         var old = Get(host.Parent) as ComputeResource;
         RemoveHostFrom(old, host);
         AddHostTo(cluster, host);
         if (old != null && !(old is ClusterComputeResource))
         {
            // The host's VMs go with it into the cluster's root pool; its standalone resource goes away.
            var vms = Descendants(old).OfType<VirtualMachine>().Select(v => v.MoRef).ToArray();
            ResourcePool_MoveIntoResourcePool((ResourcePool)Get(resourcePool ?? cluster.ResourcePool), vms);
            DestroyTree(old);
         }
      }

      /// <summary>Makes a host into a compute resource: its datastores and networks join the resource and the datacenter.</summary>
      internal void AddHostTo(ComputeResource cr, HostSystem host)
      {
         host.Parent = cr.MoRef;
         cr.Host = With(cr.Host, host.MoRef);
         var dc = DatacenterOf(cr);
         foreach (var ds in host.Datastore ?? new ManagedObjectReference[0])
         {
            cr.Datastore = With(cr.Datastore, ds);
            var store = (Datastore)Get(ds);
            if (dc != null)
            {
               dc.Datastore = With(dc.Datastore, ds);
               if (store.Parent == null) Attach(store, Get(dc.DatastoreFolder));
            }
         }
         foreach (var net in host.Network ?? new ManagedObjectReference[0])
         {
            cr.Network = With(cr.Network, net);
            var network = (Network)Get(net);
            if (dc != null)
            {
               dc.Network = With(dc.Network, net);
               if (network.Parent == null) Attach(network, Get(dc.NetworkFolder));
            }
         }
         RefreshComputeSummary(cr);
      }

      internal void RemoveHostFrom(ComputeResource cr, HostSystem host)
      {
         if (cr == null) return;
         cr.Host = Without(cr.Host, host.MoRef);
         if (host.Runtime != null) host.Runtime.DasHostState = null;
         RefreshComputeSummary(cr);
      }

      /// <summary>Whether a host counts in its cluster's capacity and HA: connected, not in maintenance mode, not in standby.</summary>
      private static bool IsEffective(HostSystem h)
      {
         return h.Runtime != null && h.Runtime.ConnectionState == HostSystemConnectionState.connected && h.Runtime.InMaintenanceMode != true && !Equals(Val(h.Runtime, "powerState"), HostSystemPowerState.standBy);
      }

      private void RefreshComputeSummary(ComputeResource cr)
      {
         var hosts = (cr.Host ?? new ManagedObjectReference[0]).Select(h => (HostSystem)Get(h)).ToList();
         var effective = hosts.Where(IsEffective).ToList();
         cr.Summary = Make<ComputeResourceSummary>("numHosts", hosts.Count, "numEffectiveHosts", effective.Count, "totalCpu", hosts.Sum(h => (int)(Convert.ToInt64(Val(h, "hardware.cpuInfo.hz") ?? 0L) / 1000000) * Num(h, "hardware.cpuInfo.numCpuCores")), "totalMemory", hosts.Sum(h => Convert.ToInt64(Val(h, "hardware.memorySize") ?? 0L)), "numCpuCores", (short)hosts.Sum(h => Num(h, "hardware.cpuInfo.numCpuCores")), "numCpuThreads", (short)hosts.Sum(h => Num(h, "hardware.cpuInfo.numCpuCores")), "overallStatus", ManagedEntityStatus.green);
         cr.Summary.EffectiveCpu = effective.Sum(h => (int)(Convert.ToInt64(Val(h, "hardware.cpuInfo.hz") ?? 0L) / 1000000) * Num(h, "hardware.cpuInfo.numCpuCores"));
         cr.Summary.EffectiveMemory = effective.Sum(h => Convert.ToInt64(Val(h, "hardware.memorySize") ?? 0L)) / 1048576;
         if (cr is ClusterComputeResource) RefreshDasHostStates((ClusterComputeResource)cr);
      }

      /// <summary>A stand-in host: two physical NICs, vSwitch0 with a VM port group and a management port group, a local disk with a datastore and a spare one, storage adapters, services, firewall rules and a time zone.</summary>
      private HostSystem NewHost(HostConnectSpec spec, bool connected)
      {
         var name = (string)Val(spec, "hostName");
         var hostUuid = Guid.NewGuid().ToString();
         var vmfsUuid = Guid.NewGuid().ToString("N").Substring(0, 8) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
         var host = Add(new HostSystem { Name = name, OverallStatus = ManagedEntityStatus.green, Vm = new ManagedObjectReference[0] }, "host");
         var id = host.MoRef.Value;
         var product = Make<AboutInfo>("name", "Host stand-in", "fullName", "Host stand-in 5.1.0 build-1", "vendor", "EvteTo", "version", "5.1.0", "build", "1", "localeVersion", "INTL", "localeBuild", "000", "osType", "vmnix-x86", "productLineId", "embeddedEsx", "apiType", "HostAgent", "apiVersion", HostAgent ? _content.About.ApiVersion : "5.1", "licenseProductName", "Host stand-in", "licenseProductVersion", "5.0");
         host.Runtime = Make<HostRuntimeInfo>("connectionState", connected ? HostSystemConnectionState.connected : HostSystemConnectionState.disconnected, "powerState", HostSystemPowerState.poweredOn, "bootTime", DateTime.UtcNow);
         // Every host added gets the same fixed hardware whatever the connect spec names: one
         // package, 4 cores, 8 threads at 2.4 GHz, and 16 GiB of memory. A real server reads these
         // from the host it connects to.
         host.Hardware = Make<HostHardwareInfo>("systemInfo", Make<HostSystemInfo>("vendor", "EvteTo", "model", "Stand-in host", "uuid", hostUuid), "cpuInfo", Make<HostCpuInfo>("numCpuPackages", 1, "numCpuCores", 4, "numCpuThreads", 8, "hz", 2400000000L), "memorySize", 16L * 1024 * 1024 * 1024);
         host.Summary = Make<HostListSummary>("host", host.MoRef, "runtime", host.Runtime, "overallStatus", ManagedEntityStatus.green, "hardware", Make<HostHardwareSummary>("vendor", "EvteTo", "model", "Stand-in host", "uuid", hostUuid, "memorySize", host.Hardware.MemorySize, "cpuModel", "Stand-in CPU", "cpuMhz", 2400, "numCpuPkgs", 1, "numCpuCores", 4, "numCpuThreads", 8, "numNics", 2, "numHBAs", 2), "config", Make<HostConfigSummary>("name", name, "port", Val(spec, "port") is int ? (int)Val(spec, "port") : 443, "product", product), "quickStats", Make<HostListSummaryQuickStats>("overallCpuUsage", 0, "overallMemoryUsage", 0, "uptime", 0));

         // Storage: one local disk on one adapter (a spare disk joins it below), and an iSCSI adapter with no targets.
         var diskName = "mpx.vmhba1:C0:T0:L0";
         var disk = Make<HostScsiDisk>("key", "key-vim.host.ScsiDisk-" + id, "uuid", Guid.NewGuid().ToString("N"), "canonicalName", diskName, "displayName", "Local disk (" + diskName + ")",
            "deviceName", "/vmfs/devices/disks/" + diskName, "devicePath", "/vmfs/devices/disks/" + diskName, "lunType", "disk", "vendor", "EvteTo", "model", "Stand-in disk",
            "operationalState", new[] { "ok" }, "localDisk", true, "ssd", false, "capacity", Make<HostDiskDimensionsLba>("blockSize", 512, "block", 268435456L));
         var storage = Make<HostStorageDeviceInfo>(
            "hostBusAdapter", new HostHostBusAdapter[]
            {
               Make<HostParallelScsiHba>("key", "key-vim.host.ParallelScsiHba-vmhba1", "device", "vmhba1", "bus", 0, "status", "unknown", "model", "Stand-in SCSI adapter", "driver", "standin_scsi", "pci", "00:10.0"),
               Make<HostInternetScsiHba>("key", "key-vim.host.InternetScsiHba-vmhba33", "device", "vmhba33", "bus", 0, "status", "online", "model", "iSCSI Software Adapter", "driver", "iscsi_vmk",
                  "iScsiName", "iqn.1998-01.com.evteto:" + name, "isSoftwareBased", true, "authenticationProperties", Make<HostInternetScsiHbaAuthenticationProperties>("chapAuthEnabled", false),
                  "configuredSendTarget", new HostInternetScsiHbaSendTarget[0], "configuredStaticTarget", new HostInternetScsiHbaStaticTarget[0])
            },
            "scsiLun", new ScsiLun[] { disk }, "softwareInternetScsiEnabled", true,
            "multipathInfo", Make<HostMultipathInfo>("lun", new[] { Make<HostMultipathInfoLogicalUnit>("key", "key-vim.host.MultipathInfo.LogicalUnit-" + diskName, "id", disk.Uuid, "lun", disk.Key,
               "path", new[] { Make<HostMultipathInfoPath>("key", "key-vim.host.MultipathInfo.Path-vmhba1:C0:T0:L0", "name", "vmhba1:C0:T0:L0", "pathState", "active", "state", "active", "isWorkingPath", true, "adapter", "key-vim.host.ParallelScsiHba-vmhba1", "lun", "key-vim.host.MultipathInfo.LogicalUnit-" + diskName) },
               "policy", Make<HostMultipathInfoFixedLogicalUnitPolicy>("policy", "fixed", "prefer", "vmhba1:C0:T0:L0")) }));

         AddSpareDisk(storage, id);

         // Network: two physical NICs on vSwitch0, with a VM port group and the management network.
         var pnics = new[] { "vmnic0", "vmnic1" }.Select((n, i) => Make<PhysicalNic>("key", "key-vim.host.PhysicalNic-" + n, "device", n, "pci", "00:0" + (i + 3) + ".0", "driver", "standin_net",
            "mac", string.Format("00:50:56:{0:x2}:{1:x2}:{2:x2}", (_nextId >> 8) & 0xff, _nextId & 0xff, i), "linkSpeed", Make<PhysicalNicLinkInfo>("speedMb", 1000, "duplex", true),
            "spec", Make<PhysicalNicSpec>("ip", Make<HostIpConfig>("dhcp", false, "ipAddress", "", "subnetMask", "")), "validLinkSpecification", new[] { Make<PhysicalNicLinkInfo>("speedMb", 1000, "duplex", true), Make<PhysicalNicLinkInfo>("speedMb", 100, "duplex", true) })).ToArray();
         var policy = Make<HostNetworkPolicy>("nicTeaming", Make<HostNicTeamingPolicy>("policy", "loadbalance_srcid", "notifySwitches", true, "rollingOrder", false, "reversePolicy", true,
               "failureCriteria", Make<HostNicFailureCriteria>("checkSpeed", "minimum", "speed", 10, "checkDuplex", false, "fullDuplex", false, "checkErrorPercent", false, "percentage", 0, "checkBeacon", false),
               "nicOrder", Make<HostNicOrderPolicy>("activeNic", new[] { "vmnic0", "vmnic1" })));
         var network = Make<HostNetworkInfo>(
            "pnic", pnics,
            "vswitch", new[] { Make<HostVirtualSwitch>("name", "vSwitch0", "key", "key-vim.host.VirtualSwitch-vSwitch0", "numPorts", 128, "numPortsAvailable", 120, "mtu", 1500,
               "portgroup", new[] { "key-vim.host.PortGroup-VM Network", "key-vim.host.PortGroup-Management Network" }, "pnic", pnics.Select(p => p.Key).ToArray(),
               "spec", Make<HostVirtualSwitchSpec>("numPorts", 128, "mtu", 1500, "policy", policy, "bridge", Make<HostVirtualSwitchBondBridge>("nicDevice", new[] { "vmnic0", "vmnic1" }))) },
            "portgroup", new[] { NewPortGroup("VM Network", "vSwitch0", 0), NewPortGroup("Management Network", "vSwitch0", 0) },
            "vnic", new[] { Make<HostVirtualNic>("device", "vmk0", "key", "key-vim.host.VirtualNic-vmk0", "portgroup", "Management Network", "port", "key-vim.host.PortGroup.Port-1",
               "spec", Make<HostVirtualNicSpec>("mac", string.Format("00:50:56:7f:{0:x2}:00", _nextId & 0xff), "mtu", 1500, "ip", Make<HostIpConfig>("dhcp", true, "ipAddress", "", "subnetMask", ""))) },
            "consoleVnic", new HostVirtualNic[0],
            "dnsConfig", Make<HostDnsConfig>("dhcp", true, "virtualNicDevice", "vmk0", "hostName", name.Split('.')[0], "domainName", name.Contains(".") ? name.Substring(name.IndexOf('.') + 1) : "", "address", new string[0], "searchDomain", new string[0]),
            "ipRouteConfig", Make<HostIpRouteConfig>("defaultGateway", "", "gatewayDevice", "vmk0"),
            "routeTableInfo", Make<HostIpRouteTableInfo>("ipRoute", new object[0]), "ipV6Enabled", false);

         // Local datastore on the local disk, and the VM Network as an inventory network.
         var dsName = "datastore1 (" + id.Split('-')[1] + ")";
         var capacity = 268435456L * 512;
         var volume = Make<HostVmfsVolume>("name", dsName, "type", "VMFS", "capacity", capacity, "blockSizeMb", 1, "maxBlocks", 63963136, "majorVersion", 5, "version", "5.58",
            "uuid", vmfsUuid, "extent", new[] { Make<HostScsiDiskPartition>("diskName", diskName, "partition", 3) }, "vmfsUpgradable", false);
         var ds = NewDatastore(dsName, "VMFS", "ds:///vmfs/volumes/" + vmfsUuid + "/", capacity, host);
         Set(ds, "info", Make<VmfsDatastoreInfo>("name", dsName, "url", "ds:///vmfs/volumes/" + vmfsUuid + "/", "freeSpace", capacity, "maxFileSize", 2199023255552L, "vmfs", volume));
         var fsInfo = Make<HostFileSystemVolumeInfo>("volumeTypeList", new[] { "VMFS", "NFS", "vfat" },
            "mountInfo", new[] { Make<HostFileSystemMountInfo>("mountInfo", Make<HostMountInfo>("path", "/vmfs/volumes/" + vmfsUuid, "accessMode", "readWrite", "mounted", true, "accessible", true), "volume", MountVolume(volume, dsName, capacity)) });
         host.Datastore = new[] { ds.MoRef };
         _vmfsDisks.Add(id + "/" + diskName);
         var vmNetwork = FindOrAddNetwork("VM Network", host);
         host.Network = new[] { vmNetwork.MoRef };

         // Services, firewall and time.
         var services = new[] { "DCUI:Direct Console UI:true", "TSM:ESXi Shell:false", "TSM-SSH:SSH:false", "ntpd:NTP Daemon:false", "vpxa:vpxa:true" }.Select(s =>
         {
            var p = s.Split(':');
            return Make<HostService>("key", p[0], "label", p[1], "required", p[0] == "vpxa", "uninstallable", false, "running", p[2] == "true", "policy", p[2] == "true" ? "on" : "off", "ruleset", p[0] == "TSM-SSH" ? new[] { "sshServer" } : p[0] == "ntpd" ? new[] { "ntpClient" } : new string[0]);
         }).ToArray();
         var rulesets = new[] { "sshServer:SSH Server:false:inbound:22", "sshClient:SSH Client:false:outbound:22", "ntpClient:NTP Client:false:outbound:123", "vpxHeartbeats:vCenter heartbeats:true:outbound:902", "webAccess:Web Access:true:inbound:80" }.Select(s =>
         {
            var p = s.Split(':');
            return Make<HostFirewallRuleset>("key", p[0], "label", p[1], "required", p[2] == "true", "enabled", p[2] == "true" || p[0] == "webAccess", "service", p[0] == "sshServer" ? "TSM-SSH" : p[0] == "ntpClient" ? "ntpd" : null,
               "rule", new[] { Make<HostFirewallRule>("port", int.Parse(p[4]), "direction", p[3] == "inbound" ? HostFirewallRuleDirection.inbound : HostFirewallRuleDirection.outbound, "protocol", p[0] == "ntpClient" ? "udp" : "tcp") });
         }).ToArray();
         var firewall = Make<HostFirewallInfo>("defaultPolicy", Make<HostFirewallDefaultPolicy>("incomingBlocked", true, "outgoingBlocked", true), "ruleset", rulesets);
         var timeZone = Make<HostDateTimeSystemTimeZone>("key", "UTC", "name", "UTC", "description", "UTC", "gmtOffset", 0);
         var dateTime = Make<HostDateTimeInfo>("timeZone", timeZone, "ntpConfig", Make<HostNtpConfig>("server", new string[0]));

         var serviceInfo = Make<HostServiceInfo>("service", services);
         var autoStart = Make<HostAutoStartManagerConfig>("defaults", Make<AutoStartDefaults>("enabled", false, "startDelay", 120, "stopDelay", 120, "waitForHeartbeat", false, "stopAction", "PowerOff"), "powerInfo", new AutoStartPowerInfo[0]);
         var authInfo = Make<HostAuthenticationManagerInfo>("authConfig", new object[] { Make<HostActiveDirectoryInfo>("enabled", false) });
         var vnicInfo = Make<HostVirtualNicManagerInfo>("netConfig", new[] { "vmotion", "faultToleranceLogging", "management" }.Select(t => Make<VirtualNicManagerNetConfig>("nicType", t, "multiSelectAllowed", t == "management", "candidateVnic", new[] { network.Vnic[0] }, "selectedVnic", t == "management" ? new[] { network.Vnic[0].Key } : new string[0])).ToArray());
         host.Config = Make<HostConfigInfo>("host", host.MoRef, "product", product);
         Set(host.Config, "hyperThread", Make<HostHyperThreadScheduleInfo>("available", true, "active", true, "config", true));
         Set(host.Hardware, "cpuPkg", new[] { Make<HostCpuPackage>("index", (short)0, "vendor", "evteto", "hz", 2400000000L, "busHz", 100000000L, "description", "Stand-in CPU", "threadId", new short[] { 0, 1, 2, 3, 4, 5, 6, 7 }) });

         // The configuration managers: each views a part of host.Config.
         var m = new HostConfigManager();
         m.NetworkSystem = AddHostManager(new HostNetworkSystem { NetworkInfo = network }, "networkSystem", id).MoRef;
         m.StorageSystem = AddHostManager(new HostStorageSystem { StorageDeviceInfo = storage, FileSystemVolumeInfo = fsInfo }, "storageSystem", id).MoRef;
         m.DatastoreSystem = AddHostManager(new HostDatastoreSystem { Datastore = host.Datastore }, "datastoreSystem", id).MoRef;
         m.ServiceSystem = AddHostManager(new HostServiceSystem { ServiceInfo = serviceInfo }, "serviceSystem", id).MoRef;
         m.FirewallSystem = AddHostManager(new HostFirewallSystem { FirewallInfo = firewall }, "firewallSystem", id).MoRef;
         m.DateTimeSystem = AddHostManager(new HostDateTimeSystem { DateTimeInfo = dateTime }, "dateTimeSystem", id).MoRef;
         m.DiagnosticSystem = AddHostManager(NewDiagnosticSystem(id, diskName), "diagnosticSystem", id).MoRef;
         m.AutoStartManager = AddHostManager(new HostAutoStartManager { Config = autoStart }, "autoStartManager", id).MoRef;
         m.SnmpSystem = AddHostManager(new HostSnmpSystem { Configuration = Make<HostSnmpConfigSpec>("enabled", false, "port", 161, "readOnlyCommunities", new string[0], "trapTargets", new HostSnmpDestination[0]) }, "snmpSystem", id).MoRef;
         m.PatchManager = AddHostManager(new HostPatchManager(), "patchManager", id).MoRef;
         m.FirmwareSystem = AddHostManager(new HostFirmwareSystem(), "firmwareSystem", id).MoRef;
         m.KernelModuleSystem = AddHostManager(new HostKernelModuleSystem(), "kernelModuleSystem", id).MoRef;
         m.AuthenticationManager = AddHostManager(new HostAuthenticationManager { Info = authInfo }, "authenticationManager", id).MoRef;
         m.VmotionSystem = AddHostManager(new HostVMotionSystem { NetConfig = Make<HostVMotionNetConfig>("candidateVnic", new[] { network.Vnic[0].Key }) }, "vmotionSystem", id).MoRef;
         m.VirtualNicManager = AddHostManager(new HostVirtualNicManager { Info = vnicInfo }, "virtualNicManager", id).MoRef;
         m.AdvancedOption = AddHostManager(new OptionManager { Setting = HostAdvancedOptions(name) }, "advancedOption", id).MoRef;
         Set(m, "accountManager", AddHostManager(new HostLocalAccountManager(), "accountManager", id).MoRef);
         var ad = AddHostManager(new HostActiveDirectoryAuthentication(), "activeDirectoryAuthentication", id);
         ((HostAuthenticationManager)Get(m.AuthenticationManager)).SupportedStore = new[] { ad.MoRef };
         host.ConfigManager = m;
         host.DatastoreBrowser = AddHostManager(new HostDatastoreBrowser { Datastore = host.Datastore }, "datastoreBrowser", id).MoRef;
         ds.Browser = host.DatastoreBrowser;
         AddPciDevices(host);
         SyncHostManagers(host);
         return host;
      }


      private T AddHostManager<T>(T manager, string name, string hostId) where T : ViewBase
      {
         return AddFixed(manager, name + "-" + hostId);
      }

      /// <summary>The host a host manager belongs to (managers are named "manager-host-N").</summary>
      internal HostSystem HostOf(ViewBase manager)
      {
         var v = manager.MoRef.Value;
         var hostRef = new ManagedObjectReference("HostSystem", v.Substring(v.IndexOf('-') + 1));
         return Get<HostSystem>(hostRef);
      }

      /// <summary>Copies what the host managers hold into host.Config (the parts its class has).</summary>
      internal void SyncHostManagers(HostSystem host)
      {
         var m = host.ConfigManager;
         var ns = (HostNetworkSystem)Get(m.NetworkSystem);
         ComputeHostNetwork(host, ns.NetworkInfo);
         ns.DnsConfig = (HostDnsConfig)Val(ns.NetworkInfo, "dnsConfig");
         ns.IpRouteConfig = (HostIpRouteConfig)Val(ns.NetworkInfo, "ipRouteConfig");
         var ss = (HostStorageSystem)Get(m.StorageSystem);
         ComputeHostStorage(ss.StorageDeviceInfo);
         Set(host.Config, "network", ns.NetworkInfo);
         Set(host.Config, "storageDevice", ss.StorageDeviceInfo);
         Set(host.Config, "fileSystemVolume", ss.FileSystemVolumeInfo);
         Set(host.Config, "service", ((HostServiceSystem)Get(m.ServiceSystem)).ServiceInfo);
         Set(host.Config, "firewall", ((HostFirewallSystem)Get(m.FirewallSystem)).FirewallInfo);
         Set(host.Config, "dateTimeInfo", ((HostDateTimeSystem)Get(m.DateTimeSystem)).DateTimeInfo);
         Set(host.Config, "autoStart", ((HostAutoStartManager)Get(m.AutoStartManager)).Config);
         Set(host.Config, "authenticationManagerInfo", ((HostAuthenticationManager)Get(m.AuthenticationManager)).Info);
         Set(host.Config, "vmotion.netConfig", ((HostVMotionSystem)Get(m.VmotionSystem)).NetConfig);
         Set(host.Config, "virtualNicManagerInfo", ((HostVirtualNicManager)Get(m.VirtualNicManager)).Info);
         Set(host.Config, "option", ((OptionManager)Get(m.AdvancedOption)).Setting);
         ((HostDatastoreSystem)Get(m.DatastoreSystem)).Datastore = host.Datastore;
         ((HostDatastoreBrowser)Get(host.DatastoreBrowser)).Datastore = host.Datastore;
         Set(host.Summary, "runtime", host.Runtime);
      }

      private HostPortGroup NewPortGroup(string name, string vswitch, int vlan)
      {
         return Make<HostPortGroup>("key", "key-vim.host.PortGroup-" + name, "vswitch", "key-vim.host.VirtualSwitch-" + vswitch, "port", new HostPortGroupPort[0],
            "spec", Make<HostPortGroupSpec>("name", name, "vlanId", vlan, "vswitchName", vswitch, "policy", new HostNetworkPolicy()),
            "computedPolicy", new HostNetworkPolicy());
      }

      /// <summary>The inventory network of a port group name in the host's datacenter, made when missing.</summary>
      internal Network FindOrAddNetwork(string name, HostSystem host)
      {
         var dc = host.Parent != null && Exists(host.Parent) ? DatacenterOf(host) : null;
         var net = All<Network>().FirstOrDefault(n => !(n is DistributedVirtualPortgroup) && n.Name == name && (dc == null || DatacenterOf(n) == dc || n.Parent == null));
         if (net == null)
         {
            net = Add(new Network { Name = name, Host = new ManagedObjectReference[0], Vm = new ManagedObjectReference[0], OverallStatus = ManagedEntityStatus.green }, "network");
            net.Summary = Make<NetworkSummary>("network", net.MoRef, "name", name, "accessible", true);
            if (dc != null) { Attach(net, Get(dc.NetworkFolder)); dc.Network = With(dc.Network, net.MoRef); }
         }
         net.Host = With(net.Host, host.MoRef);
         host.Network = With(host.Network, net.MoRef);
         return net;
      }

      internal Datastore NewDatastore(string name, string type, string url, long capacity, HostSystem host)
      {
         var ds = Add(Make<Datastore>("name", name, "overallStatus", ManagedEntityStatus.green, "vm", new ManagedObjectReference[0], "capability", Make<DatastoreCapability>("directoryHierarchySupported", true, "rawDiskMappingsSupported", type == "VMFS", "perFileThinProvisioningSupported", true, "storageIORMSupported", true), "iormConfiguration", Make<StorageIORMInfo>("enabled", false, "congestionThreshold", 30), "host", new[] { Make<DatastoreHostMount>("key", host.MoRef, "mountInfo", Make<HostMountInfo>("path", url, "accessMode", "readWrite", "mounted", true, "accessible", true)) }), "datastore");
         ds.Summary = Make<DatastoreSummary>("datastore", ds.MoRef, "name", name, "url", url, "capacity", capacity, "freeSpace", capacity, "accessible", true, "multipleHostAccess", false, "type", type, "maintenanceMode", "normal");
         ds.Browser = host.DatastoreBrowser;
         _datastoreFiles[ds.MoRef] = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
         return ds;
      }

      // ---- host states ----

      private void HostRuntimeChanged(HostSystem host)
      {
         Set(host.Summary, "runtime", host.Runtime);
         if (host.Parent != null && Exists(host.Parent) && Get(host.Parent) is ComputeResource) RefreshComputeSummary((ComputeResource)Get(host.Parent));
      }

      private IEnumerable<VirtualMachine> PoweredOnVms(HostSystem host)
      {
         return (host.Vm ?? new ManagedObjectReference[0]).Where(Exists).Select(r => (VirtualMachine)Get(r)).Where(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOff);
      }

      internal void HostSystem_DisconnectHost(HostSystem host)
      {
         host.Runtime.ConnectionState = HostSystemConnectionState.disconnected;
         HostRuntimeChanged(host);
      }

      /// <summary>
      /// Neither cnxSpec nor reconnectSpec is read here. A real reconnect can change the
      /// credentials or port and sync the host's inventory from them. Here only the power state is
      /// checked before the host is marked connected.
      /// </summary>
      internal void HostSystem_ReconnectHost(HostSystem host, HostConnectSpec cnxSpec, object reconnectSpec)
      {
         if (!Equals(Val(host.Runtime, "powerState"), HostSystemPowerState.poweredOn)) throw Faults.Raise(new InvalidState(), "The host is not powered on.");
         host.Runtime.ConnectionState = HostSystemConnectionState.connected;
         HostRuntimeChanged(host);
      }

      /// <summary>
      /// The timeout is ignored and the change takes effect at once. A real server can leave the
      /// task waiting for the VMs to move and fail it once the timeout runs out.
      /// </summary>
      internal void HostSystem_EnterMaintenanceMode(HostSystem host, int timeout, bool? evacuatePoweredOffVms)
      {
         if (host.Runtime.InMaintenanceMode == true) throw Faults.Raise(new InvalidState(), "The host is already in maintenance mode.");
         Evacuate(host, evacuatePoweredOffVms == true);
         host.Runtime.InMaintenanceMode = true;
         HostRuntimeChanged(host);
      }

      internal void HostSystem_ExitMaintenanceMode(HostSystem host, int timeout)
      {
         if (host.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host is not in maintenance mode.");
         host.Runtime.InMaintenanceMode = false;
         HostRuntimeChanged(host);
      }

      /// <summary>
      /// timeoutSec is ignored and the host is put in standby at once, with no wait on evacuation
      /// as a real server would do.
      /// </summary>
      internal void HostSystem_PowerDownHostToStandBy(HostSystem host, int timeoutSec, bool? evacuatePoweredOffVms)
      {
         if (!Equals(Val(host.Runtime, "powerState"), HostSystemPowerState.poweredOn)) throw Faults.Raise(new InvalidState(), "The host is not powered on.");
         Evacuate(host, evacuatePoweredOffVms == true);
         Set(host.Runtime, "powerState", HostSystemPowerState.standBy);
         HostRuntimeChanged(host);
      }

      internal void HostSystem_PowerUpHostFromStandBy(HostSystem host, int timeoutSec)
      {
         if (!Equals(Val(host.Runtime, "powerState"), HostSystemPowerState.standBy)) throw Faults.Raise(new InvalidState(), "The host is not in standby.");
         Set(host.Runtime, "powerState", HostSystemPowerState.poweredOn);
         HostRuntimeChanged(host);
      }

      /// <summary>
      /// The reboot takes effect at once. Powered-on VMs are turned off and bootTime is reset, but
      /// the connection state never changes. A real host drops to not responding while it restarts
      /// and reconnects later.
      /// </summary>
      internal void HostSystem_RebootHost(HostSystem host, bool force)
      {
         if (!force && host.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host is not in maintenance mode.");
         foreach (var vm in PoweredOnVms(host).ToList()) { vm.Runtime.PowerState = VirtualMachinePowerState.poweredOff; RefreshVm(vm); }
         Set(host.Runtime, "bootTime", DateTime.UtcNow);
         HostRuntimeChanged(host);
      }

      internal void HostSystem_ShutdownHost(HostSystem host, bool force)
      {
         if (!force && host.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host is not in maintenance mode.");
         foreach (var vm in PoweredOnVms(host).ToList()) { vm.Runtime.PowerState = VirtualMachinePowerState.poweredOff; RefreshVm(vm); }
         Set(host.Runtime, "powerState", HostSystemPowerState.poweredOff);
         host.Runtime.ConnectionState = HostSystemConnectionState.notResponding;
         HostRuntimeChanged(host);
      }
   }
}
