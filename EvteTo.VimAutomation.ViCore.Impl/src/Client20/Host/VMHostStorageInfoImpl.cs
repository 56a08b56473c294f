/*
 * Storage summary of one host: its file-system volumes, its SCSI LUNs and whether software iSCSI
 * is enabled, plus its own identifier and the host's identifier.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;

   // HostStorageInfo Implementation
   public interface VMHostStorageInfoImpl : EvteTo.VimAutomation.Types.Host.VMHostStorageInfo
   {
      HostFileSystemVolumeInfo[] FileSystemVolumeInfo { get; }
      bool SoftwareIScsiEnabled { get; }
      ScsiLun[] ScsiLun { get; }
      string Id { get; }
      string VMHostId { get; }
   }
}
