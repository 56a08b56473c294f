// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class DatastoreCapability : DynamicData
   {
      public bool DirectoryHierarchySupported { get; set; }
      public bool PerFileThinProvisioningSupported { get; set; }
      public bool RawDiskMappingsSupported { get; set; }
      public bool StorageIORMSupported { get; set; }
   }
   public class DatastoreHostMount : DynamicData { public ManagedObjectReference Key { get; set; } public HostMountInfo MountInfo { get; set; } }
   public class DatastoreInfo : DynamicData
   {
      public long FreeSpace { get; set; }
      public long MaxFileSize { get; set; }
      public string Name { get; set; }
      public string Url { get; set; }
   }
   public class DatastoreSummary : DynamicData
   {
      public bool Accessible { get; set; }
      public long Capacity { get; set; }
      public ManagedObjectReference Datastore { get; set; }
      public long FreeSpace { get; set; }
      public string MaintenanceMode { get; set; }
      public bool? MultipleHostAccess { get; set; }
      public string Name { get; set; }
      public string Type { get; set; }
      public long? Uncommitted { get; set; }
      public string Url { get; set; }
   }
   public class FileInfo : DynamicData
   {
      public long? FileSize { get; set; }
      public System.DateTime Modification { get; set; }
      public string Path { get; set; }
   }
   public class FileQuery : DynamicData { }
   public class FileQueryFlags : DynamicData
   {
      public bool FileSize { get; set; }
      public bool FileType { get; set; }
      public bool Modification { get; set; }
   }
   public class FileTransferInformation : DynamicData
   {
      public string Url { get; set; }
   }
   public class FloppyImageFileInfo : FileInfo { }
   public class FloppyImageFileQuery : FileQuery { }
   public class FolderFileInfo : FileInfo { }
   public class FolderFileQuery : FileQuery { }
   public class HostBlockHba : HostHostBusAdapter { }
   public class HostDatastoreBrowserSearchResults : DynamicData
   {
      public ManagedObjectReference Datastore { get; set; }
      public FileInfo[] File { get; set; }
      public string FolderPath { get; set; }
   }
   public class HostDatastoreBrowserSearchSpec : DynamicData
   {
      public FileQueryFlags Details { get; set; }
      public FileQuery[] Query { get; set; }
      public bool SortFoldersFirst { get; set; }
   }
   public class HostDevice : DynamicData
   {
      public string DeviceName { get; set; }
   }
   public class HostDiagnosticPartition : DynamicData
   {
      public string DiagnosticType { get; set; }
      public HostScsiDiskPartition Id { get; set; }
      public int Slots { get; set; }
      public string StorageType { get; set; }
   }
   public class HostDiskDimensionsChs : DynamicData
   {
      public long Cylinder { get; set; }
      public int Head { get; set; }
      public int Sector { get; set; }
   }
   public class HostDiskDimensionsLba : DynamicData
   {
      public long Block { get; set; }
      public int BlockSize { get; set; }
   }
   public class HostDiskPartitionAttributes : DynamicData
   {
      public sbyte Attributes { get; set; }
      public long EndSector { get; set; }
      public bool Logical { get; set; }
      public int Partition { get; set; }
      public long StartSector { get; set; }
      public string Type { get; set; }
   }
   public class HostDiskPartitionBlockRange : DynamicData
   {
      public HostDiskDimensionsLba End { get; set; }
      public int? Partition { get; set; }
      public HostDiskDimensionsLba Start { get; set; }
      public string Type { get; set; }
   }
   public class HostDiskPartitionInfo : DynamicData
   {
      public string DeviceName { get; set; }
      public HostDiskPartitionLayout Layout { get; set; }
      public HostDiskPartitionSpec Spec { get; set; }
   }
   public class HostDiskPartitionLayout : DynamicData
   {
      public HostDiskPartitionBlockRange[] Partition { get; set; }
      public HostDiskDimensionsLba Total { get; set; }
   }
   public class HostDiskPartitionSpec : DynamicData
   {
      public HostDiskDimensionsChs Chs { get; set; }
      public HostDiskPartitionAttributes[] Partition { get; set; }
      public string PartitionFormat { get; set; }
      public long? TotalSectors { get; set; }
   }
   public class HostFibreChannelHba : HostHostBusAdapter
   {
      public long NodeWorldWideName { get; set; }
      public string PortType { get; set; }
      public long PortWorldWideName { get; set; }
      public long Speed { get; set; }
   }
   public class HostFibreChannelTargetTransport : HostTargetTransport
   {
      public long PortWorldWideName { get; set; }
   }
   public class HostFileSystemMountInfo : DynamicData
   {
      public HostMountInfo MountInfo { get; set; }
      public HostFileSystemVolume Volume { get; set; }
   }
   public class HostFileSystemVolume : DynamicData
   {
      public long Capacity { get; set; }
      public string Name { get; set; }
      public string Type { get; set; }
   }
   public class HostFileSystemVolumeInfo : DynamicData
   {
      public HostFileSystemMountInfo[] MountInfo { get; set; }
      public string[] VolumeTypeList { get; set; }
   }
   public class HostHostBusAdapter : DynamicData
   {
      public int Bus { get; set; }
      public string Device { get; set; }
      public string Driver { get; set; }
      public string Key { get; set; }
      public string Model { get; set; }
      public string Pci { get; set; }
      public string Status { get; set; }
   }
   public class HostInternetScsiHba : HostHostBusAdapter
   {
      public HostInternetScsiHbaAuthenticationCapabilities AuthenticationCapabilities { get; set; }
      public HostInternetScsiHbaAuthenticationProperties AuthenticationProperties { get; set; }
      public HostInternetScsiHbaSendTarget[] ConfiguredSendTarget { get; set; }
      public HostInternetScsiHbaStaticTarget[] ConfiguredStaticTarget { get; set; }
      public int? CurrentSpeedMb { get; set; }
      public string IScsiAlias { get; set; }
      public string IScsiName { get; set; }
      public bool IsSoftwareBased { get; set; }
      public int? MaxSpeedMb { get; set; }
   }
   public class HostInternetScsiHbaAuthenticationCapabilities : DynamicData
   {
      public bool ChapAuthSettable { get; set; }
      public bool Krb5AuthSettable { get; set; }
      public bool MutualChapSettable { get; set; }
      public bool SpkmAuthSettable { get; set; }
      public bool SrpAuthSettable { get; set; }
      public bool TargetChapSettable { get; set; }
      public bool TargetMutualChapSettable { get; set; }
   }
   public class HostInternetScsiHbaAuthenticationProperties : DynamicData
   {
      public bool ChapAuthEnabled { get; set; }
      public string ChapAuthenticationType { get; set; }
      public bool? ChapInherited { get; set; }
      public string ChapName { get; set; }
      public string ChapSecret { get; set; }
      public string MutualChapAuthenticationType { get; set; }
      public bool? MutualChapInherited { get; set; }
      public string MutualChapName { get; set; }
      public string MutualChapSecret { get; set; }
   }
   public class HostInternetScsiHbaSendTarget : DynamicData
   {
      public string Address { get; set; }
      public HostInternetScsiHbaAuthenticationProperties AuthenticationProperties { get; set; }
      public int Port { get; set; }
   }
   public class HostInternetScsiHbaStaticTarget : DynamicData
   {
      public string Address { get; set; }
      public HostInternetScsiHbaAuthenticationProperties AuthenticationProperties { get; set; }
      public string IScsiName { get; set; }
      public int Port { get; set; }
   }
   public class HostInternetScsiHbaTargetSet : DynamicData
   {
      public HostInternetScsiHbaSendTarget[] SendTargets { get; set; }
      public HostInternetScsiHbaStaticTarget[] StaticTargets { get; set; }
   }
   public class HostInternetScsiTargetTransport : HostTargetTransport
   {
      public string IScsiName { get; set; }
   }
   public class HostMountInfo : DynamicData
   {
      public bool? Accessible { get; set; }
      public string AccessMode { get; set; }
      public bool? Mounted { get; set; }
      public string Path { get; set; }
   }
   public class HostMultipathInfo : DynamicData
   {
      public HostMultipathInfoLogicalUnit[] Lun { get; set; }
   }
   public class HostMultipathInfoFixedLogicalUnitPolicy : HostMultipathInfoLogicalUnitPolicy
   {
      public string Prefer { get; set; }
   }
   public class HostMultipathInfoLogicalUnit : DynamicData
   {
      public string Id { get; set; }
      public string Key { get; set; }
      public string Lun { get; set; }
      public HostMultipathInfoPath[] Path { get; set; }
      public HostMultipathInfoLogicalUnitPolicy Policy { get; set; }
   }
   public class HostMultipathInfoLogicalUnitPolicy : DynamicData
   {
      public string Policy { get; set; }
   }
   public class HostMultipathInfoPath : DynamicData
   {
      public string Adapter { get; set; }
      public bool? IsWorkingPath { get; set; }
      public string Key { get; set; }
      public string Lun { get; set; }
      public string Name { get; set; }
      public string PathState { get; set; }
      public string State { get; set; }
      public HostTargetTransport Transport { get; set; }
   }
   public class HostNasVolume : HostFileSystemVolume
   {
      public string RemoteHost { get; set; }
      public string RemotePath { get; set; }
      public string UserName { get; set; }
   }
   public class HostNasVolumeSpec : DynamicData
   {
      public string AccessMode { get; set; }
      public string LocalPath { get; set; }
      public string RemoteHost { get; set; }
      public string RemotePath { get; set; }
   }
   public class HostParallelScsiHba : HostHostBusAdapter { }
   public class HostPlugStoreTopology : DynamicData
   {
      public HostPlugStoreTopologyPath[] Path { get; set; }
   }
   public class HostPlugStoreTopologyPath : DynamicData
   {
      public string Adapter { get; set; }
      public int? ChannelNumber { get; set; }
      public string Key { get; set; }
      public int? LunNumber { get; set; }
      public int? TargetNumber { get; set; }
   }
   public class HostScsiDisk : ScsiLun
   {
      public HostDiskDimensionsLba Capacity { get; set; }
      public string DevicePath { get; set; }
      public bool? LocalDisk { get; set; }
      public bool? Ssd { get; set; }
   }
   public class HostScsiDiskPartition : DynamicData
   {
      public string DiskName { get; set; }
      public int Partition { get; set; }
   }
   public class HostScsiTopology : DynamicData
   {
      public HostScsiTopologyInterface[] Adapter { get; set; }
   }
   public class HostScsiTopologyInterface : DynamicData
   {
      public string Adapter { get; set; }
      public string Key { get; set; }
      public HostScsiTopologyTarget[] Target { get; set; }
   }
   public class HostScsiTopologyLun : DynamicData
   {
      public string Key { get; set; }
      public int Lun { get; set; }
      public string ScsiLun { get; set; }
   }
   public class HostScsiTopologyTarget : DynamicData
   {
      public string Key { get; set; }
      public HostScsiTopologyLun[] Lun { get; set; }
      public int Target { get; set; }
   }
   public class HostStorageDeviceInfo : DynamicData
   {
      public HostHostBusAdapter[] HostBusAdapter { get; set; }
      public HostMultipathInfo MultipathInfo { get; set; }
      public HostPlugStoreTopology PlugStoreTopology { get; set; }
      public ScsiLun[] ScsiLun { get; set; }
      public HostScsiTopology ScsiTopology { get; set; }
      public bool SoftwareInternetScsiEnabled { get; set; }
   }
   public class HostTargetTransport : DynamicData { }
   public class HostVmfsSpec : DynamicData
   {
      public int? BlockSizeMb { get; set; }
      public HostScsiDiskPartition Extent { get; set; }
      public int MajorVersion { get; set; }
      public string VolumeName { get; set; }
   }
   public class HostVmfsVolume : HostFileSystemVolume
   {
      public int BlockSizeMb { get; set; }
      public HostScsiDiskPartition[] Extent { get; set; }
      public int MajorVersion { get; set; }
      public int MaxBlocks { get; set; }
      public string Uuid { get; set; }
      public string Version { get; set; }
      public bool VmfsUpgradable { get; set; }
   }
   public class IsoImageFileInfo : FileInfo { }
   public class IsoImageFileQuery : FileQuery { }
   public class NasDatastoreInfo : DatastoreInfo
   {
      public HostNasVolume Nas { get; set; }
   }
   public class ScsiLun : HostDevice
   {
      public string CanonicalName { get; set; }
      public string DisplayName { get; set; }
      public string Key { get; set; }
      public string LunType { get; set; }
      public string Model { get; set; }
      public string[] OperationalState { get; set; }
      public string SerialNumber { get; set; }
      public string Uuid { get; set; }
      public string Vendor { get; set; }
   }
   public class StorageIOAllocationInfo : DynamicData
   {
      public long? Limit { get; set; }
      public SharesInfo Shares { get; set; }
   }
   public class VirtualMachineFileInfo : DynamicData
   {
      public string LogDirectory { get; set; }
      public string SnapshotDirectory { get; set; }
      public string SuspendDirectory { get; set; }
      public string VmPathName { get; set; }
   }
   public class VirtualMachineFileLayoutExFileInfo : DynamicData
   {
      public int Key { get; set; }
      public string Name { get; set; }
      public long Size { get; set; }
      public string Type { get; set; }
   }
   public class VmConfigFileInfo : FileInfo { }
   public class VmConfigFileQuery : FileQuery { }
   public class VmDiskFileInfo : FileInfo
   {
      public long CapacityKb { get; set; }
      public string ControllerType { get; set; }
      public string[] DiskExtents { get; set; }
      public string DiskType { get; set; }
      public string[] FilePath { get; set; }
      public string ParentName { get; set; }
      public bool Thin { get; set; }
   }
   public class VmDiskFileQuery : FileQuery
   {
      public VmDiskFileQueryFlags Details { get; set; }
   }
   public class VmDiskFileQueryFlags : DynamicData
   {
      public bool CapacityKb { get; set; }
      public bool ControllerType { get; set; }
      public bool DiskExtents { get; set; }
      public bool DiskType { get; set; }
      public bool HardwareVersion { get; set; }
      public bool Thin { get; set; }
   }
   public class VmLogFileInfo : FileInfo { }
   public class VmLogFileQuery : FileQuery { }
   public class VmNvramFileInfo : FileInfo { }
   public class VmNvramFileQuery : FileQuery { }
   public class VmSnapshotFileInfo : FileInfo { }
   public class VmSnapshotFileQuery : FileQuery { }
   public class VmfsDatastoreBaseOption : DynamicData
   {
      public HostDiskPartitionLayout Layout { get; set; }
      public HostScsiDiskPartition VmfsExtent { get; set; }
   }
   public class VmfsDatastoreCreateSpec : VmfsDatastoreSpec
   {
      public HostScsiDiskPartition[] Extent { get; set; }
      public HostDiskPartitionSpec Partition { get; set; }
      public HostVmfsSpec Vmfs { get; set; }
   }
   public class VmfsDatastoreInfo : DatastoreInfo
   {
      public HostVmfsVolume Vmfs { get; set; }
   }
   public class VmfsDatastoreOption : DynamicData
   {
      public VmfsDatastoreBaseOption Info { get; set; }
      public VmfsDatastoreSpec Spec { get; set; }
   }
   public class VmfsDatastoreSpec : DynamicData
   {
      public string DiskUuid { get; set; }
   }
}
