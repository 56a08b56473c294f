// Stand-in for the Vim server (in-process): VM devices (unit numbers on controllers, default controllers, disk files), written from its callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The key a new device gets: the first free one from the base of its kind (controllers: base + bus number).</summary>
      private static int NewDeviceKey(VirtualDevice device, List<VirtualDevice> devices)
      {
         var controller = device as VirtualController;
         var key = device is VirtualIDEController ? 200 : device is VirtualSCSIController ? 1000 : device is VirtualDisk ? 2000 : device is VirtualCdrom ? 3000 : device is VirtualEthernetCard ? 4000 :
            device is VirtualUSBController ? 7000 : device is VirtualFloppy ? 8000 : device is VirtualUSB ? 9000 : device is VirtualPCIPassthrough ? 13000 : 10000;
         if (controller != null && key < 2000) key += controller.BusNumber;
         while (devices.Any(d => d.Key == key)) key++;
         return key;
      }

      /// <summary>Drops the USB devices of removed USB controllers; gives each SCSI controller its own unit (7), each device on a
      /// controller without a unit number the first free one, and each file backing the datastore its file is on.</summary>
      private void CompleteDevices(List<VirtualDevice> devices, Datacenter dc)
      {
         // USB devices go with their USB controller.
         devices.RemoveAll(d => d is VirtualUSB && d.ControllerKey != null && !devices.Any(c => c.Key == d.ControllerKey));
         foreach (var backing in devices.Select(d => d.Backing).OfType<VirtualDeviceFileBackingInfo>().Where(b => b.Datastore == null))
         {
            string dsName, path;
            var ds = SplitDsPath(backing.FileName, out dsName, out path) ? DatastoreByName(dsName, dc) : null;
            if (ds != null) backing.Datastore = ds.MoRef;
         }
         foreach (var scsi in devices.OfType<VirtualSCSIController>()) if (scsi.ScsiCtlrUnitNumber == null) scsi.ScsiCtlrUnitNumber = 7;
         foreach (var device in devices.Where(d => d.ControllerKey != null && d.UnitNumber == null))
         {
            var controller = devices.FirstOrDefault(c => c.Key == device.ControllerKey) as VirtualSCSIController;
            var used = devices.Where(d => d != device && d.ControllerKey == device.ControllerKey && d.UnitNumber != null).Select(d => d.UnitNumber.Value).ToList();
            if (controller != null) used.Add(controller.ScsiCtlrUnitNumber ?? 7);
            var unit = 0;
            while (used.Contains(unit)) unit++;
            device.UnitNumber = unit;
         }
      }

      /// <summary>A new VM has the default devices of its configuration option (the IDE controllers) unless its spec adds such devices.</summary>
      private void AddDefaultDevices(VirtualMachine vm, VirtualMachineConfigSpec config)
      {
         var added = ((Val(config, "deviceChange") as VirtualDeviceConfigSpec[]) ?? new VirtualDeviceConfigSpec[0]).Select(c => c.Device).Where(d => d != null).ToList();
         var defaults = (VirtualDevice[])Val(EnvironmentBrowser_QueryConfigOption(null, null, null), "defaultDevice");
         Set(vm.Config, "hardware.device", defaults.Where(d => !added.Any(a => a.GetType() == d.GetType())).ToArray());
      }

      /// <summary>A VM leaves the networks none of its ethernet cards names any more.</summary>
      private void LeaveUnusedNetworks(VirtualMachine vm, List<VirtualDevice> devices)
      {
         var names = devices.OfType<VirtualEthernetCard>().Select(c => Val(c, "backing.deviceName") as string).ToList();
         foreach (var r in (vm.Network ?? new ManagedObjectReference[0]).Where(Exists).ToList())
         {
            var net = Get(r) as Network;
            if (net == null || names.Contains(net.Name)) continue;
            vm.Network = Without(vm.Network, r);
            net.Vm = Without(net.Vm, vm.MoRef);
         }
      }

      /// <summary>The file of a disk that is edited (its size follows the capacity) or removed with its file destroyed; a floppy image made for a new drive; the image a drive uses.</summary>
      private void DiskFileChange(VirtualMachine vm, VirtualDevice old, VirtualDevice device, string fileOp, Datacenter dc)
      {
         string dsName, path;
         if (old == null && device is VirtualFloppy && fileOp == "create" && SplitDsPath(Val(device, "backing.fileName") as string, out dsName, out path))
         {
            // A new floppy image is an empty 1.44 MB disk.
            var store = DatastoreByName(dsName, dc);
            if (store == null) throw Faults.Raise(new NotFound(), "The datastore " + dsName + " was not found.");
            if (_datastoreFiles[store.MoRef].ContainsKey(path)) throw Faults.Raise(Make<FileAlreadyExists>("file", Val(device, "backing.fileName")), "The file " + Val(device, "backing.fileName") + " already exists.");
            _datastoreFiles[store.MoRef][path] = 1474560;
            UpdateFreeSpace(store);
            return;
         }
         if ((device is VirtualCdrom || device is VirtualFloppy) && SplitDsPath(Val(device, "backing.fileName") as string, out dsName, out path))
         {
            // The image of a CD or floppy drive must be a file of its datastore.
            var store = DatastoreByName(dsName, dc);
            if (store == null || !_datastoreFiles[store.MoRef].ContainsKey(path)) throw Faults.Raise(Make<FileNotFound>("file", Val(device, "backing.fileName")), "The file " + Val(device, "backing.fileName") + " was not found.");
            return;
         }
         if (!(old is VirtualDisk) || !SplitDsPath(Val(old, "backing.fileName") as string, out dsName, out path)) return;
         var ds = DatastoreByName(dsName, dc);
         if (ds == null || !_datastoreFiles[ds.MoRef].ContainsKey(path)) return;
         if (device == null && fileOp == "destroy") _datastoreFiles[ds.MoRef].Remove(path);
         else if (device == null) _thinDiskFiles["[" + ds.Name + "] " + path] = Equals(Val(old, "backing.thinProvisioned"), true);
         else if (device is VirtualDisk) _datastoreFiles[ds.MoRef][path] = ((VirtualDisk)device).CapacityInKB * 1024;
         UpdateFreeSpace(ds);
      }

      /// <summary>Moves the disks the relocate spec names to their datastores (in the format their backing asks for).</summary>
      private void RelocateDisks(VirtualMachine vm, VirtualMachineRelocateSpec spec)
      {
         if (spec == null || spec.Disk == null || spec.Disk.Length == 0) return;
         var dc = DatacenterOf(vm);
         var devices = (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
         foreach (var locator in spec.Disk)
         {
            var disk = devices.OfType<VirtualDisk>().FirstOrDefault(d => d.Key == locator.DiskId);
            if (disk == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "disk"), "The disk " + locator.DiskId + " does not exist.");
            var ds = Get<Datastore>(locator.Datastore);
            var backing = (VirtualDeviceFileBackingInfo)disk.Backing;
            string dsName, path;
            SplitDsPath(backing.FileName, out dsName, out path);
            if (dsName != ds.Name)
            {
               var target = "[" + ds.Name + "] " + path;
               CopyFiles(backing.FileName, dc.MoRef, target, dc.MoRef, false, true);
               backing.FileName = target;
               backing.Datastore = ds.MoRef;
            }
            var format = locator.DiskBackingInfo as VirtualDiskFlatVer2BackingInfo;
            if (format != null && backing is VirtualDiskFlatVer2BackingInfo)
            {
               ((VirtualDiskFlatVer2BackingInfo)backing).ThinProvisioned = format.ThinProvisioned;
               ((VirtualDiskFlatVer2BackingInfo)backing).EagerlyScrub = format.EagerlyScrub;
            }
         }
         // The VM is on the datastores of its files and disks.
         var used = devices.OfType<VirtualDisk>().Select(d => d.Backing).OfType<VirtualDeviceFileBackingInfo>().Select(b => b.FileName).Concat(new[] { (string)Val(vm.Config, "files.vmPathName") })
            .Select(f => { string n, p; return SplitDsPath(f, out n, out p) ? DatastoreByName(n, dc) : null; }).Where(d => d != null).Distinct().ToList();
         foreach (var r in (vm.Datastore ?? new ManagedObjectReference[0]).Where(Exists)) { var old = (Datastore)Get(r); if (!used.Contains(old)) old.Vm = Without(old.Vm, vm.MoRef); }
         foreach (var d in used) d.Vm = With(d.Vm, vm.MoRef);
         vm.Datastore = used.Select(d => d.MoRef).ToArray();
      }

      private static readonly Dictionary<string, Type> s_fileKinds = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
      {
         { ".iso", typeof(IsoImageFileInfo) }, { ".flp", typeof(FloppyImageFileInfo) }, { ".vmx", typeof(VmConfigFileInfo) }, { ".nvram", typeof(VmNvramFileInfo) }, { ".log", typeof(VmLogFileInfo) }, { ".vmsn", typeof(VmSnapshotFileInfo) }
      };

      /// <summary>The file info of a datastore file's kind (by its extension).</summary>
      private static FileInfo FileOfKind(string name)
      {
         Type kind;
         return s_fileKinds.TryGetValue(System.IO.Path.GetExtension(name), out kind) ? (FileInfo)Activator.CreateInstance(kind) : new FileInfo();
      }

      /// <summary>A search with queries finds only the files of their kinds ("XFileQuery" finds "XFileInfo").</summary>
      private static bool MatchesQuery(FileInfo file, HostDatastoreBrowserSearchSpec spec)
      {
         var queries = spec == null ? null : spec.Query;
         return queries == null || queries.Length == 0 || queries.Any(q => q.GetType() == typeof(FileQuery) || q.GetType().Name.Replace("Query", "Info") == file.GetType().Name);
      }

      /// <summary>The host's PCI devices are its storage adapters that have a PCI address: each can be passed through to VMs, none is yet.</summary>
      private void AddPciDevices(HostSystem host)
      {
         var ss = (HostStorageSystem)Get(host.ConfigManager.StorageSystem);
         var found = ((Val(ss.StorageDeviceInfo, "hostBusAdapter") as HostHostBusAdapter[]) ?? new HostHostBusAdapter[0]).Select(a => new { Pci = Val(a, "pci") as string, Name = Val(a, "model") as string, Class = (short)0x0100 });
         var devices = new List<HostPciDevice>();
         foreach (var f in found.Where(f => f.Pci != null))
         {
            var parts = f.Pci.Split(':', '.');
            devices.Add(new HostPciDevice { Id = "0000:" + f.Pci, Bus = Convert.ToByte(parts[0], 16), Slot = Convert.ToByte(parts[1], 16), Function = Convert.ToByte(parts[2], 16),
               ClassId = f.Class, DeviceId = (short)(0x1000 + devices.Count), DeviceName = f.Name, VendorId = 0x15ad, VendorName = "EvteTo" });
         }
         host.Hardware.PciDevice = devices.ToArray();
         host.ConfigManager.PciPassthruSystem = AddHostManager(new HostPciPassthruSystem { PciPassthruInfo = devices.Select(d => Make<HostPciPassthruInfo>("id", d.Id, "passthruCapable", true, "passthruEnabled", false, "passthruActive", false)).ToArray() }, "pciPassthruSystem", host.MoRef.Value).MoRef;
      }

      /// <summary>The PCI devices the hosts pass through now (their passthrough is active).</summary>
      private VirtualMachinePciPassthroughInfo[] PciPassthroughTargets(IEnumerable<HostSystem> hosts)
      {
         return hosts.Where(h => h.ConfigManager.PciPassthruSystem != null).SelectMany(h => ((HostPciPassthruSystem)Get(h.ConfigManager.PciPassthruSystem)).PciPassthruInfo.Where(i => i.PassthruActive)
            .Select(i => new VirtualMachinePciPassthroughInfo { PciDevice = h.Hardware.PciDevice.First(d => d.Id == i.Id), SystemId = Val(h, "hardware.systemInfo.uuid") as string })).ToArray();
      }

      /// <summary>The SCSI devices of the hosts a VM can use directly: their LUNs that hold no VMFS datastore.</summary>
      private VirtualMachineScsiPassthroughInfo[] ScsiPassthroughTargets(IEnumerable<HostSystem> hosts)
      {
         return hosts.SelectMany(h => (((HostStorageSystem)Get(h.ConfigManager.StorageSystem)).StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).Where(l => !_vmfsDisks.Contains(h.MoRef.Value + "/" + Val(l, "canonicalName")))
            .Select((l, i) => new VirtualMachineScsiPassthroughInfo { Name = Val(l, "deviceName") as string, Vendor = Val(l, "vendor") as string, ScsiClass = Convert.ToString(Val(l, "lunType")), PhysicalUnitNumber = i })).ToArray();
      }

      /// <summary>A disk file found by a search: its backing type, thin provisioning and controller type are those of the VM disk
      /// that uses it (a flat disk of the type it keeps when none does).</summary>
      private FileInfo DescribeDisk(Datastore ds, string dir, FileInfo file)
      {
         var info = file as VmDiskFileInfo;
         if (info == null) return file;
         var path = "[" + ds.Name + "] " + (dir == "" ? "" : dir + "/") + file.Path;
         info.DiskType = typeof(VirtualDiskFlatVer2BackingInfo).Name;
         bool thin;
         if (_thinDiskFiles.TryGetValue(path, out thin)) info.Thin = thin;
         foreach (var vm in All<VirtualMachine>())
         {
            var devices = (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
            var disk = devices.OfType<VirtualDisk>().FirstOrDefault(d => Equals(Val(d, "backing.fileName"), path));
            if (disk == null) continue;
            info.DiskType = disk.Backing.GetType().Name;
            info.Thin = Equals(Val(disk, "backing.thinProvisioned"), true);
            var controller = devices.FirstOrDefault(c => c.Key == disk.ControllerKey);
            if (controller != null) info.ControllerType = controller.GetType().Name;
            break;
         }
         return info;
      }

      /// <summary>The VM disks on an inflated disk file are thick (eagerly zeroed) from now on.</summary>
      private void InflateDisks(string fileName)
      {
         foreach (var backing in All<VirtualMachine>().SelectMany(vm => (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>()
            .Select(d => d.Backing).OfType<VirtualDiskFlatVer2BackingInfo>().Where(b => b.FileName == fileName))
         {
            backing.ThinProvisioned = false;
            backing.EagerlyScrub = true;
         }
      }

      /// <summary>The device options of the hardware: disks on SCSI and IDE controllers, flat and sparse, growable also while on.</summary>
      private static VirtualHardwareOption HardwareOptions()
      {
         var backings = new VirtualDeviceBackingOption[] { new VirtualDiskFlatVer2BackingOption { Growable = true, HotGrowable = true }, new VirtualDiskSparseVer2BackingOption { Growable = true, HotGrowable = true } };
         return new VirtualHardwareOption
         {
            VirtualDeviceOption = new[] { "VirtualSCSIController", "VirtualIDEController" }.Select(c => (VirtualDeviceOption)new VirtualDiskOption { ControllerType = c, BackingOption = backings }).ToArray()
         };
      }
   }
}
