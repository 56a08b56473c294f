// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public enum ArrayUpdateOperation { add, edit, remove }
   public enum AutoStartWaitHeartbeatSetting { systemDefault, yes, no }
   public enum ClusterDasFdmAvailabilityState { primary }
   public enum CustomizationLicenseDataMode { perServer, perSeat }
   public enum DasVmPriority { disabled, low, medium, high, lowest, highest, ConvertEnumNameBased }
   public enum DatastoreSummaryMaintenanceModeState { inMaintenance, enteringMaintenance, normal }
   public enum DistributedVirtualPortgroupPortgroupType { earlyBinding, lateBinding, ephemeral }
   public enum DrsBehavior { manual, partiallyAutomated, fullyAutomated, ConvertEnumNameBased }
   public enum EventFilterSpecRecursionOption { self, children, all }
   public enum GuestFileType { directory, file, symlink }
   public enum HostDiskPartitionInfoType { vmfs, none }
   public enum HostFirewallRuleDirection { inbound, outbound }
   public enum HostPowerOperationType { powerOn, powerOff }
   public enum HostSystemConnectionState { disconnected, notResponding, connected }
   public enum HostVirtualNicManagerNicType { management, faultToleranceLogging, vmotion }
   public enum ManagedEntityStatus { yellow, red, green, gray }
   public enum OvfCreateImportSpecParamsDiskProvisioningType { eagerZeroedThick, sparse, twoGbMaxExtentFlat, flat, twoGbMaxExtentSparse, thin, thick }
   public enum PerfFormat { csv, normal }
   public enum ProfileExecuteResultStatus { error, needInput, success }
   public enum SharesLevel { custom, normal, low, high, ConvertEnumNameBased }
   public enum StoragePlacementSpecPlacementType { relocate, create, reconfigure, clone }
   public enum TaskInfoState { error, success, queued, running }
   public enum VirtualAppVAppState { started, stopped, starting, stopping }
   public enum VirtualDeviceConfigSpecFileOperation { create, destroy }
   public enum VirtualDeviceConfigSpecOperation { add, edit, remove }
   public enum VirtualDiskAdapterType { lsiLogic, busLogic, ide }
   public enum VirtualDiskCompatibilityMode { physicalMode, virtualMode }
   public enum VirtualDiskType { thin, thick, thick2Gb, sparse2Gb, eagerZeroedThick }
   public enum VirtualMachineConnectionState { invalid, orphaned, inaccessible, disconnected, connected }
   public enum VirtualMachineFileLayoutExFileType { diskDescriptor, diskExtent }
   public enum VirtualMachineGuestOsIdentifier { otherGuest, otherGuest64, winXPProGuest }
   public enum VirtualMachineMovePriority { defaultPriority, lowPriority, highPriority }
   public enum VirtualMachinePowerState { poweredOn, suspended, poweredOff }
   public enum VirtualMachineRelocateDiskMoveOptions { createNewChildDiskBacking }
   public enum VirtualMachineRelocateTransformation { flat, sparse }
   public enum VirtualMachineToolsRunningStatus { guestToolsNotRunning, guestToolsRunning }
   public enum VirtualMachineToolsStatus { toolsNotInstalled, toolsOld, toolsNotRunning, toolsOk }
   public enum VirtualMachineToolsVersionStatus { guestToolsNotInstalled, guestToolsCurrent, guestToolsNeedUpgrade }
   public enum VirtualSCSISharing { noSharing, physicalSharing, virtualSharing }
}
