// Stand-in for the Vim server (in-process): templates (a template's configuration file is its .vmtx; clones take the disk format their spec asks for), written from its callers in this project.
using System;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>Marking a VM as template renames its configuration file to .vmtx; marking it back as VM renames it to .vmx.</summary>
      private void RenameConfigFile(VirtualMachine vm, string extension)
      {
         string dsName, path;
         var vmx = (string)Val(vm.Config, "files.vmPathName");
         if (!SplitDsPath(vmx, out dsName, out path) || System.IO.Path.GetExtension(path) == extension) return;
         var ds = DatastoreByName(dsName, DatacenterOf(vm));
         var renamed = path.Substring(0, path.Length - System.IO.Path.GetExtension(path).Length) + extension;
         if (ds != null && _datastoreFiles[ds.MoRef].ContainsKey(path))
         {
            _datastoreFiles[ds.MoRef][renamed] = _datastoreFiles[ds.MoRef][path];
            _datastoreFiles[ds.MoRef].Remove(path);
         }
         Set(vm.Config, "files.vmPathName", "[" + dsName + "] " + renamed);
      }

      /// <summary>A clone's disks are thin when its spec's location asks for the sparse transform, thick for the flat one; a disk
      /// locator's backing gives its disk's format.</summary>
      private static void ApplyCloneTransform(VirtualMachine clone, VirtualMachineCloneSpec spec)
      {
         var location = (VirtualMachineRelocateSpec)Val(spec, "location");
         var transform = Convert.ToString(Val(location, "transform"));
         foreach (var disk in ((Val(clone.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>())
         {
            var backing = disk.Backing as VirtualDiskFlatVer2BackingInfo;
            if (backing == null) continue;
            if (transform == "sparse" || transform == "flat") backing.ThinProvisioned = transform == "sparse";
            var locator = location == null || location.Disk == null ? null : location.Disk.FirstOrDefault(l => l.DiskId == disk.Key);
            var format = locator == null ? null : locator.DiskBackingInfo as VirtualDiskFlatVer2BackingInfo;
            if (format == null) continue;
            backing.ThinProvisioned = format.ThinProvisioned;
            backing.EagerlyScrub = format.EagerlyScrub;
         }
      }
   }
}
