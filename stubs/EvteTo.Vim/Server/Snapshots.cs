// Stand-in for the Vim server (in-process): the files of VM snapshots (memory state files in the VM's file layout and on its datastore), written from its callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>A snapshot's state file ("name-SnapshotN.vmsn" in the VM's folder): the VM's memory when taken with it, else a small file.</summary>
      private void AddSnapshotFile(VirtualMachine vm, VirtualMachineSnapshot snap, bool memory)
      {
         string dsName, path;
         if (!SplitDsPath((string)Val(vm.Config, "files.vmPathName"), out dsName, out path)) return;
         var ds = DatastoreByName(dsName, DatacenterOf(vm));
         if (ds == null) return;
         var dir = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/') + 1) : "";
         var layout = vm.LayoutEx;
         var files = (layout.File ?? new VirtualMachineFileLayoutExFileInfo[0]).ToList();
         var key = files.Count == 0 ? 0 : files.Max(f => Convert.ToInt32(Val(f, "key"))) + 1;
         var name = dir + vm.Name + "-" + snap.MoRef.Value.Replace("snapshot-", "Snapshot") + ".vmsn";
         var size = memory && vm.Runtime.PowerState == VirtualMachinePowerState.poweredOn ? Convert.ToInt64(Val(vm.Config, "hardware.memoryMB") ?? 0) * 1048576 + 32768 : 32768;
         files.Add(Make<VirtualMachineFileLayoutExFileInfo>("key", key, "name", "[" + dsName + "] " + name, "type", "snapshotData", "size", size));
         layout.File = files.ToArray();
         layout.Snapshot = (layout.Snapshot ?? new VirtualMachineFileLayoutExSnapshotLayout[0]).Concat(new[] { new VirtualMachineFileLayoutExSnapshotLayout { Key = snap.MoRef, DataKey = key, Disk = new VirtualMachineFileLayoutExDiskLayout[0] } }).ToArray();
         _datastoreFiles[ds.MoRef][name] = size;
         UpdateFreeSpace(ds);
         RefreshVm(vm);
      }

      /// <summary>The state files of removed snapshots leave the layout and the datastore.</summary>
      private void RemoveSnapshotFiles(VirtualMachine vm, IEnumerable<ManagedObjectReference> snaps)
      {
         var layout = vm.LayoutEx;
         foreach (var s in (layout.Snapshot ?? new VirtualMachineFileLayoutExSnapshotLayout[0]).Where(l => snaps.Contains(l.Key)).ToList())
         {
            var file = (layout.File ?? new VirtualMachineFileLayoutExFileInfo[0]).FirstOrDefault(f => Equals(Val(f, "key"), s.DataKey));
            string dsName, path;
            if (file != null && SplitDsPath(Val(file, "name") as string, out dsName, out path))
            {
               var ds = DatastoreByName(dsName, DatacenterOf(vm));
               if (ds != null) { _datastoreFiles[ds.MoRef].Remove(path); UpdateFreeSpace(ds); }
               layout.File = layout.File.Where(f => f != file).ToArray();
            }
            layout.Snapshot = layout.Snapshot.Where(l => l != s).ToArray();
         }
         RefreshVm(vm);
      }
   }
}
