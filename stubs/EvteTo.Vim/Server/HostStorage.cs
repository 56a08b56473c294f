// Stand-in for the Vim server (in-process): what a host's storage system shows of its adapters and LUNs (topologies, adapter capabilities), computed from its state, written from the callers in this project.
using System;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// The SCSI and plug-store topologies follow the paths of the LUNs (a path "vmhbaN:Cc:Tt:Ll" is LUN l of target t on
      /// channel c of adapter vmhbaN); an iSCSI adapter states which authentication it can set, and its targets (a new one
      /// inherits) show its CHAP and mutual CHAP settings where they inherit them.
      /// </summary>
      internal static void ComputeHostStorage(HostStorageDeviceInfo info)
      {
         var adapters = info.HostBusAdapter ?? new HostHostBusAdapter[0];
         foreach (var hba in adapters.OfType<HostInternetScsiHba>())
         {
            hba.AuthenticationCapabilities = hba.AuthenticationCapabilities ?? new HostInternetScsiHbaAuthenticationCapabilities
            {
               ChapAuthSettable = true, MutualChapSettable = hba.IsSoftwareBased, TargetChapSettable = hba.IsSoftwareBased, TargetMutualChapSettable = hba.IsSoftwareBased
            };
            var own = hba.AuthenticationProperties ?? new HostInternetScsiHbaAuthenticationProperties();
            foreach (var target in ((Val(hba, "configuredSendTarget") as Array) ?? new object[0]).Cast<object>().Concat(((Val(hba, "configuredStaticTarget") as Array) ?? new object[0]).Cast<object>()))
            {
               var props = (HostInternetScsiHbaAuthenticationProperties)Val(target, "authenticationProperties") ?? new HostInternetScsiHbaAuthenticationProperties { ChapInherited = true, MutualChapInherited = true };
               if (props.ChapInherited == true)
               {
                  props.ChapAuthEnabled = own.ChapAuthEnabled;
                  props.ChapAuthenticationType = own.ChapAuthenticationType;
                  props.ChapName = own.ChapName;
                  props.ChapSecret = own.ChapSecret;
               }
               if (props.MutualChapInherited == true)
               {
                  props.MutualChapAuthenticationType = own.MutualChapAuthenticationType;
                  props.MutualChapName = own.MutualChapName;
                  props.MutualChapSecret = own.MutualChapSecret;
               }
               Set(target, "authenticationProperties", props);
            }
         }
         var paths = (Val(info, "multipathInfo.lun") as HostMultipathInfoLogicalUnit[] ?? new HostMultipathInfoLogicalUnit[0])
            .SelectMany(lu => (lu.Path ?? new HostMultipathInfoPath[0]).Select(p => new { Lun = lu.Lun, Name = p.Name, Parts = (p.Name ?? "").Split(':') }))
            .Where(p => p.Parts.Length == 4).Select(p => new { p.Lun, p.Name, Device = p.Parts[0], Channel = int.Parse(p.Parts[1].Substring(1)), Target = int.Parse(p.Parts[2].Substring(1)), Number = int.Parse(p.Parts[3].Substring(1)) }).ToList();
         info.ScsiTopology = new HostScsiTopology
         {
            Adapter = adapters.Select(hba => Make<HostScsiTopologyInterface>("key", "key-vim.host.ScsiTopology.Interface-" + hba.Device, "adapter", hba.Key,
               "target", paths.Where(p => p.Device == hba.Device).GroupBy(p => p.Target).Select(t => Make<HostScsiTopologyTarget>("key", "key-vim.host.ScsiTopology.Target-" + hba.Device + ":" + t.Key, "target", t.Key,
                  "lun", t.Select(p => Make<HostScsiTopologyLun>("key", "key-vim.host.ScsiTopology.Lun-" + p.Name, "lun", p.Number, "scsiLun", p.Lun)).ToArray())).ToArray())).ToArray()
         };
         info.PlugStoreTopology = new HostPlugStoreTopology
         {
            Path = paths.Select(p => new HostPlugStoreTopologyPath
            {
               Key = "key-vim.host.PlugStoreTopology.Path-" + p.Name + "-" + CanonicalNameOf(info, p.Lun), Adapter = "key-vim.host.PlugStoreTopology.Adapter-" + p.Device,
               ChannelNumber = p.Channel, TargetNumber = p.Target, LunNumber = p.Number
            }).ToArray()
         };
      }

      /// <summary>
      /// A spare local disk on the host's SCSI adapter (target 1), with one partition of another file system over it,
      /// that a VMFS volume can take.
      /// </summary>
      private void AddSpareDisk(HostStorageDeviceInfo storage, string hostId)
      {
         const string name = "mpx.vmhba1:C0:T1:L0";
         const long blocks = 33554432L;
         var disk = Make<HostScsiDisk>("key", "key-vim.host.ScsiDisk-" + hostId + "-T1", "uuid", Guid.NewGuid().ToString("N"), "canonicalName", name, "displayName", "Local disk (" + name + ")",
            "deviceName", "/vmfs/devices/disks/" + name, "devicePath", "/vmfs/devices/disks/" + name, "lunType", "disk", "vendor", "EvteTo", "model", "Stand-in disk",
            "operationalState", new[] { "ok" }, "localDisk", true, "ssd", false, "capacity", Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks));
         storage.ScsiLun = Append(storage.ScsiLun, (ScsiLun)disk).ToArray();
         storage.MultipathInfo.Lun = Append(storage.MultipathInfo.Lun, Make<HostMultipathInfoLogicalUnit>("key", "key-vim.host.MultipathInfo.LogicalUnit-" + name, "id", disk.Uuid, "lun", disk.Key,
            "path", new[] { Make<HostMultipathInfoPath>("key", "key-vim.host.MultipathInfo.Path-vmhba1:C0:T1:L0", "name", "vmhba1:C0:T1:L0", "pathState", "active", "state", "active", "isWorkingPath", true) },
            "policy", Make<HostMultipathInfoFixedLogicalUnitPolicy>("policy", "fixed", "prefer", "vmhba1:C0:T1:L0"))).ToArray();
         _partitions[hostId + "/" + name] = Make<HostDiskPartitionInfo>("deviceName", disk.DevicePath,
            "spec", Make<HostDiskPartitionSpec>("partitionFormat", "gpt", "totalSectors", blocks, "chs", Chs(blocks), "partition", new[] { Make<HostDiskPartitionAttributes>("partition", 1, "type", "linuxNative", "startSector", 2048L, "endSector", blocks - 1) }),
            "layout", Make<HostDiskPartitionLayout>("total", Make<HostDiskDimensionsLba>("blockSize", 512, "block", blocks), "partition", new[] { Make<HostDiskPartitionBlockRange>("partition", 1, "type", "linuxNative") }));
      }

      /// <summary>The geometry a disk of this many sectors reports (255 heads, 63 sectors a track).</summary>
      internal static HostDiskDimensionsChs Chs(long blocks)
      {
         return new HostDiskDimensionsChs { Cylinder = blocks / (255 * 63), Head = 255, Sector = 63 };
      }

      /// <summary>A partition table follows a layout: each partition takes the type its block range in the layout has.</summary>
      internal static HostDiskPartitionSpec SpecOfLayout(HostDiskPartitionSpec spec, HostDiskPartitionLayout layout)
      {
         foreach (var attributes in spec.Partition ?? new HostDiskPartitionAttributes[0])
         {
            var block = (layout.Partition ?? new HostDiskPartitionBlockRange[0]).FirstOrDefault(b => b.Partition == attributes.Partition);
            if (block != null) attributes.Type = block.Type;
         }
         return spec;
      }

      private static string CanonicalNameOf(HostStorageDeviceInfo info, string lunKey)
      {
         var lun = (info.ScsiLun ?? new ScsiLun[0]).FirstOrDefault(l => l.Key == lunKey);
         return lun == null ? lunKey : lun.CanonicalName;
      }
   }
}
