// Stand-in for the Vim server (in-process): datastores and their files (datastore system, browser, file and virtual disk managers), environment browsers, vApps and the remaining entity methods, written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      // ---- datastores ----

      private void AttachDatastore(HostSystem host, Datastore ds)
      {
         host.Datastore = With(host.Datastore, ds.MoRef);
         var cr = host.Parent != null && Exists(host.Parent) ? Get(host.Parent) as ComputeResource : null;
         if (cr != null) cr.Datastore = With(cr.Datastore, ds.MoRef);
         var dc = DatacenterOf(host);
         if (dc != null)
         {
            dc.Datastore = With(dc.Datastore, ds.MoRef);
            if (ds.Parent == null) Attach(ds, Get(dc.DatastoreFolder));
         }
         SyncHostManagers(host);
      }

      private void CheckDatastoreName(HostSystem host, string name)
      {
         if (string.IsNullOrEmpty(name)) throw Faults.Raise(Make<InvalidName>("name", name), "The datastore name is empty.");
         var dc = DatacenterOf(host);
         if (All<Datastore>().Any(d => d.Name == name && (dc == null || DatacenterOf(d) == dc))) throw Faults.Raise(Make<DuplicateName>("name", name), "The datastore " + name + " already exists.");
      }

      internal Datastore CreateVmfs(HostSystem host, string name, string diskName, object extent, int majorVersion = 5, int blockSizeMb = 1)
      {
         CheckDatastoreName(host, name);
         var ss = (HostStorageSystem)Get(host.ConfigManager.StorageSystem);
         var disk = (ss.StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).FirstOrDefault(l => Equals(Val(l, "canonicalName"), diskName));
         if (disk == null) throw NotFoundFault("The disk " + diskName);
         var mounts = ((Val(ss.FileSystemVolumeInfo, "mountInfo") as Array) ?? new object[0]).Cast<object>().ToList();
         if (!_vmfsDisks.Add(host.MoRef.Value + "/" + diskName))
         {
            throw Faults.Raise(Make<ResourceInUse>("name", diskName), "The disk " + diskName + " already holds a VMFS volume.");
         }
         var capacity = Convert.ToInt64(Val(disk, "capacity.block") ?? 0L) * 512;
         var uuid = Guid.NewGuid().ToString("N").Substring(0, 8) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
         var volume = Make<HostVmfsVolume>("name", name, "type", "VMFS", "capacity", capacity, "blockSizeMb", blockSizeMb, "majorVersion", majorVersion, "version", majorVersion + ".58", "uuid", uuid,
            "extent", new[] { Make<HostScsiDiskPartition>("diskName", diskName, "partition", 1) });
         var url = "ds:///vmfs/volumes/" + uuid + "/";
         var ds = NewDatastore(name, "VMFS", url, capacity, host);
         Set(ds, "info", Make<VmfsDatastoreInfo>("name", name, "url", url, "freeSpace", capacity, "vmfs", volume));
         mounts.Add(Make<HostFileSystemMountInfo>("mountInfo", Make<HostMountInfo>("path", "/vmfs/volumes/" + uuid, "accessMode", "readWrite", "mounted", true, "accessible", true), "volume", MountVolume(volume, name, capacity)));
         Set(ss.FileSystemVolumeInfo, "mountInfo", mounts);
         AttachDatastore(host, ds);
         return ds;
      }

      internal ManagedObjectReference HostDatastoreSystem_CreateVmfsDatastore(HostDatastoreSystem dss, VmfsDatastoreCreateSpec spec)
      {
         var extent = Val(spec, "vmfs.extent") ?? (spec.Extent != null && spec.Extent.Length > 0 ? spec.Extent[0] : null);
         return CreateVmfs(HostOf(dss), (string)Val(spec, "vmfs.volumeName"), Val(extent, "diskName") as string, extent, Convert.ToInt32(Val(spec, "vmfs.majorVersion") ?? 5), Convert.ToInt32(Val(spec, "vmfs.blockSizeMb") ?? 1)).MoRef;
      }

      internal VmfsDatastoreOption[] HostDatastoreSystem_QueryVmfsDatastoreCreateOptions(HostDatastoreSystem dss, string devicePath, int? vmfsMajorVersion)
      {
         var host = HostOf(dss);
         var ss = (HostStorageSystem)Get(host.ConfigManager.StorageSystem);
         var disk = Disk(ss, devicePath);
         var name = (string)Val(disk, "canonicalName");
         var blocks = Convert.ToInt64(Val(disk, "capacity.block") ?? 0L);
         var layout = Make<HostDiskPartitionLayout>("total", Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks),
            "partition", new[] { Make<HostDiskPartitionBlockRange>("partition", 1, "type", "vmfs", "start", Make<HostDiskDimensionsLba>("blockSize", 512, "block", 2048L), "end", Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks - 1)) });
         var spec = Make<VmfsDatastoreCreateSpec>("diskUuid", Val(disk, "uuid"), "partition", Make<HostDiskPartitionSpec>("partitionFormat", "gpt", "totalSectors", blocks),
            "vmfs", Make<HostVmfsSpec>("majorVersion", vmfsMajorVersion ?? 5, "extent", Make<HostScsiDiskPartition>("diskName", name, "partition", 1)),
            "extent", new[] { Make<HostScsiDiskPartition>("diskName", name, "partition", 1) });
         return new[] { Make<VmfsDatastoreOption>("info", Make<VmfsDatastoreBaseOption>("layout", layout, "vmfsExtent", Make<HostScsiDiskPartition>("diskName", name, "partition", 1)), "spec", spec) };
      }

      /// <summary>The host's disks that hold no VMFS volume (for a new datastore or to extend the given one).</summary>
      internal HostScsiDisk[] HostDatastoreSystem_QueryAvailableDisksForVmfs(HostDatastoreSystem dss, ManagedObjectReference datastore)
      {
         var host = HostOf(dss);
         if (datastore != null) Get<Datastore>(datastore);
         var ss = (HostStorageSystem)Get(host.ConfigManager.StorageSystem);
         return (ss.StorageDeviceInfo.ScsiLun ?? new ScsiLun[0]).OfType<HostScsiDisk>()
            .Where(d => !_vmfsDisks.Contains(host.MoRef.Value + "/" + d.CanonicalName)).ToArray();
      }

      internal ManagedObjectReference HostDatastoreSystem_CreateNasDatastore(HostDatastoreSystem dss, HostNasVolumeSpec spec)
      {
         var host = HostOf(dss);
         var shared = SharedNas(host, spec);
         if (shared != null) return shared.MoRef;
         CheckDatastoreName(host, spec.LocalPath);
         if (string.IsNullOrEmpty(spec.RemoteHost) || string.IsNullOrEmpty(spec.RemotePath)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "remoteHost"), "The NFS server and path are required.");
         var url = "netfs://" + spec.RemoteHost + "/" + spec.RemotePath.TrimStart('/');
         // NFS datastores get a fixed capacity of 512 GiB here, all of it counted as free space,
         // whatever the export holds; vSphere reports the capacity and free space that the NFS
         // server gives for the export.
         var capacity = 512L * 1024 * 1024 * 1024;
         var ds = NewDatastore(spec.LocalPath, "NFS", url, capacity, host);
         Set(ds, "info", Make<NasDatastoreInfo>("name", spec.LocalPath, "url", url, "freeSpace", capacity, "nas", Make<HostNasVolume>("name", spec.LocalPath, "type", "NFS", "capacity", capacity, "remoteHost", spec.RemoteHost, "remotePath", spec.RemotePath)));
         Set(ds.Summary, "multipleHostAccess", true);
         Set(ds.Host[0], "mountInfo.accessMode", spec.AccessMode ?? "readWrite");
         AttachDatastore(host, ds);
         return ds.MoRef;
      }

      internal void HostDatastoreSystem_RemoveDatastore(HostDatastoreSystem dss, ManagedObjectReference datastore)
      {
         var host = HostOf(dss);
         var ds = Get<Datastore>(datastore);
         if (!(host.Datastore ?? new ManagedObjectReference[0]).Contains(ds.MoRef)) throw Faults.Raise(new NotFound(), "The datastore " + ds.Name + " is not mounted on host " + host.Name + ".");
         if ((ds.Vm ?? new ManagedObjectReference[0]).Any(v => Exists(v) && host.MoRef.Equals(((VirtualMachine)Get(v)).Runtime.Host)))
         {
            throw Faults.Raise(Make<ResourceInUse>("name", ds.Name), "The datastore " + ds.Name + " holds virtual machines of the host.");
         }
         host.Datastore = Without(host.Datastore, ds.MoRef);
         foreach (var e in (Val(ds.Info, "vmfs.extent") as Array) ?? new object[0]) _vmfsDisks.Remove(host.MoRef.Value + "/" + Val(e, "diskName"));
         ds.Host = (ds.Host ?? new DatastoreHostMount[0]).Where(m => !host.MoRef.Equals(Val(m, "key"))).ToArray();
         var ss = (HostStorageSystem)Get(host.ConfigManager.StorageSystem);
         Set(ss.FileSystemVolumeInfo, "mountInfo", ((Val(ss.FileSystemVolumeInfo, "mountInfo") as Array) ?? new object[0]).Cast<object>().Where(m => !Equals(Val(m, "volume.name"), ds.Name)).ToList());
         if (ds.Host.Length == 0)
         {
            foreach (var cr in All<ComputeResource>()) cr.Datastore = Without(cr.Datastore, ds.MoRef);
            var dc = DatacenterOf(ds);
            if (dc != null) dc.Datastore = Without(dc.Datastore, ds.MoRef);
            Detach(ds);
            Remove(ds.MoRef);
            _datastoreFiles.Remove(ds.MoRef);
         }
         SyncHostManagers(host);
      }

      internal void HostDatastoreSystem_UpdateLocalSwapDatastore(HostDatastoreSystem dss, ManagedObjectReference datastore)
      {
         var host = HostOf(dss);
         if (datastore != null && !(host.Datastore ?? new ManagedObjectReference[0]).Contains(datastore)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "datastore"), "The host cannot reach the datastore.");
         Set(host.Config, "localSwapDatastore", datastore);
      }


      internal StoragePlacementResult Datastore_DatastoreEnterMaintenanceMode(Datastore ds)
      {
         if (Equals(Val(ds.Summary, "maintenanceMode"), "inMaintenance")) throw Faults.Raise(new InvalidState(), "The datastore is already in maintenance mode.");
         if ((ds.Vm ?? new ManagedObjectReference[0]).Where(Exists).Any(v => ((VirtualMachine)Get(v)).Runtime.PowerState != VirtualMachinePowerState.poweredOff))
         {
            throw Faults.Raise(new InvalidState(), "The datastore holds powered on virtual machines.");
         }
         Set(ds.Summary, "maintenanceMode", "inMaintenance");
         return Make<StoragePlacementResult>("task", CompletedTask(ds, "DatastoreEnterMaintenanceMode"));
      }

      internal void Datastore_DatastoreExitMaintenanceMode(Datastore ds)
      {
         if (!Equals(Val(ds.Summary, "maintenanceMode"), "inMaintenance")) throw Faults.Raise(new InvalidState(), "The datastore is not in maintenance mode.");
         Set(ds.Summary, "maintenanceMode", "normal");
      }

      internal void Datastore_Destroy(Datastore ds)
      {
         foreach (var host in (ds.Host ?? new DatastoreHostMount[0]).Select(m => Val(m, "key") as ManagedObjectReference).Where(Exists).Select(r => (HostSystem)Get(r)).ToList())
         {
            HostDatastoreSystem_RemoveDatastore((HostDatastoreSystem)Get(host.ConfigManager.DatastoreSystem), ds.MoRef);
         }
      }

      // ---- files ----

      /// <summary>The datastore and path a "[datastore] path" names, in a datacenter (any when null).</summary>
      private Datastore FileDatastore(string dsPath, ManagedObjectReference datacenter, out string path)
      {
         string dsName;
         if (!SplitDsPath(dsPath, out dsName, out path)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "name"), "Invalid datastore path " + dsPath + ".");
         var ds = DatastoreByName(dsName, datacenter == null ? null : Get<Datacenter>(datacenter));
         if (ds == null) throw Faults.Raise(new NotFound(), "The datastore " + dsName + " was not found.");
         path = path.Trim('/');
         return ds;
      }

      private Dictionary<string, long> Files(Datastore ds) { return _datastoreFiles[ds.MoRef]; }

      private static bool IsUnder(string file, string dir) { return dir == "" || file.StartsWith(dir + "/", StringComparison.OrdinalIgnoreCase); }

      private bool PathExists(Datastore ds, string path)
      {
         return path == "" || Files(ds).Keys.Any(k => k.Equals(path, StringComparison.OrdinalIgnoreCase) || IsUnder(k, path));
      }

      internal void FileManager_MakeDirectory(FileManager fm, string name, ManagedObjectReference datacenter, bool createParentDirectories)
      {
         string path;
         var ds = FileDatastore(name, datacenter, out path);
         if (PathExists(ds, path)) throw Faults.Raise(Make<FileAlreadyExists>("file", name), "The file " + name + " already exists.");
         var parent = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/')) : "";
         if (!createParentDirectories && !PathExists(ds, parent)) throw Faults.Raise(Make<FileNotFound>("file", name), "The parent folder of " + name + " was not found.");
         Files(ds)[path + "/"] = 0;
      }

      private void CopyFiles(string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force, bool move)
      {
         string src, dst;
         var sds = FileDatastore(sourceName, sourceDatacenter, out src);
         var dds = FileDatastore(destinationName, destinationDatacenter ?? sourceDatacenter, out dst);
         var items = Files(sds).Where(f => f.Key.TrimEnd('/').Equals(src, StringComparison.OrdinalIgnoreCase) || IsUnder(f.Key, src)).ToList();
         if (items.Count == 0) throw Faults.Raise(Make<FileNotFound>("file", sourceName), "The file " + sourceName + " was not found.");
         if (!force && PathExists(dds, dst)) throw Faults.Raise(Make<FileAlreadyExists>("file", destinationName), "The file " + destinationName + " already exists.");
         foreach (var f in items)
         {
            if (move) Files(sds).Remove(f.Key);
            Files(dds)[dst + f.Key.Substring(src.Length)] = f.Value;
            CopyContent(sds, f.Key, dds, dst + f.Key.Substring(src.Length), move);
         }
         UpdateFreeSpace(sds);
         UpdateFreeSpace(dds);
      }

      internal void FileManager_CopyDatastoreFile(FileManager fm, string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force)
      {
         CopyFiles(sourceName, sourceDatacenter, destinationName, destinationDatacenter, force, false);
      }

      internal void FileManager_MoveDatastoreFile(FileManager fm, string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force)
      {
         CopyFiles(sourceName, sourceDatacenter, destinationName, destinationDatacenter, force, true);
      }

      internal void FileManager_DeleteDatastoreFile(FileManager fm, string name, ManagedObjectReference datacenter)
      {
         string path;
         var ds = FileDatastore(name, datacenter, out path);
         var items = Files(ds).Keys.Where(k => k.TrimEnd('/').Equals(path, StringComparison.OrdinalIgnoreCase) || IsUnder(k, path)).ToList();
         if (items.Count == 0) throw Faults.Raise(Make<FileNotFound>("file", name), "The file " + name + " was not found.");
         foreach (var k in items) { Files(ds).Remove(k); DeleteContent(ds, k); }
         UpdateFreeSpace(ds);
      }

      internal void HostDatastoreBrowser_DeleteFile(HostDatastoreBrowser b, string datastorePath)
      {
         FileManager_DeleteDatastoreFile(null, datastorePath, null);
      }

      private FileInfo FileEntry(string name, long size, bool folder, HostDatastoreBrowserSearchSpec spec)
      {
         FileInfo info = folder ? new FolderFileInfo() : name.EndsWith(".vmdk") && !name.EndsWith("-flat.vmdk") ? new VmDiskFileInfo { CapacityKb = size / 1024 } : FileOfKind(name);
         info.Path = name;
         info.FileSize = size;
         // Every entry gets the current time as its modification time in this stub, where vSphere
         // reports when the file last changed.
         info.Modification = DateTime.UtcNow;
         return info;
      }

      private static bool MatchesPattern(string name, HostDatastoreBrowserSearchSpec spec)
      {
         var patterns = Val(spec, "matchPattern") as string[];
         if (patterns == null || patterns.Length == 0) return true;
         return patterns.Any(p => System.Text.RegularExpressions.Regex.IsMatch(name, "^" + System.Text.RegularExpressions.Regex.Escape(p).Replace("\\*", ".*").Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
      }

      /// <summary>The files and folders directly in a datastore folder.</summary>
      private HostDatastoreBrowserSearchResults Search(Datastore ds, string dsName, string dir, HostDatastoreBrowserSearchSpec spec)
      {
         if (!PathExists(ds, dir)) throw Faults.Raise(Make<FileNotFound>("file", "[" + dsName + "] " + dir), "The folder [" + dsName + "] " + dir + " was not found.");
         var entries = new Dictionary<string, FileInfo>(StringComparer.OrdinalIgnoreCase);
         foreach (var f in Files(ds))
         {
            if (!IsUnder(f.Key, dir)) continue;
            var rest = dir == "" ? f.Key : f.Key.Substring(dir.Length + 1);
            if (rest == "") continue;
            var slash = rest.IndexOf('/');
            var name = slash < 0 ? rest : rest.Substring(0, slash);
            if (!MatchesPattern(name, spec) && slash < 0) continue;
            if (!entries.ContainsKey(name)) entries[name] = FileEntry(name, slash < 0 ? f.Value : 0, slash >= 0, spec);
         }
         return new HostDatastoreBrowserSearchResults { Datastore = ds.MoRef, FolderPath = "[" + dsName + "] " + dir, File = entries.Values.Where(f => MatchesQuery(f, spec)).Select(f => DescribeDisk(ds, dir, f)).ToArray() };
      }

      internal HostDatastoreBrowserSearchResults HostDatastoreBrowser_SearchDatastore(HostDatastoreBrowser b, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec)
      {
         string dsName, path;
         SplitDsPath(datastorePath, out dsName, out path);
         var ds = FileDatastore(datastorePath, null, out path);
         return Search(ds, dsName, path, searchSpec);
      }

      internal HostDatastoreBrowserSearchResults[] HostDatastoreBrowser_SearchDatastoreSubFolders(HostDatastoreBrowser b, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec)
      {
         string dsName, path;
         SplitDsPath(datastorePath, out dsName, out path);
         var ds = FileDatastore(datastorePath, null, out path);
         var folders = new List<string> { path };
         foreach (var f in Files(ds).Keys.Where(k => IsUnder(k, path)))
         {
            var parts = f.Substring(path == "" ? 0 : path.Length + 1).Split('/');
            for (int i = 1; i < parts.Length; i++)
            {
               var folder = (path == "" ? "" : path + "/") + string.Join("/", parts.Take(i));
               if (!folders.Contains(folder)) folders.Add(folder);
            }
         }
         return folders.Select(d => Search(ds, dsName, d, searchSpec)).ToArray();
      }

      // ---- virtual disks ----

      private long DiskFile(string name, ManagedObjectReference datacenter, out Datastore ds, out string path)
      {
         ds = FileDatastore(name, datacenter, out path);
         long size;
         if (!Files(ds).TryGetValue(path, out size)) throw Faults.Raise(Make<FileNotFound>("file", name), "The disk " + name + " was not found.");
         return size;
      }

      /// <summary>Whether a disk file is thin, by its path "[datastore] path", while no VM uses it: the type it was copied in, or that of the VM disk it was taken from.</summary>
      private readonly Dictionary<string, bool> _thinDiskFiles = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

      private string DiskPath(string name, ManagedObjectReference datacenter)
      {
         string path;
         return "[" + FileDatastore(name, datacenter, out path).Name + "] " + path;
      }

      /// <summary>The task's result is the copy's name (its callers read it). The copy has the disk type its spec asks for (preallocated without one).</summary>
      internal string VirtualDiskManager_CopyVirtualDisk(VirtualDiskManager m, string sourceName, ManagedObjectReference sourceDatacenter, string destName, ManagedObjectReference destDatacenter, VirtualDiskSpec destSpec, bool? force)
      {
         CopyFiles(sourceName, sourceDatacenter, destName, destDatacenter, force == true, false);
         _thinDiskFiles[DiskPath(destName, destDatacenter ?? sourceDatacenter)] = destSpec != null && destSpec.DiskType == "thin";
         return destName;
      }

      internal void VirtualDiskManager_MoveVirtualDisk(VirtualDiskManager m, string sourceName, ManagedObjectReference sourceDatacenter, string destName, ManagedObjectReference destDatacenter, bool? force)
      {
         CopyFiles(sourceName, sourceDatacenter, destName, destDatacenter, force == true, true);
         bool thin;
         if (_thinDiskFiles.TryGetValue(DiskPath(sourceName, sourceDatacenter), out thin)) _thinDiskFiles[DiskPath(destName, destDatacenter ?? sourceDatacenter)] = thin;
         _thinDiskFiles.Remove(DiskPath(sourceName, sourceDatacenter));
      }

      internal void VirtualDiskManager_DeleteVirtualDisk(VirtualDiskManager m, string name, ManagedObjectReference datacenter)
      {
         Datastore ds; string path;
         DiskFile(name, datacenter, out ds, out path);
         Files(ds).Remove(path);
         _thinDiskFiles.Remove("[" + ds.Name + "] " + path);
         UpdateFreeSpace(ds);
      }

      internal void VirtualDiskManager_ExtendVirtualDisk(VirtualDiskManager m, string name, ManagedObjectReference datacenter, long newCapacityKb, bool? eagerZero)
      {
         Datastore ds; string path;
         var size = DiskFile(name, datacenter, out ds, out path);
         // The eagerZero argument is ignored here and only the recorded size changes, whereas in
         // vSphere it decides whether the added space is zeroed when the disk grows.
         if (newCapacityKb * 1024 < size) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "newCapacityKb"), "A disk cannot be shrunk.");
         Files(ds)[path] = newCapacityKb * 1024;
         UpdateFreeSpace(ds);
      }

      internal void VirtualDiskManager_InflateVirtualDisk(VirtualDiskManager m, string name, ManagedObjectReference datacenter)
      {
         Datastore ds; string path;
         DiskFile(name, datacenter, out ds, out path);
         InflateDisks("[" + ds.Name + "] " + path);
      }

      internal void VirtualDiskManager_ZeroFillVirtualDisk(VirtualDiskManager m, string name, ManagedObjectReference datacenter)
      {
         Datastore ds; string path;
         // This stub only checks that the disk file exists and writes nothing, whereas vSphere
         // overwrites the disk's blocks with zeros.
         DiskFile(name, datacenter, out ds, out path);
      }

      // ---- environment browser ----

      private ComputeResource OwnerOfBrowser(EnvironmentBrowser eb)
      {
         return All<ComputeResource>().FirstOrDefault(c => eb.MoRef.Equals(c.EnvironmentBrowser));
      }

      /// <summary>The CD-ROM drive each host has, that its VMs can use as a host device.</summary>
      private const string HostCdrom = "/dev/cdrom";

      internal ConfigTarget EnvironmentBrowser_QueryConfigTarget(EnvironmentBrowser eb, ManagedObjectReference host)
      {
         var cr = OwnerOfBrowser(eb);
         var hosts = host != null ? new[] { Get<HostSystem>(host) } : (cr == null ? new HostSystem[0] : (cr.Host ?? new ManagedObjectReference[0]).Select(r => (HostSystem)Get(r)).ToArray());
         var datastores = hosts.SelectMany(h => h.Datastore ?? new ManagedObjectReference[0]).Distinct().Select(r => (Datastore)Get(r)).ToArray();
         var networks = hosts.SelectMany(h => h.Network ?? new ManagedObjectReference[0]).Distinct().Select(r => Get(r) as Network).Where(n => n != null && !(n is DistributedVirtualPortgroup)).ToArray();
         return Make<ConfigTarget>("numCpus", hosts.Sum(h => Num(h, "hardware.cpuInfo.numCpuCores")), "numCpuCores", hosts.Sum(h => Num(h, "hardware.cpuInfo.numCpuCores")), "numNumaNodes", hosts.Length,
            "datastore", datastores.Select(d => Make<VirtualMachineDatastoreInfo>("name", d.Name, "datastore", d.Summary, "mode", "readWrite", "maxFileSize", 2199023255552L)).ToArray(),
            "network", networks.Select(n => Make<VirtualMachineNetworkInfo>("name", n.Name, "network", n.Summary)).ToArray(),
            "cdRom", hosts.Length == 0 ? new VirtualMachineCdromInfo[0] : new[] { Make<VirtualMachineCdromInfo>("name", HostCdrom) }, "scsiPassthrough", ScsiPassthroughTargets(hosts), "pciPassthrough", PciPassthroughTargets(hosts), "distributedVirtualPortgroup", new DistributedVirtualPortgroupInfo[0], "distributedVirtualSwitch", new DistributedVirtualSwitchInfo[0],
            "maxMemMBOptimalPerf", hosts.Length == 0 ? 0 : (int)(Convert.ToInt64(Val(hosts[0], "hardware.memorySize") ?? 0L) / 1048576));
      }

      private static readonly string[] s_guests =
      {
         "otherGuest:lsilogic:e1000", "otherGuest64:lsilogic:e1000", "otherLinuxGuest:lsilogic:e1000", "otherLinux64Guest:lsilogic:e1000", "rhel6Guest:lsilogic:vmxnet3", "rhel6_64Guest:lsilogic:vmxnet3",
         "sles11Guest:lsilogic:e1000", "sles11_64Guest:lsilogic:e1000", "ubuntuGuest:lsilogic:e1000", "ubuntu64Guest:lsilogic:e1000", "debian6Guest:lsilogic:e1000", "debian6_64Guest:lsilogic:e1000",
         "winXPProGuest:buslogic:pcnet32", "winNetStandardGuest:lsilogic:e1000", "winNetEnterpriseGuest:lsilogic:e1000", "windows7Guest:lsilogicsas:e1000", "windows7_64Guest:lsilogicsas:e1000",
         "windows7Server64Guest:lsilogicsas:e1000", "windows8Guest:lsilogicsas:e1000e", "windows8_64Guest:lsilogicsas:e1000e", "windows8Server64Guest:lsilogicsas:e1000e", "freebsdGuest:lsilogic:e1000", "freebsd64Guest:lsilogic:e1000"
      };

      internal VirtualMachineConfigOption EnvironmentBrowser_QueryConfigOption(EnvironmentBrowser eb, string key, ManagedObjectReference host)
      {
         if (host != null) Get<HostSystem>(host);
         var guests = s_guests.Select(g =>
         {
            var p = g.Split(':');
            return Make<GuestOsDescriptor>("id", p[0], "fullName", p[0], "recommendedSCSIController", "Virtual" + (p[1] == "lsilogic" ? "LsiLogicController" : p[1] == "lsilogicsas" ? "LsiLogicSASController" : "BusLogicController"),
               "recommendedEthernetCard", "Virtual" + (p[2] == "e1000" ? "E1000" : p[2] == "vmxnet3" ? "Vmxnet3" : p[2] == "e1000e" ? "E1000e" : "PCNet32"),
               "supportedDiskControllerList", new[] { "VirtualLsiLogicController", "VirtualLsiLogicSASController", "VirtualBusLogicController", "ParaVirtualSCSIController", "VirtualIDEController" },
               "supportedEthernetCard", new[] { "VirtualE1000", "VirtualPCNet32", "VirtualVmxnet2", "VirtualVmxnet3" }, "supportedMaxCPUs", 32, "supportedMaxMemMB", 1048576, "recommendedMemMB", 1024, "recommendedDiskSizeMB", 16384);
         }).ToArray();
         var ide = new[] { 200, 201 }.Select(k => (VirtualDevice)Make<VirtualIDEController>("key", k, "busNumber", k - 200, "deviceInfo", new Description { Label = "IDE " + (k - 200), Summary = "IDE " + (k - 200) })).ToArray();
         // Every key and host get the same fixed guest list and defaults here, and the key is
         // returned as the version without a check, whereas in vSphere the options depend on the
         // hardware version asked for and on the host.
         return Make<VirtualMachineConfigOption>("version", key ?? "vmx-08", "description", "Hardware version 8", "guestOSDescriptor", guests, "guestOSDefaultIndex", 0, "defaultDevice", ide, "hardwareOptions", HardwareOptions());
      }

      // ---- vApps ----

      private IEnumerable<VirtualMachine> VAppVms(VirtualApp app)
      {
         return Descendants(app).OfType<VirtualMachine>();
      }

      internal void VirtualApp_PowerOnVApp(VirtualApp app)
      {
         if (Convert.ToString(Val(app.Summary, "vAppState")) == "started") throw Faults.Raise(new InvalidState(), "The vApp is already started.");
         foreach (var vm in VAppVms(app).Where(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOn)) VirtualMachine_PowerOnVM(vm, null);
         // The vApps inside it start and stop with it.
         foreach (var a in Descendants(app).OfType<VirtualApp>().Append(app)) Set(a.Summary, "vAppState", "started");
      }

      internal void VirtualApp_PowerOffVApp(VirtualApp app, bool force)
      {
         if (Convert.ToString(Val(app.Summary, "vAppState")) != "started") throw Faults.Raise(new InvalidState(), "The vApp is not started.");
         foreach (var vm in VAppVms(app).Where(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOff)) VirtualMachine_PowerOffVM(vm);
         foreach (var a in Descendants(app).OfType<VirtualApp>().Append(app)) Set(a.Summary, "vAppState", "stopped");
      }

      internal void VirtualApp_unregisterVApp(VirtualApp app)
      {
         if (VAppVms(app).Any(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOff)) throw Faults.Raise(new InvalidState(), "The vApp has powered on virtual machines.");
         foreach (var vm in VAppVms(app).ToList()) UnregisterVm(vm);
         RemoveVApp(app);
      }

      private void RemoveVApp(VirtualApp app)
      {
         if (app.Parent != null && Exists(app.Parent) && Get(app.Parent) is ResourcePool) { var p = (ResourcePool)Get(app.Parent); p.ChildResourcePool = Without(p.ChildResourcePool, app.MoRef); }
         if (app.ParentFolder != null && Exists(app.ParentFolder)) { var f = (Folder)Get(app.ParentFolder); f.ChildEntity = Without(f.ChildEntity, app.MoRef); }
         foreach (var d in Descendants(app)) Remove(d.MoRef);
         Remove(app.MoRef);
      }

      internal void VirtualApp_Destroy(VirtualApp app)
      {
         if (VAppVms(app).Any(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOff)) throw Faults.Raise(new InvalidState(), "The vApp has powered on virtual machines.");
         foreach (var vm in VAppVms(app).ToList()) VirtualMachine_Destroy(vm);
         RemoveVApp(app);
      }

      internal ManagedObjectReference VirtualApp_CloneVApp(VirtualApp app, string name, ManagedObjectReference target, VAppCloneSpec spec)
      {
         var parent = Get<ResourcePool>(target);
         var copy = (VirtualApp)Get(ResourcePool_CreateVApp(parent, name, (ResourceConfigSpec)PropertyPath.Clone(app.Config), null, app.ParentFolder));
         var dsRef = Val(spec, "location") as ManagedObjectReference;
         foreach (var vm in (app.Vm ?? new ManagedObjectReference[0]).Select(r => (VirtualMachine)Get(r)).ToList())
         {
            var clone = Make<VirtualMachineCloneSpec>("location", Make<VirtualMachineRelocateSpec>("pool", copy.MoRef, "datastore", dsRef, "host", Val(spec, "host")));
            var folder = app.ParentFolder ?? vm.Parent;
            if (folder == null) folder = DatacenterOf(app).VmFolder;
            var newVm = (VirtualMachine)Get(VirtualMachine_CloneVM(vm, folder, vm.Name + "-" + name, clone));
            ResourcePool_MoveIntoResourcePool(copy, new[] { newVm.MoRef });
            newVm.ParentVApp = copy.MoRef;
         }
         return copy.MoRef;
      }

      // ---- distributed switches ----

      internal DistributedVirtualPort[] DistributedVirtualSwitch_FetchDVPorts(DistributedVirtualSwitch dvs, DistributedVirtualSwitchPortCriteria criteria)
      {
         // No ports are ever returned and the criteria are ignored, unlike vSphere, which returns
         // the ports of the switch that match them.
         return new DistributedVirtualPort[0];
      }

      internal DVSManagerDvsConfigTarget DistributedVirtualSwitchManager_QueryDvsConfigTarget(DistributedVirtualSwitchManager m, ManagedObjectReference host, ManagedObjectReference dvs)
      {
         // The host is only looked up and filters nothing, and the portgroup list is always empty,
         // whereas vSphere gives the switches and portgroups available to that host.
         var h = host == null ? null : Get<HostSystem>(host);
         var switches = All<DistributedVirtualSwitch>().Where(s => dvs == null || s.MoRef.Equals(dvs)).ToArray();
         return Make<DVSManagerDvsConfigTarget>("distributedVirtualSwitch", switches.Select(s => Make<DistributedVirtualSwitchInfo>("switchName", s.Name, "switchUuid", s.Uuid, "distributedVirtualSwitch", s.MoRef)).ToArray(),
            "distributedVirtualPortgroup", new DistributedVirtualPortgroupInfo[0]);
      }
   }
}
