// Stand-in for the Vim server (in-process): what a host's storage system shows of its adapters and LUNs (topologies, adapter capabilities), computed from its state, written from the callers in this project.
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// The SCSI and plug-store topologies follow the paths of the LUNs (a path "vmhbaN:Cc:Tt:Ll" is LUN l of target t on
      /// channel c of adapter vmhbaN); an iSCSI adapter states which authentication it can set.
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

      private static string CanonicalNameOf(HostStorageDeviceInfo info, string lunKey)
      {
         var lun = (info.ScsiLun ?? new ScsiLun[0]).FirstOrDefault(l => l.Key == lunKey);
         return lun == null ? lunKey : lun.CanonicalName;
      }
   }
}
