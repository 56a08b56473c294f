/*
 * Declares interop interfaces for host bus adapters, iSCSI settings and targets, and host disks.
 * Fibre Channel and iSCSI adapters both derive from HbaInterop. Static and send targets both
 * derive from IScsiHbaTargetInterop, which adds the string ids of the owning host and its storage
 * system.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage
{
   public interface HbaInterop : Hba, NamedObjectInterop
   {
   }

   public interface HostFileSystemVolumeInfoInterop : HostFileSystemVolumeInfo, VIObjectCoreInterop
   {
   }

   public interface IScsiHbaAuthenticationCapabilityInterop : IScsiHbaAuthenticationCapability
   {
   }

   public interface IScsiHbaAuthenticationPropertiesInterop : IScsiHbaAuthenticationProperties
   {
   }

   public interface IScsiHbaInterop : IScsiHba, HbaInterop
   {
   }

   public interface IScsiHbaSendTargetInterop : IScsiHbaTargetInterop, IScsiHbaSendTarget
   {
   }

   public interface IScsiHbaStaticTargetInterop : IScsiHbaStaticTarget, IScsiHbaTargetInterop
   {
   }

   /// <summary>
   /// Send and static targets inherit both id properties from here, so code holding only a target
   /// can still read its host id and storage system id.
   /// </summary>
   public interface IScsiHbaTargetInterop : IScsiHbaTarget, ExtensionData, NamedObjectInterop
   {
      string VmHostId { get; }
      string HostStorageSystemId { get; }
   }

   public interface VMHostDiskInterop : VMHostDisk, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMHostDiskPartitionInterop : VMHostDiskPartition, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMHostStorageInfoInterop : VMHostStorageInfo, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface FibreChannelHbaInterop : FibreChannelHba, HbaInterop
   {
   }
}
