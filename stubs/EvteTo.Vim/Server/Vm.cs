// Stand-in for the Vim server (in-process): virtual machines and templates (create, register, power, reconfigure, snapshots, clone, relocate), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The configuration a .vmx file holds once its VM left the inventory (for RegisterVM).</summary>
      private readonly Dictionary<string, VirtualMachineConfigInfo> _vmxFiles = new Dictionary<string, VirtualMachineConfigInfo>(StringComparer.OrdinalIgnoreCase);

      private readonly Dictionary<ManagedObjectReference, Dictionary<string, long>> _datastoreFiles = new Dictionary<ManagedObjectReference, Dictionary<string, long>>();

      private Datastore DatastoreByName(string name, Datacenter dc)
      {
         return All<Datastore>().FirstOrDefault(d => d.Name == name && (dc == null || DatacenterOf(d) == dc || (dc.Datastore ?? new ManagedObjectReference[0]).Contains(d.MoRef)));
      }

      /// <summary>"[datastore] path" split into datastore name and path.</summary>
      internal static bool SplitDsPath(string dsPath, out string ds, out string path)
      {
         var m = Regex.Match(dsPath ?? "", @"^\[([^\]]*)\]\s*(.*)$");
         ds = m.Success ? m.Groups[1].Value : null;
         path = m.Success ? m.Groups[2].Value : dsPath;
         return m.Success;
      }

      internal ManagedObjectReference Folder_CreateVM(Folder folder, VirtualMachineConfigSpec config, ManagedObjectReference pool, ManagedObjectReference host)
      {
         CheckChildType(folder, "VirtualMachine");
         return NewGuest(NewVm(folder, config, Get<ResourcePool>(pool), host)).MoRef;
      }

      internal ManagedObjectReference ResourcePool_CreateChildVM(ResourcePool pool, VirtualMachineConfigSpec config, ManagedObjectReference host)
      {
         var folder = pool is VirtualApp && ((VirtualApp)pool).ParentFolder != null ? (Folder)Get(((VirtualApp)pool).ParentFolder) : null;
         return NewGuest(NewVm(folder, config, pool, host)).MoRef;
      }

      /// <summary>The folder of the VM being created, while its devices are added.</summary>
      private string _newVmFolder;

      private ComputeResource OwnerOf(ResourcePool pool)
      {
         return pool.Owner != null && Exists(pool.Owner) ? Get(pool.Owner) as ComputeResource : null;
      }

      private VirtualMachine NewVm(Folder folder, VirtualMachineConfigSpec config, ResourcePool pool, ManagedObjectReference hostRef)
      {
         var name = (string)Val(config, "name");
         if (folder != null) CheckNewName(folder, name);
         else if (string.IsNullOrEmpty(name)) throw Faults.Raise(Faults.With(new InvalidName(), "name", name), "The name is empty.");
         var owner = OwnerOf(pool);
         var host = hostRef != null ? Get<HostSystem>(hostRef) : owner != null && owner.Host != null && owner.Host.Length > 0 ? (HostSystem)Get(owner.Host[0]) : null;
         if (host == null) throw Faults.Raise(new InvalidState(), "There is no host to run the virtual machine on.");
         var dc = DatacenterOf(host);
         var vm = Add(new VirtualMachine { Name = name, OverallStatus = ManagedEntityStatus.green, Datastore = new ManagedObjectReference[0], Network = new ManagedObjectReference[0] }, "vm");
         vm.Config = new VirtualMachineConfigInfo { ExtraConfig = new OptionValue[0] };
         Set(vm.Config, "name", name);
         Set(vm.Config, "uuid", Guid.NewGuid().ToString());
         Set(vm.Config, "instanceUuid", Guid.NewGuid().ToString());
         Set(vm.Config, "template", false);
         // A new VM gets vmx-08 unless the spec sets a version. vSphere instead picks the default
         // hardware version of the host or compute resource.
         Set(vm.Config, "version", "vmx-08");
         Set(vm.Config, "changeVersion", DateTime.UtcNow.ToString("o"));
         Set(vm.Config, "hardware.device", new VirtualDevice[0]);
         Set(vm.Config, "hardware.numCoresPerSocket", 1);
         Set(vm.Config, "swapPlacement", "inherit");
         Set(vm.Config, "annotation", "");
         vm.Runtime = Make<VirtualMachineRuntimeInfo>("host", host.MoRef, "connectionState", VirtualMachineConnectionState.connected, "powerState", VirtualMachinePowerState.poweredOff);
         vm.Guest = Make<GuestInfo>("toolsStatus", VirtualMachineToolsStatus.toolsNotInstalled, "toolsRunningStatus", "guestToolsNotRunning", "guestState", "notRunning", "net", new GuestNicInfo[0]);
         vm.LayoutEx = Make<VirtualMachineFileLayoutEx>("file", new VirtualMachineFileLayoutExFileInfo[0], "disk", new VirtualMachineFileLayoutExDiskLayout[0], "snapshot", new VirtualMachineFileLayoutExSnapshotLayout[0], "timestamp", DateTime.UtcNow);
         vm.EnvironmentBrowser = owner != null ? owner.EnvironmentBrowser : null;
         vm.ResourcePool = pool.MoRef;
         pool.Vm = With(pool.Vm, vm.MoRef);
         if (folder != null) Attach(vm, folder);
         if (pool is VirtualApp) vm.ParentVApp = pool.MoRef;
         host.Vm = With(host.Vm, vm.MoRef);
         AddDefaultDevices(vm, config);
         // The files of a new VM go in a folder of its name, or name_1, name_2 ... while other files on the datastore that takes them hold that one.
         string filesDsName, ignoredPath;
         SplitDsPath((string)Val(config, "files.vmPathName"), out filesDsName, out ignoredPath);
         var hostDsName = host.Datastore != null && host.Datastore.Length > 0 ? ((Datastore)Get(host.Datastore[0])).Name : "";
         var filesDs = DatastoreByName(filesDsName ?? hostDsName, dc);
         var vmFolder = name;
         for (int i = 1; filesDs != null && _datastoreFiles[filesDs.MoRef].Keys.Any(k => k.StartsWith(vmFolder + "/") || k.Contains("/" + vmFolder + "/")); i++) vmFolder = name + "_" + i;
         _newVmFolder = vmFolder;
         try { ApplyConfigSpec(vm, config, dc); } finally { _newVmFolder = null; }
         var vmx = (string)Val(vm.Config, "files.vmPathName");
         string dsName, path;
         if (!SplitDsPath(vmx, out dsName, out path) || string.IsNullOrEmpty(path) || path.EndsWith("/"))
         {
            var dsDefault = dsName ?? hostDsName;
            Set(vm.Config, "files.vmPathName", "[" + dsDefault + "] " + (string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/") + vmFolder + "/" + name + ".vmx");
         }
         AddVmFiles(vm, dc);
         RefreshVm(vm);
         return vm;
      }

      /// <summary>Applies a config spec: settings by name, CPU and memory, and the device changes.</summary>
      private void ApplyConfigSpec(VirtualMachine vm, VirtualMachineConfigSpec spec, Datacenter dc)
      {
         if (spec == null) return;
         foreach (var p in spec.GetType().GetProperties())
         {
            var value = p.GetValue(spec);
            if (value == null || p.GetIndexParameters().Length > 0) continue;
            switch (p.Name.ToLowerInvariant())
            {
               case "numcpus": Set(vm.Config, "hardware.numCPU", value); break;
               case "memorymb": Set(vm.Config, "hardware.memoryMB", Convert.ToInt32(value)); break;
               case "numcorespersocket": Set(vm.Config, "hardware.numCoresPerSocket", value); break;
               case "devicechange": break;
               case "extraconfig":
                  var options = ((Val(vm.Config, "extraConfig") as OptionValue[]) ?? new OptionValue[0]).ToList();
                  foreach (var o in (OptionValue[])value) { options.RemoveAll(x => x.Key == o.Key); options.Add(o); }
                  Set(vm.Config, "extraConfig", options.ToArray());
                  break;
               default:
                  var target = PropertyPath.Find(vm.Config.GetType(), p.Name);
                  if (target == null || !target.CanWrite) break;
                  var current = target.GetValue(vm.Config);
                  if (current != null && value.GetType().IsClass && !(value is string) && !(value is Array)) value = Merge(current, value);
                  if (target.PropertyType.IsInstanceOfType(value) || (Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType).IsInstanceOfType(value)) target.SetValue(vm.Config, value);
                  break;
            }
         }
         if (spec.Name != null) vm.Name = spec.Name;
         ApplyDeviceChanges(vm, (VirtualDeviceConfigSpec[])Val(spec, "deviceChange"), dc);
      }

      private void ApplyDeviceChanges(VirtualMachine vm, VirtualDeviceConfigSpec[] changes, Datacenter dc)
      {
         if (changes == null) return;
         var devices = ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).ToList();
         var keyMap = new Dictionary<int, int>();
         int next = devices.Count == 0 ? 1000 : Math.Max(1000, devices.Max(d => d.Key) + 1);
         foreach (var change in changes)
         {
            var op = Convert.ToString(Val(change, "operation"));
            var device = (VirtualDevice)Val(change, "device");
            if (device == null) continue;
            DiskFileChange(vm, devices.FirstOrDefault(d => d.Key == device.Key), op == "remove" ? null : device, Convert.ToString(Val(change, "fileOperation")), dc);
            if (op == "remove")
            {
               if (devices.RemoveAll(d => d.Key == device.Key) == 0) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "device"), "The device " + device.Key + " does not exist.");
               continue;
            }
            if (op == "edit")
            {
               var i = devices.FindIndex(d => d.Key == device.Key);
               if (i < 0) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "device"), "The device " + device.Key + " does not exist.");
               devices[i] = device = (VirtualDevice)Merge(devices[i], device);
            }
            else
            {
               var key = NewDeviceKey(device, devices); keyMap[device.Key] = key; device.Key = key;
               devices.Add(device);
            }
            var fileOp = Convert.ToString(Val(change, "fileOperation"));
            var fileName = Val(device, "backing.fileName") as string;
            if (device is VirtualDisk && (string.IsNullOrEmpty(fileName) || fileName.EndsWith("]") || fileName.EndsWith("] ")))
            {
               string dsName, dir;
               SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out dsName, out dir);
               string ds2, ignored;
               if (SplitDsPath(fileName, out ds2, out ignored) && ds2 != "") dsName = ds2;
               var baseName = vm.Name + (devices.OfType<VirtualDisk>().Count() > 1 ? "_" + (devices.OfType<VirtualDisk>().Count() - 1) : "");
               Set(device, "backing.fileName", "[" + dsName + "] " + (_newVmFolder ?? vm.Name) + "/" + baseName + ".vmdk");
            }
            if (device is VirtualDisk && fileOp == "create") AddDiskFile(vm, (VirtualDisk)device, dc);
            // An existing disk file taken into a VM keeps its type.
            bool thin;
            if (device is VirtualDisk && op == "add" && fileOp != "create" && _thinDiskFiles.TryGetValue(fileName ?? "", out thin)) Set(device, "backing.thinProvisioned", thin);
            // A raw disk mapping names the LUN of the host's device it maps.
            if (device.Backing is VirtualDiskRawDiskMappingVer1BackingInfo rdm && rdm.LunUuid == null)
               rdm.LunUuid = (((HostStorageSystem)Get(((HostSystem)Get(vm.Runtime.Host)).ConfigManager.StorageSystem)).StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).Where(l => l.DeviceName == rdm.DeviceName).Select(l => l.Uuid).FirstOrDefault();
            Set(device, "deviceInfo.label", Val(device, "deviceInfo.label") ?? DeviceLabel(device, devices));
            Set(device, "deviceInfo.summary", Val(device, "deviceInfo.summary") ?? DeviceLabel(device, devices));
         }
         foreach (var device in devices)
         {
            int mapped;
            var controller = Val(device, "controllerKey");
            if (controller is int && keyMap.TryGetValue((int)controller, out mapped)) Set(device, "controllerKey", mapped);
         }
         CompleteDevices(devices, dc);
         // Controllers list the devices on them.
         foreach (var controller in devices.OfType<VirtualController>())
         {
            Set(controller, "device", devices.Where(d => Equals(Val(d, "controllerKey"), controller.Key)).Select(d => d.Key).ToArray());
         }
         Set(vm.Config, "hardware.device", devices.ToArray());
         LeaveUnusedNetworks(vm, devices);
         // Networks the ethernet cards name.
         foreach (var card in devices.OfType<VirtualEthernetCard>())
         {
            var netName = Val(card, "backing.deviceName") as string;
            var host = (HostSystem)Get(vm.Runtime.Host);
            var net = (host.Network ?? new ManagedObjectReference[0]).Select(r => (Network)Get(r)).FirstOrDefault(n => n.Name == netName);
            if (net == null) continue;
            vm.Network = With(vm.Network, net.MoRef);
            net.Vm = With(net.Vm, vm.MoRef);
            if (Val(card, "macAddress") == null) Set(card, "macAddress", string.Format("00:50:56:{0:x2}:{1:x2}:{2:x2}", (card.Key >> 8) & 0xff, _nextId & 0xff, card.Key & 0xff));
         }
      }

      private static string DeviceLabel(VirtualDevice device, List<VirtualDevice> devices)
      {
         var kind = device is VirtualDisk ? "Hard disk" : device is VirtualEthernetCard ? "Network adapter" : device is VirtualCdrom ? "CD/DVD drive" : device is VirtualFloppy ? "Floppy drive" :
            device is VirtualSCSIController ? "SCSI controller" : device is VirtualIDEController ? "IDE" : device.GetType().Name;
         int index = devices.Where(d => d.GetType() == device.GetType() || (device is VirtualEthernetCard && d is VirtualEthernetCard) || (device is VirtualSCSIController && d is VirtualSCSIController)).ToList().IndexOf(device);
         // A controller is named by its bus number.
         return kind + " " + (device is VirtualSCSIController || device is VirtualIDEController ? ((VirtualController)device).BusNumber : index + 1);
      }

      private void AddDiskFile(VirtualMachine vm, VirtualDisk disk, Datacenter dc)
      {
         string dsName, path;
         if (!SplitDsPath((string)Val(disk, "backing.fileName"), out dsName, out path)) return;
         var ds = DatastoreByName(dsName, dc);
         if (ds == null) throw Faults.Raise(new NotFound(), "The datastore " + dsName + " was not found.");
         var size = Convert.ToInt64(Val(disk, "capacityInKB") ?? 0L) * 1024;
         _datastoreFiles[ds.MoRef][path] = size;
         vm.Datastore = With(vm.Datastore, ds.MoRef);
         ds.Vm = With(ds.Vm, vm.MoRef);
         UpdateFreeSpace(ds);
      }

      /// <summary>The .vmx and friends of a VM on its datastore.</summary>
      private void AddVmFiles(VirtualMachine vm, Datacenter dc)
      {
         string dsName, path;
         if (!SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out dsName, out path)) return;
         var ds = DatastoreByName(dsName, dc);
         if (ds == null) throw Faults.Raise(new NotFound(), "The datastore " + dsName + " was not found.");
         var dir = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/')) : "";
         Set(vm.Config, "files.logDirectory", "[" + dsName + "] " + dir);
         Set(vm.Config, "files.snapshotDirectory", "[" + dsName + "] " + dir);
         Set(vm.Config, "files.suspendDirectory", "[" + dsName + "] " + dir);
         _datastoreFiles[ds.MoRef][path] = 2048;
         _datastoreFiles[ds.MoRef][(dir == "" ? "" : dir + "/") + vm.Name + ".nvram"] = 8684;
         vm.Datastore = With(vm.Datastore, ds.MoRef);
         ds.Vm = With(ds.Vm, vm.MoRef);
         UpdateFreeSpace(ds);
      }

      internal void UpdateFreeSpace(Datastore ds)
      {
         var capacity = Convert.ToInt64(Val(ds.Summary, "capacity") ?? 0L);
         var used = _datastoreFiles[ds.MoRef].Values.Sum();
         Set(ds.Summary, "freeSpace", Math.Max(0, capacity - used));
         Set(ds.Summary, "uncommitted", 0L);
         Set(ds.Info, "freeSpace", Math.Max(0, capacity - used));
      }

      /// <summary>Keeps the VM's summary in line with its config and runtime.</summary>
      internal void RefreshVm(VirtualMachine vm)
      {
         if (vm.Summary == null) vm.Summary = new VirtualMachineSummary();
         VmAllocation(vm);
         Set(vm.Summary, "vm", vm.MoRef);
         Set(vm.Summary, "runtime", vm.Runtime);
         foreach (var g in new[] { "guestId", "guestFullName", "toolsStatus", "ipAddress", "hostName" }) Set(vm.Summary, "guest." + g, Val(vm.Guest, g));
         foreach (var pair in new[] { "name:name", "template:template", "vmPathName:files.vmPathName", "memorySizeMB:hardware.memoryMB", "numCpu:hardware.numCPU", "uuid:uuid", "instanceUuid:instanceUuid", "guestId:guestId", "guestFullName:guestFullName", "annotation:annotation" })
         {
            var p = pair.Split(':');
            Set(vm.Summary, "config." + p[0], Val(vm.Config, p[1]));
         }
         var devices = (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
         Set(vm.Summary, "config.numEthernetCards", devices.OfType<VirtualEthernetCard>().Count());
         Set(vm.Summary, "config.numVirtualDisks", devices.OfType<VirtualDisk>().Count());
         // Overall status is always set to green here. vSphere derives it from the entity's alarms
         // and health.
         Set(vm.Summary, "overallStatus", ManagedEntityStatus.green);
         Set(vm.Guest, "guestId", Val(vm.Config, "guestId"));
         Set(vm.Guest, "guestFullName", Val(vm.Config, "guestFullName") ?? Val(vm.Config, "guestId"));
         var committed = devices.OfType<VirtualDisk>().Sum(d => Convert.ToInt64(Val(d, "capacityInKB") ?? 0L) * 1024) + ((Val(vm.LayoutEx, "file") as VirtualMachineFileLayoutExFileInfo[]) ?? new VirtualMachineFileLayoutExFileInfo[0]).Sum(f => f.Size);
         Set(vm.Summary, "storage.committed", committed);
         Set(vm.Summary, "storage.uncommitted", 0L);
         Set(vm.Summary, "storage.unshared", committed);
         Set(vm.Summary, "storage.timestamp", DateTime.UtcNow);
         // A running VM's use is as its statistics read; its host's use is its running VMs' sum, up to the host's capacity.
         Set(vm.Summary, "quickStats.overallCpuUsage", vm.Runtime.PowerState == VirtualMachinePowerState.poweredOn ? (int)VmCpuMhz(vm) : 0);
         // Guest memory usage is always 0 in this stub, even for a running VM. vSphere reports it
         // from guest statistics.
         Set(vm.Summary, "quickStats.guestMemoryUsage", 0);
         RefreshHostStats(vm.Runtime.Host);
      }

      private void RefreshHostStats(ManagedObjectReference hostRef)
      {
         if (hostRef == null || !Exists(hostRef)) return;
         var host = (HostSystem)Get(hostRef);
         var running = (host.Vm ?? new ManagedObjectReference[0]).Where(Exists).Select(Get<VirtualMachine>).Where(v => v.Runtime.PowerState == VirtualMachinePowerState.poweredOn).ToList();
         Set(host.Summary, "quickStats.overallCpuUsage", (int)Math.Min(running.Sum(v => Num(v, "summary.quickStats.overallCpuUsage")), HostCapacityMhz(hostRef)));
         Set(host.Summary, "quickStats.overallMemoryUsage", running.Sum(v => Num(v, "config.hardware.memoryMB")));
      }

      // ---- power ----

      private static VimException PowerFault(VirtualMachine vm, VirtualMachinePowerState requested)
      {
         return Faults.Raise(Make<InvalidPowerState>("existingState", vm.Runtime.PowerState, "requestedState", requested),
            "The attempted operation cannot be performed in the current state (" + vm.Runtime.PowerState + ").");
      }

      private void CheckNotTemplate(VirtualMachine vm)
      {
         if (Equals(Val(vm.Config, "template"), true)) throw Faults.Raise(new NotSupported(), "The operation is not supported on a template.");
      }

      internal void VirtualMachine_PowerOnVM(VirtualMachine vm, ManagedObjectReference host)
      {
         CheckNotTemplate(vm);
         if (vm.Runtime.PowerState == VirtualMachinePowerState.poweredOn) throw PowerFault(vm, VirtualMachinePowerState.poweredOn);
         // The host argument of PowerOnVM is ignored: the VM always starts on the host it is
         // already registered on. vSphere can place it on the host named in the call.
         var current = (HostSystem)Get(vm.Runtime.Host);
         if (current.Runtime.InMaintenanceMode == true || current.Runtime.ConnectionState != HostSystemConnectionState.connected) throw Faults.Raise(new InvalidState(), "The host " + current.Name + " cannot run virtual machines now.");
         // From power-off, the devices set to start connected connect (the others do not).
         if (vm.Runtime.PowerState == VirtualMachinePowerState.poweredOff) foreach (var d in (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]) if (d.Connectable != null) d.Connectable.Connected = d.Connectable.StartConnected;
         vm.Runtime.PowerState = VirtualMachinePowerState.poweredOn;
         Set(vm.Runtime, "bootTime", DateTime.UtcNow);
         Set(vm.Guest, "guestState", "running");
         GuestToolsState(vm);
         AskIfMoved(vm);
         RefreshVm(vm);
      }

      internal void VirtualMachine_PowerOffVM(VirtualMachine vm)
      {
         CheckNotTemplate(vm);
         if (vm.Runtime.PowerState == VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         vm.Runtime.PowerState = VirtualMachinePowerState.poweredOff;
         Set(vm.Runtime, "bootTime", null);
         Set(vm.Guest, "guestState", "notRunning");
         GuestToolsState(vm);
         RefreshVm(vm);
      }

      internal void VirtualMachine_SuspendVM(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOn) throw PowerFault(vm, VirtualMachinePowerState.suspended);
         vm.Runtime.PowerState = VirtualMachinePowerState.suspended;
         Set(vm.Guest, "guestState", "notRunning");
         GuestToolsState(vm);
         RefreshVm(vm);
      }

      internal void VirtualMachine_ResetVM(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOn) throw PowerFault(vm, VirtualMachinePowerState.poweredOn);
         Set(vm.Runtime, "bootTime", DateTime.UtcNow);
         RefreshVm(vm);
      }

      private void CheckTools(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOn) throw PowerFault(vm, (VirtualMachinePowerState?)vm.Runtime.PowerState ?? VirtualMachinePowerState.poweredOff);
         if (!Equals(Convert.ToString(Val(vm.Guest, "toolsRunningStatus")), "guestToolsRunning")) throw Faults.Raise(new ToolsUnavailable(), "Cannot complete operation because the guest tools are not running in this virtual machine.");
      }

      internal void VirtualMachine_ShutdownGuest(VirtualMachine vm)
      {
         CheckTools(vm);
         // The stub powers the VM off at once. vSphere's ShutdownGuest only asks the guest to shut
         // down and returns before the VM is off.
         VirtualMachine_PowerOffVM(vm);
      }

      internal void VirtualMachine_RebootGuest(VirtualMachine vm)
      {
         CheckTools(vm);
         // RebootGuest completes the reset here before it returns, while vSphere only asks the
         // guest to reboot.
         VirtualMachine_ResetVM(vm);
      }

      internal void VirtualMachine_StandbyGuest(VirtualMachine vm)
      {
         CheckTools(vm);
         // StandbyGuest suspends the VM at once here, while vSphere only asks the guest to enter
         // standby.
         VirtualMachine_SuspendVM(vm);
      }

      // ---- configuration ----

      internal void VirtualMachine_ReconfigVM(VirtualMachine vm, VirtualMachineConfigSpec spec)
      {
         if (spec != null && spec.Name != null && vm.Parent != null) CheckNewName((Folder)Get(vm.Parent), spec.Name, vm.MoRef);
         foreach (var kind in new[] { "cpu", "memory" }) if (Convert.ToInt64(Val(spec, kind + "Allocation.reservation") ?? 0L) < 0) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", kind + "Allocation.reservation"), "The " + (kind == "cpu" ? "CPU" : kind) + " reservation cannot be negative.");
         ApplyConfigSpec(vm, spec, DatacenterOf(vm));
         Set(vm.Config, "changeVersion", DateTime.UtcNow.ToString("o"));
         // Running tools report the devices as they are now (a disk or NIC added or removed).
         GuestReport(vm, _toolsInstalled.Contains(vm.MoRef) && vm.Runtime.PowerState == VirtualMachinePowerState.poweredOn);
         RefreshVm(vm);
      }

      internal void VirtualMachine_UpgradeVM(VirtualMachine vm, string version)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         // With no version given, the stub always upgrades to vmx-09. vSphere upgrades to the
         // latest version the host supports.
         Set(vm.Config, "version", version ?? "vmx-09");
      }

      internal void VirtualMachine_MarkAsTemplate(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         Set(vm.Config, "template", true);
         RenameConfigFile(vm, ".vmtx");
         if (vm.ResourcePool != null && Exists(vm.ResourcePool)) { var pool = (ResourcePool)Get(vm.ResourcePool); pool.Vm = Without(pool.Vm, vm.MoRef); }
         vm.ResourcePool = null;
         // A template is not started with its host.
         if (vm.Runtime.Host != null && Exists(vm.Runtime.Host)) LeaveAutoStart((HostSystem)Get(vm.Runtime.Host), vm);
         RefreshVm(vm);
      }

      internal void VirtualMachine_MarkAsVirtualMachine(VirtualMachine vm, ManagedObjectReference pool, ManagedObjectReference host)
      {
         if (!Equals(Val(vm.Config, "template"), true)) throw Faults.Raise(new NotSupported(), "The virtual machine is not a template.");
         var rp = Get<ResourcePool>(pool);
         Set(vm.Config, "template", false);
         RenameConfigFile(vm, ".vmx");
         vm.ResourcePool = rp.MoRef;
         rp.Vm = With(rp.Vm, vm.MoRef);
         if (host != null) MoveVmToHost(vm, Get<HostSystem>(host));
         RefreshVm(vm);
      }

      private void MoveVmToHost(VirtualMachine vm, HostSystem host)
      {
         if (vm.Runtime.Host != null && Exists(vm.Runtime.Host)) { var old = (HostSystem)Get(vm.Runtime.Host); old.Vm = Without(old.Vm, vm.MoRef); RefreshHostStats(old.MoRef); if (!old.MoRef.Equals(host.MoRef)) LeaveAutoStart(old, vm); }
         vm.Runtime.Host = host.MoRef;
         host.Vm = With(host.Vm, vm.MoRef);
      }

      /// <summary>A VM that leaves a host leaves the host's auto-start order.</summary>
      private void LeaveAutoStart(HostSystem host, VirtualMachine vm)
      {
         var manager = host.ConfigManager == null ? null : host.ConfigManager.AutoStartManager;
         if (manager == null || !Exists(manager)) return;
         var am = (HostAutoStartManager)Get(manager);
         var list = ((Val(am.Config, "powerInfo") as Array) ?? new object[0]).Cast<object>().ToList();
         if (list.RemoveAll(x => vm.MoRef.Equals(Val(x, "key"))) == 0) return;
         Set(am.Config, "powerInfo", list);
         SyncHostManagers(host);
      }

      /// <summary>The key of a kept .vmx configuration: a datastore path names a file in its datacenter.</summary>
      private static string VmxKey(Datacenter dc, string path)
      {
         return dc.MoRef.Value + " " + path;
      }

      /// <summary>Takes a VM out of the inventory; its files stay on the datastores.</summary>
      internal void UnregisterVm(VirtualMachine vm)
      {
         var vmx = Val(vm.Config, "files.vmPathName") as string;
         if (vmx != null) _vmxFiles[VmxKey(DatacenterOf(vm), vmx)] = vm.Config;
         Detach(vm);
         if (vm.ResourcePool != null && Exists(vm.ResourcePool)) { var pool = (ResourcePool)Get(vm.ResourcePool); pool.Vm = Without(pool.Vm, vm.MoRef); }
         if (vm.Runtime != null && vm.Runtime.Host != null && Exists(vm.Runtime.Host)) { var host = (HostSystem)Get(vm.Runtime.Host); host.Vm = Without(host.Vm, vm.MoRef); LeaveAutoStart(host, vm); }
         foreach (var r in (vm.Datastore ?? new ManagedObjectReference[0]).Concat(vm.Network ?? new ManagedObjectReference[0]))
         {
            if (!Exists(r)) continue;
            var e = Get(r);
            if (e is Datastore) ((Datastore)e).Vm = Without(((Datastore)e).Vm, vm.MoRef);
            if (e is Network) ((Network)e).Vm = Without(((Network)e).Vm, vm.MoRef);
         }
         foreach (var snap in All<VirtualMachineSnapshot>().Where(s => vm.MoRef.Equals(s.Vm))) Remove(snap.MoRef);
         foreach (var c in All<ClusterComputeResource>())
            foreach (var x in ((Val(c.Configuration, "rule") as Array) ?? new object[0]).Cast<object>().Concat(((Val(c.ConfigurationEx, "group") as Array) ?? new object[0]).Cast<object>()))
               if (Val(x, "vm") is ManagedObjectReference[]) Set(x, "vm", Without((ManagedObjectReference[])Val(x, "vm"), vm.MoRef));
         Remove(vm.MoRef);
      }

      internal void VirtualMachine_UnregisterVM(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         UnregisterVm(vm);
      }

      internal void VirtualMachine_Destroy(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         foreach (var ds in (vm.Datastore ?? new ManagedObjectReference[0]).Where(Exists))
         {
            string dsName, path;
            SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out dsName, out path);
            var dir = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/') + 1) : path;
            var files = _datastoreFiles[ds];
            foreach (var f in files.Keys.Where(k => k.StartsWith(dir, StringComparison.OrdinalIgnoreCase) && dir != "").ToList()) files.Remove(f);
            foreach (var disk in ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>())
            {
               string d2, p2;
               if (SplitDsPath((string)Val(disk, "backing.fileName"), out d2, out p2) && d2 == ((Datastore)Get(ds)).Name) files.Remove(p2);
            }
            UpdateFreeSpace((Datastore)Get(ds));
         }
         UnregisterVm(vm);
      }

      internal ManagedObjectReference Folder_RegisterVM(Folder folder, string path, string name, bool asTemplate, ManagedObjectReference pool, ManagedObjectReference host)
      {
         CheckChildType(folder, "VirtualMachine");
         string dsName, file;
         if (!SplitDsPath(path, out dsName, out file)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "path"), "Invalid datastore path " + path + ".");
         ResourcePool rp = pool != null ? Get<ResourcePool>(pool) : null;
         if (rp == null)
         {
            var h = Get<HostSystem>(host);
            rp = (ResourcePool)Get(((ComputeResource)Get(h.Parent)).ResourcePool);
         }
         var dc = DatacenterOf(folder);
         var ds = DatastoreByName(dsName, dc);
         VirtualMachineConfigInfo stored;
         // A .vmx path names a file of a datastore in the datacenter; another datacenter's same path is another file.
         if (All<VirtualMachine>().Any(v => DatacenterOf(v) == dc && string.Equals((string)Val(v.Config, "files.vmPathName"), path, StringComparison.OrdinalIgnoreCase))) throw Faults.Raise(Make<AlreadyExists>("name", path), "The VM " + path + " is already registered.");
         // Only a .vmx whose configuration was kept in _vmxFiles when a VM left the inventory can
         // be registered. vSphere reads any .vmx file present on the datastore, so other files
         // give FileNotFound here but not there.
         if (ds == null || !_datastoreFiles[ds.MoRef].ContainsKey(file.Trim()) || !_vmxFiles.TryGetValue(VmxKey(dc, path), out stored))
         {
            throw Faults.Raise(Make<FileNotFound>("file", path), "The file " + path + " was not found.");
         }
         var spec = new VirtualMachineConfigSpec { Name = name ?? (string)Val(stored, "name") };
         Set(spec, "files.vmPathName", path);
         var vm = NewVm(folder, spec, rp, host);
         // The VM comes back with the hardware its .vmx file holds.
         var devices = (Val(stored, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
         vm.Config = (VirtualMachineConfigInfo)PropertyPath.Clone(stored);
         Set(vm.Config, "name", vm.Name);
         Set(vm.Config, "template", false);
         Set(vm.Config, "hardware.device", new VirtualDevice[0]);
         ApplyDeviceChanges(vm, devices.Select(d => Make<VirtualDeviceConfigSpec>("operation", VirtualDeviceConfigSpecOperation.add, "device", d)).ToArray(), DatacenterOf(vm));
         foreach (var disk in devices.OfType<VirtualDisk>())
         {
            string d2, p2;
            var store = SplitDsPath((string)Val(disk, "backing.fileName"), out d2, out p2) ? DatastoreByName(d2, DatacenterOf(vm)) : null;
            if (store != null) { vm.Datastore = With(vm.Datastore, store.MoRef); store.Vm = With(store.Vm, vm.MoRef); }
         }
         _vmxFiles.Remove(VmxKey(dc, path));
         RefreshVm(vm);
         if (asTemplate) VirtualMachine_MarkAsTemplate(vm);
         return vm.MoRef;
      }

      internal void VirtualMachine_AnswerVM(VirtualMachine vm, string questionId, string answerChoice)
      {
         if (vm.Runtime.Question == null || !Equals(Val(vm.Runtime.Question, "id"), questionId)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "questionId"), "No pending question " + questionId + ".");
         Answer(vm, answerChoice);
      }

      /// <summary>VMs whose guest has the tools (installed from the mounted installer).</summary>
      private readonly HashSet<ManagedObjectReference> _toolsInstalled = new HashSet<ManagedObjectReference>();

      /// <summary>The host names customization gave VMs' guests, which their tools keep.</summary>
      private readonly Dictionary<ManagedObjectReference, object> _customizedHostNames = new Dictionary<ManagedObjectReference, object>();

      /// <summary>The tools run while a VM that has them is powered on.</summary>
      private void GuestToolsState(VirtualMachine vm)
      {
         var installed = _toolsInstalled.Contains(vm.MoRef);
         var running = installed && vm.Runtime.PowerState == VirtualMachinePowerState.poweredOn;
         Set(vm.Guest, "toolsStatus", !installed ? VirtualMachineToolsStatus.toolsNotInstalled : running ? VirtualMachineToolsStatus.toolsOk : VirtualMachineToolsStatus.toolsNotRunning);
         Set(vm.Guest, "toolsRunningStatus", running ? "guestToolsRunning" : "guestToolsNotRunning");
         Set(vm.Guest, "toolsVersionStatus", installed ? "guestToolsCurrent" : "guestToolsNotInstalled");
         object customized;
         Set(vm.Guest, "hostName", running ? (_customizedHostNames.TryGetValue(vm.MoRef, out customized) ? customized : vm.Name) : null);
         GuestReport(vm, running);
      }

      internal void VirtualMachine_MountToolsInstaller(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOn) throw PowerFault(vm, VirtualMachinePowerState.poweredOn);
         Set(vm.Runtime, "toolsInstallerMounted", true);
         // The stand-in guest installs the tools from the mounted installer at once.
         _toolsInstalled.Add(vm.MoRef);
         GuestToolsState(vm);
         RefreshVm(vm);
      }

      internal void VirtualMachine_UnmountToolsInstaller(VirtualMachine vm)
      {
         Set(vm.Runtime, "toolsInstallerMounted", false);
      }

      internal void VirtualMachine_UpgradeTools(VirtualMachine vm, string installerOptions)
      {
         CheckTools(vm);
         Set(vm.Guest, "toolsVersionStatus", "guestToolsCurrent");
      }

      internal void VirtualMachine_CheckCustomizationSpec(VirtualMachine vm, CustomizationSpec spec)
      {
         // The only check is for a null spec. vSphere also checks the spec against the VM and its
         // guest, and it can reject a spec that this stub accepts.
         if (spec == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "spec"), "No customization spec.");
      }

      internal void VirtualMachine_CustomizeVM(VirtualMachine vm, CustomizationSpec spec)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         VirtualMachine_CheckCustomizationSpec(vm, spec);
         // Customization here only records the guest host name, which GuestToolsState reports
         // while the tools run. vSphere applies the whole spec to the guest (network settings,
         // identity and so on).
         var hostName = Val(spec, "identity.hostName.name") ?? Val(spec, "identity.userData.computerName.name");
         if (hostName != null) Set(vm.Guest, "hostName", _customizedHostNames[vm.MoRef] = hostName);
      }

      // ---- clone and relocate ----

      internal ManagedObjectReference VirtualMachine_CloneVM(VirtualMachine vm, ManagedObjectReference folderRef, string name, VirtualMachineCloneSpec spec)
      {
         var folder = Get<Folder>(folderRef);
         var location = Val(spec, "location");
         var poolRef = (ManagedObjectReference)Val(location, "pool") ?? vm.ResourcePool;
         var hostRef = (ManagedObjectReference)Val(location, "host") ?? vm.Runtime.Host;
         var pool = poolRef != null ? Get<ResourcePool>(poolRef) : (ResourcePool)Get(((ComputeResource)Get(Get<HostSystem>(hostRef).Parent)).ResourcePool);
         var dsRef = (ManagedObjectReference)Val(location, "datastore");
         var dsName = dsRef != null ? Get<Datastore>(dsRef).Name : null;
         if (dsName == null) { string d, p; SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out d, out p); dsName = d; }
         var config = new VirtualMachineConfigSpec { Name = name };
         foreach (var prop in new[] { "guestId", "annotation", "alternateGuestName", "version", "extraConfig" }) Set(config, prop, Val(vm.Config, prop));
         Set(config, "numCPUs", Val(vm.Config, "hardware.numCPU"));
         Set(config, "memoryMB", Convert.ToInt64(Val(vm.Config, "hardware.memoryMB") ?? 0));
         Set(config, "files.vmPathName", "[" + dsName + "]");
         var devices = ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).Select(d => (VirtualDevice)PropertyPath.Clone(d)).ToList();
         var adds = new List<VirtualDeviceConfigSpec>();
         foreach (var d in devices)
         {
            if (d is VirtualDisk) Set(d, "backing.fileName", "[" + dsName + "]");
            if (d is VirtualEthernetCard) Set(d, "macAddress", null);
            var change = Make<VirtualDeviceConfigSpec>("operation", VirtualDeviceConfigSpecOperation.add, "device", d);
            if (d is VirtualDisk) Set(change, "fileOperation", VirtualDeviceConfigSpecFileOperation.create);
            adds.Add(change);
         }
         Set(config, "deviceChange", adds.ToArray());
         var clone = NewVm(folder, config, pool, hostRef);
         ApplyCloneTransform(clone, spec);
         ApplyConfigSpec(clone, (VirtualMachineConfigSpec)Val(spec, "config"), DatacenterOf(clone));
         if (Val(spec, "customization") != null) VirtualMachine_CustomizeVM(clone, (CustomizationSpec)Val(spec, "customization"));
         if (Equals(Val(spec, "template"), true)) VirtualMachine_MarkAsTemplate(clone);
         else if (Equals(Val(spec, "powerOn"), true)) VirtualMachine_PowerOnVM(clone, null);
         RefreshVm(clone);
         return clone.MoRef;
      }

      internal void VirtualMachine_RelocateVM(VirtualMachine vm, VirtualMachineRelocateSpec spec, VirtualMachineMovePriority? priority)
      {
         var hostRef = (ManagedObjectReference)Val(spec, "host");
         var poolRef = (ManagedObjectReference)Val(spec, "pool");
         var dsRef = (ManagedObjectReference)Val(spec, "datastore");
         if (hostRef != null)
         {
            var host = Get<HostSystem>(hostRef);
            if (host.Runtime.ConnectionState != HostSystemConnectionState.connected || host.Runtime.InMaintenanceMode == true) throw Faults.Raise(new InvalidState(), "The host " + host.Name + " cannot take virtual machines now.");
            MoveVmToHost(vm, host);
            if (poolRef == null && vm.ResourcePool != null && OwnerOf((ResourcePool)Get(vm.ResourcePool)) != Get(host.Parent)) poolRef = ((ComputeResource)Get(host.Parent)).ResourcePool;
         }
         else if (poolRef != null)
         {
            // A pool of another compute resource places the VM on a usable host of that resource.
            var owner = OwnerOf(Get<ResourcePool>(poolRef));
            var hosts = owner != null ? owner.Host ?? new ManagedObjectReference[0] : null;
            if (hosts != null && !hosts.Contains(vm.Runtime.Host))
            {
               var host = hosts.Where(Exists).Select(Get<HostSystem>).FirstOrDefault(h => h.Runtime.ConnectionState == HostSystemConnectionState.connected && h.Runtime.InMaintenanceMode != true);
               if (host == null) throw Faults.Raise(new InvalidState(), "There is no host to run the virtual machine on.");
               MoveVmToHost(vm, host);
            }
         }
         if (poolRef != null) ResourcePool_MoveIntoResourcePool(Get<ResourcePool>(poolRef), new[] { vm.MoRef });
         if (dsRef != null)
         {
            var ds = Get<Datastore>(dsRef);
            string oldDs, path;
            SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out oldDs, out path);
            foreach (var r in (vm.Datastore ?? new ManagedObjectReference[0]).Where(Exists).ToList())
            {
               var old = (Datastore)Get(r);
               foreach (var f in _datastoreFiles[r].Where(f => f.Key.StartsWith(vm.Name + "/")).ToList()) { _datastoreFiles[r].Remove(f.Key); _datastoreFiles[ds.MoRef][f.Key] = f.Value; }
               old.Vm = Without(old.Vm, vm.MoRef);
               UpdateFreeSpace(old);
            }
            vm.Datastore = new[] { ds.MoRef };
            ds.Vm = With(ds.Vm, vm.MoRef);
            Set(vm.Config, "files.vmPathName", "[" + ds.Name + "] " + path);
            foreach (var disk in ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>())
            {
               string d2, p2;
               if (SplitDsPath((string)Val(disk, "backing.fileName"), out d2, out p2)) Set(disk, "backing.fileName", "[" + ds.Name + "] " + p2);
            }
            UpdateFreeSpace(ds);
         }
         RelocateDisks(vm, spec);
         RefreshVm(vm);
      }

      // ---- snapshots ----

      internal ManagedObjectReference VirtualMachine_CreateSnapshot(VirtualMachine vm, string name, string description, bool memory, bool quiesce)
      {
         CheckNotTemplate(vm);
         var snap = Add(new VirtualMachineSnapshot { Vm = vm.MoRef, ChildSnapshot = new ManagedObjectReference[0], Config = (VirtualMachineConfigInfo)PropertyPath.Clone(vm.Config) }, "snapshot");
         var tree = Make<VirtualMachineSnapshotTree>("snapshot", snap.MoRef, "vm", vm.MoRef, "name", name, "description", description ?? "", "id", _nextId, "createTime", DateTime.UtcNow,
            "state", memory ? vm.Runtime.PowerState : VirtualMachinePowerState.poweredOff, "quiesced", quiesce, "childSnapshotList", new VirtualMachineSnapshotTree[0]);
         _snapshotState[snap.MoRef] = (VirtualMachinePowerState?)vm.Runtime.PowerState ?? VirtualMachinePowerState.poweredOff;
         if (vm.Snapshot == null) vm.Snapshot = Make<VirtualMachineSnapshotInfo>("rootSnapshotList", new VirtualMachineSnapshotTree[0]);
         var parentTree = vm.Snapshot.CurrentSnapshot == null ? null : FindTree(vm.Snapshot.RootSnapshotList, vm.Snapshot.CurrentSnapshot);
         if (parentTree == null) vm.Snapshot.RootSnapshotList = Append(vm.Snapshot.RootSnapshotList, tree).ToArray();
         else
         {
            Set(parentTree, "childSnapshotList", Append(Val(parentTree, "childSnapshotList"), tree).ToArray());
            var parentSnap = (VirtualMachineSnapshot)Get(vm.Snapshot.CurrentSnapshot);
            parentSnap.ChildSnapshot = With(parentSnap.ChildSnapshot, snap.MoRef);
         }
         vm.Snapshot.CurrentSnapshot = snap.MoRef;
         AddSnapshotFile(vm, snap, memory);
         return snap.MoRef;
      }

      private readonly Dictionary<ManagedObjectReference, VirtualMachinePowerState> _snapshotState = new Dictionary<ManagedObjectReference, VirtualMachinePowerState>();

      private static VirtualMachineSnapshotTree FindTree(IEnumerable<VirtualMachineSnapshotTree> trees, ManagedObjectReference snap)
      {
         foreach (var t in trees ?? new VirtualMachineSnapshotTree[0])
         {
            if (snap.Equals(Val(t, "snapshot"))) return t;
            var found = FindTree((VirtualMachineSnapshotTree[])Val(t, "childSnapshotList"), snap);
            if (found != null) return found;
         }
         return null;
      }

      private static VirtualMachineSnapshotTree[] RemoveTree(VirtualMachineSnapshotTree[] trees, ManagedObjectReference snap, bool removeChildren, List<ManagedObjectReference> removed)
      {
         var result = new List<VirtualMachineSnapshotTree>();
         foreach (var t in trees ?? new VirtualMachineSnapshotTree[0])
         {
            var children = (VirtualMachineSnapshotTree[])Val(t, "childSnapshotList");
            if (snap.Equals(Val(t, "snapshot")))
            {
               removed.Add(snap);
               if (removeChildren) CollectTrees(children, removed);
               else result.AddRange(children ?? new VirtualMachineSnapshotTree[0]);
               continue;
            }
            Set(t, "childSnapshotList", RemoveTree(children, snap, removeChildren, removed));
            result.Add(t);
         }
         return result.ToArray();
      }

      private static void CollectTrees(VirtualMachineSnapshotTree[] trees, List<ManagedObjectReference> into)
      {
         foreach (var t in trees ?? new VirtualMachineSnapshotTree[0])
         {
            into.Add((ManagedObjectReference)Val(t, "snapshot"));
            CollectTrees((VirtualMachineSnapshotTree[])Val(t, "childSnapshotList"), into);
         }
      }

      internal void VirtualMachineSnapshot_RemoveSnapshot(VirtualMachineSnapshot snap, bool removeChildren, bool? consolidate)
      {
         // The consolidate argument is ignored in this stub. In vSphere it controls whether disks
         // are consolidated after the snapshot is removed.
         var vm = (VirtualMachine)Get(snap.Vm);
         var removed = new List<ManagedObjectReference>();
         var parent = All<VirtualMachineSnapshot>().FirstOrDefault(s => s.ChildSnapshot != null && s.ChildSnapshot.Contains(snap.MoRef));
         vm.Snapshot.RootSnapshotList = RemoveTree(vm.Snapshot.RootSnapshotList, snap.MoRef, removeChildren, removed);
         if (parent != null) parent.ChildSnapshot = Without(parent.ChildSnapshot, snap.MoRef).Concat(removeChildren ? new ManagedObjectReference[0] : snap.ChildSnapshot ?? new ManagedObjectReference[0]).ToArray();
         foreach (var r in removed) Remove(r);
         RemoveSnapshotFiles(vm, removed);
         if (removed.Contains(vm.Snapshot.CurrentSnapshot)) vm.Snapshot.CurrentSnapshot = parent != null ? parent.MoRef : null;
         if (vm.Snapshot.RootSnapshotList.Length == 0) vm.Snapshot = null;
      }

      internal void VirtualMachineSnapshot_RevertToSnapshot(VirtualMachineSnapshot snap, ManagedObjectReference host, bool? suppressPowerOn)
      {
         var vm = (VirtualMachine)Get(snap.Vm);
         var keep = vm.Config;
         vm.Config = (VirtualMachineConfigInfo)PropertyPath.Clone(snap.Config);
         Set(vm.Config, "name", vm.Name);
         vm.Snapshot.CurrentSnapshot = snap.MoRef;
         VirtualMachinePowerState state;
         // The host argument is ignored. A snapshot taken with memory while the VM was suspended
         // has state suspended, and it fails this test, so the VM ends up powered off. vSphere
         // would return it to the suspended state.
         if (_snapshotState.TryGetValue(snap.MoRef, out state) && Equals(Val(FindTree(vm.Snapshot.RootSnapshotList, snap.MoRef), "state"), VirtualMachinePowerState.poweredOn) && suppressPowerOn != true)
         {
            vm.Runtime.PowerState = VirtualMachinePowerState.poweredOn;
         }
         else vm.Runtime.PowerState = VirtualMachinePowerState.poweredOff;
         RefreshVm(vm);
      }

      internal void VirtualMachineSnapshot_RenameSnapshot(VirtualMachineSnapshot snap, string name, string description)
      {
         var vm = (VirtualMachine)Get(snap.Vm);
         var tree = FindTree(vm.Snapshot.RootSnapshotList, snap.MoRef);
         if (name != null) Set(tree, "name", name);
         if (description != null) Set(tree, "description", description);
      }
   }
}
