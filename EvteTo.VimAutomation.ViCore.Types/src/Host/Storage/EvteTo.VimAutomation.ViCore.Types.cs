/*
 * Declares the read-only object model for virtual infrastructure: host storage devices,
 * partitions, LUNs and paths, start policies, inventory containers and virtual machines, OS
 * customization specs, permissions, statistic samples, VM resource settings and guest disks. It
 * holds no logic. Every member is an interface property, a ToXxx method or an enum member, so all
 * behaviour lives in the implementing types. Related objects are usually exposed as a pair: an Id
 * string plus the resolved object, such as VMHostId with VMHost or ParentSnapshotId with
 * ParentSnapshot. Older members stay under Obsolete attributes that raise only compile warnings
 * and name their replacement. Implementers must still supply those members.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// Represents a target of a IScsi HBA
    /// </summary>
    public interface IScsiHbaTarget : VIObjectCore, NamedObject, ExtensionData {
        /// <summary>
        /// Port is nullable, so callers must test HasValue before using it as an int; Address is a
        /// plain string with no format enforced by the type.
        /// </summary>
        string Address { get; }
        Nullable<Int32> Port { get; }

        string IScsiHbaKey { get; }
        IScsiHbaAuthenticationProperties AuthenticationProperties { get; }
        IScsiHbaTargetType Type { get; }

        string IScsiHbaName { get; }
    }

    /// <summary>
    /// Members take implicit values by declaration order, Static 0 and Send 1, so
    /// default(IScsiHbaTargetType) reads as Static.
    /// </summary>
    public enum IScsiHbaTargetType {

        Static,
        Send,
    }

    /// <summary>
    /// Host storage device.
    /// </summary>
    public interface VMHostDisk : VIObjectCore, ExtensionData {

        string Id { get; }

        string DeviceName { get; }

        /// <summary>
        /// Cylinders and TotalSectors are long while Heads and Sectors are int, so products of the
        /// geometry fields belong in long arithmetic; for example 1000 × 255 × 63 gives 16,065,000,
        /// but larger geometries can pass Int32.MaxValue if multiplied as int.
        /// </summary>
        long Cylinders { get; }

        int Heads { get; }

        int Sectors { get; }

        long TotalSectors { get; }

        /// <summary>
        /// Each disk links back to its host and to the LUN it is built on, whose type is declared
        /// in the Scsi namespace further down.
        /// </summary>
        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost
             VMHost { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun
             ScsiLun { get; }
    }

    /// <summary>
    /// Host storage partition.
    /// </summary>
    public interface VMHostDiskPartition : VIObjectCore, ExtensionData {

        string Id { get; }

        int PartitionNumber { get; }

        /// <summary>
        /// Attributes is an sbyte, ranging from -128 to 127, so a raw value of 0x80 reads back as
        /// -128; masking with 0xFF, as in (Attributes &amp; 0xFF), recovers 128.
        /// </summary>
        sbyte Attributes { get; }

        bool Logical { get; }

        long StartSector { get; }

        long EndSector { get; }

        VMHostDiskPartitionType Type { get; }

        VMHostDisk VMHostDisk { get; }
    }

    /// <summary>
    /// Values run from None at 0 to Unknown at 7, so an unset field reads as None rather than
    /// Unknown.
    /// </summary>
    public enum VMHostDiskPartitionType {
        None,
        Extended,
        LinuxNative,
        LinuxSwap,
        Ntfs,
        Vmfs,
        VmkDiagnostic,
        Unknown
    }

    /// <summary>
    /// Represents host's storage information.
    /// </summary>
    public interface VMHostStorageInfo : VIObject, ExtensionData {
        #region public properties

        /// <summary>
        /// Associated VMHost Id.
        /// </summary>
        string VMHostId { get; }

        /// <summary>
        /// Associated VMHost
        /// </summary>
        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost
            VMHost { get; }

        /// <summary>
        /// List of FileSystemVolumeInfos.
        /// </summary>
        HostFileSystemVolumeInfo[]
            FileSystemVolumeInfo { get; }

        /// <summary>
        /// Indicates whether IScsi is enabled.
        /// </summary>
        bool SoftwareIScsiEnabled { get; }

        /// <summary>
        /// List of LUNs.
        /// </summary>
        EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun[]
            ScsiLun { get; }

        #endregion
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// Describes one SCSI logical unit on a host. ScsiLunPath refers back to it through ScsiLunId,
    /// ScsiCanonicalName and the ScsiLun property, and VMHostDisk and VMHostStorageInfo also point
    /// here.
    /// </summary>
    public interface ScsiLun : VIObjectCore, ExtensionData {

        string Id { get; }

        string CanonicalName { get; }

        string RuntimeName { get; }

        string Key { get; }
        string LunType { get; }
        string Model { get; }
        string SerialNumber { get; }
        string Vendor { get; }
        string ConsoleDeviceName { get; }

        /// <summary>
        /// Both capacity figures are nullable and must be checked for a value; the GB figure is a
        /// decimal, so it can carry a fractional part that the long MB figure cannot.
        /// </summary>
        Nullable<long>
            CapacityMB { get; }

        Nullable<decimal>
            CapacityGB { get; }

        ScsiLunMultipathPolicy MultipathPolicy { get; }

        /// <summary>
        /// The two switch thresholds are nullable ints, so each must be tested for a value before
        /// use, independently of MultipathPolicy.
        /// </summary>
        Nullable<int>
            CommandsToSwitchPath { get; }

        Nullable<int>
            BlocksToSwitchPath { get; }

        /// <summary>
        /// Marked obsolete with the error flag false, so existing callers still compile with a
        /// warning directing them to VMHostId, and implementers must still provide it.
        /// </summary>
        [Obsolete("Use VMHostId instead", false)]
        string HostId { get; }

        string VMHostId { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost
            VMHost { get; }

        bool IsLocal { get; }
    }

    /// <summary>
    /// Fixed is 0 and Unknown is 3, so default(ScsiLunMultipathPolicy) reads as Fixed, not Unknown.
    /// </summary>
    public enum ScsiLunMultipathPolicy {
        Fixed, MostRecentlyUsed, RoundRobin, Unknown
    }

    public interface ScsiLunPath : VIObjectCore, ExtensionData, NamedObject {

        string ScsiLunId { get; }

        ScsiLun ScsiLun { get; }

        string Name { get; }

        [Obsolete("Use Name instead(it holds the same value).", false)]
        string LunPath { get; }

        string SanId { get; }

        ScsiLunPathState State { get; }

        bool Preferred { get; }

        string ScsiCanonicalName { get; }
    }

    /// <summary>
    /// Active is 0 and Unknown is 4, so a State that was never assigned reads as Active.
    /// </summary>
    public enum ScsiLunPathState {
        Active, Dead, Disabled, Standby, Unknown
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// Interface with Start/Stop settings.
    /// </summary>
    public interface StartPolicy : ExtensionData {

        /// <summary>
        /// Both delays and the stop settings are shared by VMHostStartPolicy and VMStartPolicy,
        /// which each inherit this interface.
        /// </summary>
        int StartDelay { get; }

        /// <summary>
        /// VmStopAction starts at None (0), so an unset StopAction reads as None rather than any
        /// power action.
        /// </summary>
        VmStopAction StopAction { get; }

        int StopDelay { get; }

        bool WaitForHeartbeat { get; }
    }

    /// <summary>
    /// Represents host's Start policy.
    /// </summary>
    public interface VMHostStartPolicy : StartPolicy, ExtensionData, VIObjectCore {

        /// <summary>
        /// Enabled appears only on the host policy; the per-VM policy carries StartAction and
        /// StartOrder instead.
        /// </summary>
        bool Enabled { get; }
    }

    /// <summary>
    /// A start policy for a single VM.
    /// </summary>
    public interface VMStartPolicy : StartPolicy, ExtensionData, VIObjectCore {

        [Obsolete("Use VMId instead.", false)]
        string VirtualMachineId { get; }

        string VMId { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine
            VM { get; }

        VmStartAction StartAction { get; }

        /// <summary>
        /// StartOrder is nullable, so a VM without a position reads as null rather than 0; sorting
        /// by it needs an explicit rule for the null entries.
        /// </summary>
        Nullable<int> StartOrder { get; }
    }

    /// <summary>
    /// None is 0 and PowerOn 1, so the default start action is None.
    /// </summary>
    public enum VmStartAction {
        None, PowerOn
    }

    /// <summary>
    /// Values by declaration order are None 0, Suspend 1, PowerOff 2 and GuestShutdown 3.
    /// </summary>
    public enum VmStopAction {
        None, Suspend, PowerOff, GuestShutdown
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Inventory {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    public interface Cluster : VIContainer, InventoryItem, VIObject, ExtensionData {

        string ParentId { get; }

        Folder ParentFolder { get; }

        bool HAEnabled { get; }

        bool HAAdmissionControlEnabled { get; }

        int HAFailoverLevel { get; }

        /// <summary>
        /// The HA priority, isolation response and swapfile policy are nullable enums here, while
        /// DrsAutomationLevel below is not nullable.
        /// </summary>
        Nullable<EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority>
            HARestartPriority { get; }

        Nullable<EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse>
            HAIsolationResponse { get; }

        Nullable<VMSwapfilePolicy>
            VMSwapfilePolicy { get; }

        bool DrsEnabled { get; }

        /// <summary>
        /// The obsolete DrsMode and its replacement DrsAutomationLevel are both declared, so every
        /// implementer must supply both.
        /// </summary>
        [Obsolete("Use 'DrsAutomationLevel' instead.", false)]
        EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsMode DrsMode { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel DrsAutomationLevel { get; }
        
        /// <summary>
        /// Each slot figure is nullable on its own, and C# lifted arithmetic propagates null:
        /// HATotalSlots 10 minus HAUsedSlots null gives null, not 10, so test both for a value
        /// before subtracting.
        /// </summary>
        Nullable<Int32> HATotalSlots { get; }

        Nullable<Int32> HAUsedSlots { get; }

        Nullable<Int32> HAAvailableSlots { get; }

        Nullable<Int32> HASlotCpuMHz { get; }

        Nullable<Int32> HASlotMemoryMb { get; }

        Nullable<decimal> HASlotMemoryGB { get; }

        Nullable<Int32> HASlotNumVCpus { get; }
    }

    public interface Datacenter : VIContainer, InventoryItem, VIObject, ExtensionData,
                                   EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject.DatastoreRelatedObjectBase {

        /// <summary>
        /// Pairs the parent folder's Id with the resolved Folder object.
        /// </summary>
        string ParentFolderId { get; }

        Folder ParentFolder { get; }
    }

    /// <summary>
    /// The folder object, incapsulating the server side inventory folder concept. 
    /// </summary>
    public interface Folder : VIContainer, InventoryItem, VIObject, ExtensionData,
                              EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject.DatastoreRelatedObjectBase {
        string ParentId { get; }


        /// <summary>
        /// Parent is typed as any InventoryItem rather than Folder, matching the ParentId string
        /// above.
        /// </summary>
        InventoryItem Parent { get; }

        /// <summary>
        /// The four IsChildType flags are obsolete without the error flag, so calls compile with a
        /// warning; Type below supersedes them.
        /// </summary>
        [Obsolete("Use Type instead.")]
        bool IsChildTypeVm { get; }
    
        [Obsolete("Use Type instead.")]
        bool IsChildTypeComputeResource { get; }

        [Obsolete("Use Type instead.")]
        bool IsChildTypeDatacenter { get; }

        [Obsolete("Use Type instead.")]
        bool IsChildTypeDatastore { get; }

        FolderType Type { get; }
    }

    /// <summary>
    /// Marked as flags, yet every member sets bit 1 plus higher bits (VM 7 sets 1, 2 and 4;
    /// HostAndCluster 9 sets 1 and 8), so HasFlag(HostAndCluster) is true for 9 but false for 7
    /// because bit 8 is missing.
    /// </summary>
    [System.Flags]
    public enum FolderType {
        VM = 7,
        HostAndCluster = 9,
        Datastore = 33,
        Network = 65,
        Datacenter = 17
    }

    /// <summary>
    /// An inventory item with custom fields.
    /// </summary>
    public interface InventoryItem : VIObject, ExtensionData {

        /// <summary>
        /// IDictionary indexing with an absent key throws KeyNotFoundException, so lookups of
        /// optional fields go through TryGetValue or ContainsKey.
        /// </summary>
        IDictionary<string, string>
            CustomFields { get; }
    }

    /// <summary>
    /// Green is 0, so an unset status reads as Green.
    /// </summary>
    public enum InventoryItemStatus {
        Green, Yellow, Red
    }


    /// <summary>
    /// PoweredOff is 0, so default(PowerState) reads as PoweredOff.
    /// </summary>
    public enum PowerState {

        PoweredOff,
        PoweredOn,
        Suspended
    }

    /// <summary>
    /// CPU reservation and limit are Int64 MHz values, and memory is given both as Int64 MB and as
    /// decimal GB; shares come as a count plus a SharesLevel.
    /// </summary>
    public interface ResourcePool : VIContainer, InventoryItem, VIObject, ExtensionData {

        string ParentId { get; }

        InventoryItem Parent { get; }

        SharesLevel CpuSharesLevel { get; }

        Int32 NumCpuShares { get; }

        Int64
            CpuReservationMHz { get; }

        bool CpuExpandableReservation { get; }

        Int64
            CpuLimitMHz { get; }

        SharesLevel
            MemSharesLevel { get; }

        Int32 NumMemShares { get; }

        Int64
            MemReservationMB { get; }

        decimal MemReservationGB { get; }

        bool MemExpandableReservation { get; }

        Int64
            MemLimitMB { get; }

        decimal MemLimitGB { get; }

    }

    /// <summary>
    /// Started is 0, so an unset VAppStatus reads as Started rather than Stopped.
    /// </summary>
    public enum VAppStatus {

        Started,
        Starting,
        Stopped,
        Stopping 
    }

    /// <summary>
    /// Mirrors ResourcePool's settings, but spells CpuReservationMhz and CpuLimitMhz with a
    /// lowercase "hz", so code that maps between the two by property name must allow for the
    /// different spelling.
    /// </summary>
    public interface VApp : VIContainer, InventoryItem, VIObject, ExtensionData {

        string ParentId { get; }

        InventoryItem Parent { get; }

        VAppStatus Status { get; }

        Int32 NumCpuShares { get; }

        Int64 CpuReservationMhz { get; }

        bool CpuExpandableReservation { get; }

        Int64 CpuLimitMhz { get; }

        SharesLevel CpuSharesLevel { get; }

        Int32 NumMemShares { get; }

        Int64
            MemReservationMB { get; }

        decimal MemReservationGB { get; }

        bool MemExpandableReservation { get; }

        Int64
            MemLimitMB { get; }

        decimal MemLimitGB { get; }

        SharesLevel MemSharesLevel { get; }
    }

    /// <summary>
    /// Unlike VirtualMachine, this type is a VIContainer, as are Cluster, Datacenter, Folder,
    /// ResourcePool and VApp.
    /// </summary>
    public interface VMHost : VIContainer, InventoryItem, VIObject, ExtensionData,
                              EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreUser,
                              EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject.DatastoreRelatedObjectBase {

        string ParentId { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState State { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostPowerState PowerState { get; }

        string VMSwapfileDatastoreId { get; }
        
        Nullable<VMSwapfilePolicy> VMSwapfilePolicy { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostTimeZone TimeZone { get; }
        
        string Version { get; }
        
        string Build { get; }

        /// <summary>
        /// Parent is any InventoryItem and pairs with ParentId above.
        /// </summary>
        InventoryItem Parent { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore
             VMSwapfileDatastore { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.VMHostStorageInfo StorageInfo { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VMHostNetworkInfo NetworkInfo { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostDiagnosticPartition DiagnosticPartition { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostFirewallDefaultPolicy FirewallDefaultPolicy { get; }


        bool IsStandalone { get; }

        /// <summary>
        /// ConnectionState has the same VMHostState type as State, so the two values can be
        /// compared directly.
        /// </summary>
        EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState ConnectionState { get; }
        
        string Manufacturer { get; }

        string Model { get; }

        /// <summary>
        /// The CPU figures are Int32 MHz and counts, while the memory figures below are decimals in
        /// both MB and GB.
        /// </summary>
        Int32 NumCpu { get; }

        Int32 CpuTotalMhz { get; }

        Int32 CpuUsageMhz { get; }

        decimal MemoryTotalMB { get; }

        decimal MemoryTotalGB { get; }

        decimal MemoryUsageMB { get; }

        decimal MemoryUsageGB { get; }

        string ProcessorType { get; }

        bool HyperthreadingActive { get; }
    }

    /// <summary>
    /// The only inventory type here that is not a VIContainer, although it shares InventoryItem,
    /// DatastoreUser and DatastoreRelatedObjectBase with VMHost.
    /// </summary>
    public interface VirtualMachine : InventoryItem, VIObject, ExtensionData,
                                      EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreUser,
                                      EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject.DatastoreRelatedObjectBase {

        PowerState PowerState { get; }

        [Obsolete("Use Notes instead", false)]
        string Description { get; }

        string Notes { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest.VMGuest Guest { get; }

        Int32 NumCpu { get; }

        decimal MemoryMB { get; }

        decimal MemoryGB { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.CDDrive[] CDDrives { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.FloppyDrive[] FloppyDrives { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk[] HardDisks { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.NetworkAdapter[] NetworkAdapters { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.UsbDevice[] UsbDevices { get; }
        
        // Virtual Machine environment properties
        VMHost Host { get; }

        /// <summary>
        /// Obsolete with the error flag false; callers get a warning pointing to VMHostId, and
        /// implementers must still provide it.
        /// </summary>
        [Obsolete("Use VMHostId instead", false)]
        string HostId { get; }

        string VMHostId { get; }

        /// <summary>
        /// VMHost has the same type as the Host property above, and implementers must supply both.
        /// </summary>
        VMHost VMHost { get; }

        /// <summary>
        /// VApp, Folder and ResourcePool each expose the related object, and the last two also
        /// carry a paired Id string.
        /// </summary>
        VApp VApp { get; }

        string FolderId { get; }

        Folder Folder { get; }
        
        string ResourcePoolId { get; }

        ResourcePool ResourcePool { get; }


        /// <summary>
        /// These per-VM HA and DRS settings are all nullable; DrsAutomationLevel is nullable here,
        /// though it is not on Cluster.
        /// </summary>
        Nullable<EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority>
            HARestartPriority { get; }

        Nullable<EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse>
            HAIsolationResponse { get; }

        Nullable<EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel>
            DrsAutomationLevel { get; }

        Nullable<VMSwapfilePolicy>
            VMSwapfilePolicy { get; }
        
        EvteTo.VimAutomation.ViCore.Types.V1.VM.VMResourceConfiguration VMResourceConfiguration { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion Version { get; }

        string PersistentId { get; }

        /// <summary>
        /// Both space figures are non-nullable decimals in GB.
        /// </summary>
        decimal UsedSpaceGB { get; }

        decimal ProvisionedSpaceGB { get; }
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// PerSeat is 0 and NotSpecified 2, so an unset LicenseMode reads as PerSeat, not NotSpecified.
    /// </summary>
    public enum LicenseMode {

        PerSeat,
        PerServer,
        NotSpecified
    }

    /// <summary>
    /// Custom is 0, so default(NamingScheme) reads as Custom.
    /// </summary>
    public enum NamingScheme {

        Custom,
        Fixed,
        Prefix,
        Vm
    }

    /// <summary>
    /// UseDhcp is 0, so an unset IP mode reads as UseDhcp.
    /// </summary>
    public enum OSCustomizationIPMode {

        UseDhcp,
        PromptUser,
        UseVCApplication,
        UseStaticIP
    }

    /// <summary>
    /// Each mapping links to its spec through SpecId and Spec. The IP, mask and gateway fields are
    /// plain strings, so no address format is enforced by the type.
    /// </summary>
    public interface OSCustomizationNicMapping : VIObjectCore, ExtensionData {

        string SpecId { get; }

        OSCustomizationSpec Spec { get; }

        string NetworkAdapterMac { get; }

        int Position { get; }

        OSCustomizationIPMode IPMode { get; }

        string IPAddress { get; }

        string SubnetMask { get; }

        string DefaultGateway { get; }

        string AlternateGateway { get; }
    }

    public interface OSCustomizationSpec : VIObject, ExtensionData {

        string ServerId { get; }

        VIServer Server { get; }

        /// <summary>
        /// AdminPassword, DomainPassword and the obsolete DomainAdminPassword are the only members
        /// of this spec with setters; every other member is read-only.
        /// </summary>
        string AdminPassword { get; set; }

        /// <summary>
        /// AutoLogonCount, ChangeSid, DeleteAccounts and most later settings are nullable, so each
        /// must be checked for a value before use.
        /// </summary>
        Nullable<int> AutoLogonCount { get; }

        Nullable<bool> ChangeSid { get; }

        Nullable<bool> DeleteAccounts { get; }
        
        string Description { get; }
        
        string[] DnsServer { get; }
        
        string[] DnsSuffix { get; }

        string Domain { get; }

        /// <summary>
        /// Though obsolete, this property still has a setter, so existing writers compile with a
        /// warning.
        /// </summary>
        [Obsolete("Use DomainPassword instead.")]
        string DomainAdminPassword { get; set; }

        [Obsolete("Use DomainUsername instead.")]
        string DomainAdminUsername { get; }

        string DomainPassword { get; set; }

        string DomainUsername { get; }
        
        string FullName { get; }

        string[] GuiRunOnce { get; }

        Nullable<DateTime> LastUpdate { get; }
        
        string NamingPrefix { get; }

        Nullable<NamingScheme> NamingScheme { get; }

        string OrgName { get; }

        Nullable<OSType> OSType { get; }
        
        string ProductKey { get; }
        
        string TimeZone { get; }
        
        string Workgroup { get; }

        Nullable<LicenseMode> LicenseMode { get; }

        Nullable<int> LicenseMaxConnections { get; }

        /// <summary>
        /// NonPersistent is 0, so an unset Type reads as NonPersistent.
        /// </summary>
        OSCustomizationSpecType Type { get; }
        
        /// <summary>
        /// An sbyte array holds values from -128 to 127, so converting it to byte[] needs a
        /// per-element cast or a block copy.
        /// </summary>
        sbyte[] EncryptionKey { get; }
    }

    public enum OSCustomizationSpecType {

        NonPersistent,
        Persistent
    }
    
    /// <summary>
    /// Windows is 0, so default(OSType) reads as Windows.
    /// </summary>
    public enum OSType {

        Windows,
        Linux
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// EntityId pairs with the resolved Entity. Role is a string here, not a Role object.
    /// </summary>
    public interface Permission : VIObjectCore, ExtensionData {

        string EntityId { get; }

        VIObject Entity { get; }

        string Role { get; }

        string Principal { get; }

        bool Propagate { get; }

        bool IsGroup { get; }
    }

    public interface Privilege : VIObjectCore, NamedObject, ExtensionData {

        string Description { get; }

        string ServerId { get; }

        VIServer Server { get; }

        string Id { get; }
    }

    /// <summary>
    /// PrivilegeGroup and PrivilegeItem both extend Privilege; an item reaches its group through
    /// ParentGroupId and ParentGroup, and a group carries a string array PrivilegeList.
    /// </summary>
    public interface PrivilegeGroup : Privilege {

        string[] PrivilegeList { get; }
    }

    public interface PrivilegeItem : Privilege {

        bool AppliedOnParent { get; }

        string ParentGroupId { get; }

        PrivilegeGroup ParentGroup { get; }
    }

    public interface Role : VIObjectCore, NamedObject, ExtensionData {
        /// <summary>
        /// Role's Id is an Int32, while Privilege and VIAccount use string Ids.
        /// </summary>
        Int32 Id { get; }

        string Description { get; }

        bool IsSystem { get; }

        string[] PrivilegeList { get; }

        string ServerId { get; }

        VIServer Server { get; }
    }

    public interface VIAccount : VIObjectCore, NamedObject, ExtensionData {
        string Id { get; }

        VIServer Server { get; }

        string Domain { get; }

        string Description { get; }
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    // Don't implement this interface directly.
    // Instead, directly implement the several sub-interfaces, so as to provide appropriate meaning
    // for the resulting ToXxx() method.
    public interface DatastoreRelatedObject :
        DatastoreRelatedObjectBase {

        /// <summary>
        /// Returns an IEnumerable rather than an array, so results may be produced lazily; callers
        /// that enumerate them more than once can materialise them first, for example with ToList.
        /// </summary>
        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore>
             ToDatastore ();
    }

    // Don't implement this interface directly.
    // Instead, directly implement the several sub-interfaces, so as to provide appropriate meaning
    // for the resulting ToXxx() method.
    public interface ResourcePoolRelatedObject :
        ResourcePoolRelatedObjectBase {

        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool>
             ToResourcePool ();
    }

    // Don't implement this interface directly.
    // Instead, directly implement the several sub-interfaces, so as to provide appropriate meaning
    // for the resulting ToXxx() method.
    public interface VirtualPortGroupRelatedObject :
        VirtualPortGroupRelatedObjectBase {

        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase>
             ToVirtualPortGroup ();
    }

    // Don't implement this interface directly.
    // Instead, directly implement the several sub-interfaces, so as to provide appropriate meaning
    // for the resulting ToXxx() method.
    public interface VirtualSwitchRelatedObject :
        VirtualSwitchRelatedObjectBase {

        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitchBase>
             ToVirtualSwitch ();
    }

    // Don't implement this interface directly.
    // Instead, directly implement the several sub-interfaces, so as to provide appropriate meaning
    // for the resulting ToXxx() method.
    public interface VmRelatedObject :
        VmRelatedObjectBase {

        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine>
             ToVirtualMachine ();
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Stat {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// FloatSample and LongSample each carry only a Value, float in the first and Int64 in the
    /// second, and neither inherits Sample.
    /// </summary>
    public interface FloatSample {

        float Value { get; }
    }

    public interface LongSample {

        Int64 Value { get; }
    }

    // Statistic sample which doesn't belong to a particular statistic interval
    // and is not bound to a particular VIServer connection
    public interface Sample {

        DateTime Timestamp { get; }
        
        string MetricId { get; }
        
        string Description { get; }
        
        string Unit { get; }
        
        VIObject Entity { get; }
        
        string EntityId { get; }
        
        Int32 IntervalSecs { get; }
        
        // optional
        string Instance { get; }
    }

    // VISession related statistic interval
    public interface StatInterval : VIObjectCore, NamedObject, ExtensionData {

        /// <summary>
        /// The sampling period and storage time are Int32 values, paired with the server through
        /// ServerId and Server.
        /// </summary>
        string ServerId { get; }

        VIServer Server { get; }

        Int32 SamplingPeriodSecs { get; }
        
        Int32 StorageTimeSecs { get; }
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.VM {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// Each CpuN equals 1UL shifted left by N, so Cpu0 | Cpu3 is 9. Cpu63 is 2^63, which needs the
    /// ulong base. NoAffinity is 0, and Enum.HasFlag(NoAffinity) returns true for every value.
    /// </summary>
    [Flags]
    public enum CpuAffinity : ulong {
        NoAffinity = 0UL,
        Cpu0 = 1UL,
        Cpu1 = 2UL,
        Cpu2 = 4UL,
        Cpu3 = 8UL,
        Cpu4 = 16UL,
        Cpu5 = 32UL,
        Cpu6 = 64UL,
        Cpu7 = 128UL,
        Cpu8 = 256UL,
        Cpu9 = 512UL,
        Cpu10 = 1024UL,
        Cpu11 = 2048UL,
        Cpu12 = 4096UL,
        Cpu13 = 8192UL,
        Cpu14 = 16384UL,
        Cpu15 = 32768UL,
        Cpu16 = 65536UL,
        Cpu17 = 131072UL,
        Cpu18 = 262144UL,
        Cpu19 = 524288UL,
        Cpu20 = 1048576UL,
        Cpu21 = 2097152UL,
        Cpu22 = 4194304UL,
        Cpu23 = 8388608UL,
        Cpu24 = 16777216UL,
        Cpu25 = 33554432UL,
        Cpu26 = 67108864UL,
        Cpu27 = 134217728UL,
        Cpu28 = 268435456UL,
        Cpu29 = 536870912UL,
        Cpu30 = 1073741824UL,
        Cpu31 = 2147483648UL,
        Cpu32 = 4294967296UL,
        Cpu33 = 8589934592UL,
        Cpu34 = 17179869184UL,
        Cpu35 = 34359738368UL,
        Cpu36 = 68719476736UL,
        Cpu37 = 137438953472UL,
        Cpu38 = 274877906944UL,
        Cpu39 = 549755813888UL,
        Cpu40 = 1099511627776UL,
        Cpu41 = 2199023255552UL,
        Cpu42 = 4398046511104UL,
        Cpu43 = 8796093022208UL,
        Cpu44 = 17592186044416UL,
        Cpu45 = 35184372088832UL,
        Cpu46 = 70368744177664UL,
        Cpu47 = 140737488355328UL,
        Cpu48 = 281474976710656UL,
        Cpu49 = 562949953421312UL,
        Cpu50 = 1125899906842624UL,
        Cpu51 = 2251799813685248UL,
        Cpu52 = 4503599627370496UL,
        Cpu53 = 9007199254740992UL,
        Cpu54 = 18014398509481984UL,
        Cpu55 = 36028797018963968UL,
        Cpu56 = 72057594037927936UL,
        Cpu57 = 144115188075855872UL,
        Cpu58 = 288230376151711744UL,
        Cpu59 = 576460752303423488UL,
        Cpu60 = 1152921504606846976UL,
        Cpu61 = 2305843009213693952UL,
        Cpu62 = 4611686018427387904UL,
        Cpu63 = 9223372036854775808UL,
    }
    
    /// <summary>
    /// Any is 0, so the default core-sharing mode reads as Any.
    /// </summary>
    public enum HTCoreSharing {
        Any, None, Internal
    }

    public interface Snapshot : VIObject, ExtensionData {

        string Description { get; }

        DateTime Created { get; }

        [Obsolete("'Quiesced' property of 'Snapshot' object is deprecated and will be " +
                  "removed in a future release.")]
        bool Quiesced { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState PowerState
             { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine VM { get; }

        string VMId { get; }

        /// <summary>
        /// Obsolete in favour of ParentSnapshot; the tree is walked upward through ParentSnapshot
        /// and downward through the Children array.
        /// </summary>
        [Obsolete("Use ParentSnapshot instead.", false)]
        Snapshot Parent { get; }

        string ParentSnapshotId { get; }

        Snapshot ParentSnapshot { get; }

        Snapshot[] Children { get; }

        /// <summary>
        /// SizeMB is a non-nullable decimal while SizeGB is nullable, so the two need different
        /// null handling.
        /// </summary>
        decimal SizeMB { get; }


        Nullable<decimal>
            SizeGB { get; }

        bool IsCurrent { get; }

        bool IsReplaySupported { get; }
    }

    public interface VMDiskResourceConfiguration {

        Int32 Key { get; }

        Int32 NumDiskShares { get; }

        SharesLevel
            DiskSharesLevel { get; }

        /// <summary>
        /// The IOPS limit is nullable while the share count and level are not.
        /// </summary>
        Nullable<Int64> DiskLimitIOPerSecond {
            get;
        }
    }

    public interface VMQuestion : VIObjectCore, ExtensionData {

        string VMId { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine
            VM { get; }

        string QuestionId { get; }

        string Text { get; }

        /// <summary>
        /// Options lists the choices and DefaultOption names one of them; each option points back
        /// to its question through QuestionId and Question.
        /// </summary>
        VMQuestionOption[] Options { get; }

        VMQuestionOption DefaultOption { get; }
    }

    public interface VMQuestionOption {

        // VMQuestion properties
        string QuestionId { get; }

        VMQuestion Question { get; }

        // VMQuestionOption properties
        string OptionId { get; }

        string Label { get; }

        string Summary { get; }
    }

    public interface VMResourceConfiguration : VIObjectCore {

        [Obsolete("Use VMId instead.", false)]
        string VirtualMachineId { get; }

        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine
            VM { get; }

        string VMId { get; }


        Int32 NumCpuShares { get; }


        Int64 CpuReservationMhz { get; }


        /// <summary>
        /// CpuLimitMhz, MemLimitMB and MemLimitGB are nullable here, unlike the non-nullable limits
        /// on ResourcePool and VApp.
        /// </summary>
        Nullable<Int64> CpuLimitMhz { get; }


        SharesLevel CpuSharesLevel { get; }


        Int32 NumMemShares { get; }


        Int64
            MemReservationMB { get; }


        decimal MemReservationGB { get; }


        Nullable<Int64>
            MemLimitMB { get; }


        Nullable<decimal>
            MemLimitGB { get; }


        SharesLevel MemSharesLevel { get; }

        VMDiskResourceConfiguration[]
            DiskResourceConfiguration { get; }
        
        HTCoreSharing HTCoreSharing { get; }

        /// <summary>
        /// The obsolete 64-bit mask can name only CPUs 0 to 63, while CpuAffinityList holds Int32
        /// indexes; the list {0, 3} corresponds to the mask Cpu0 | Cpu3, which is 9.
        /// </summary>
        [Obsolete("Use CpuAffinityList instead.", false)]
        CpuAffinity CpuAffinity { get; }

        Int32[] CpuAffinityList { get; }
    }

    /// <summary>
    /// Only Unknown has an explicit value, so v4 is 1, v7 is 2, v8 is 3 and v9 is 4; the numbers do
    /// not match the names, and default(VMVersion) is Unknown.
    /// </summary>
    public enum VMVersion {
        Unknown = 0,
        v4,
        v7,
        v8,
        v9
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest {
    using System;
    using System.Collections.Generic;
    using EvteTo.VimAutomation.Sdk.Types.V1;

    public interface DiskInfo {

        string Path { get; }

        /// <summary>
        /// Capacity and FreeSpace are Int64 values, and CapacityGB and FreeSpaceGB give the same
        /// quantities as decimals.
        /// </summary>
        Int64 Capacity { get; }

        Int64
            FreeSpace { get; }

        decimal CapacityGB { get; }

        decimal FreeSpaceGB { get; }
    }

    /// <summary>
    /// NotRunning is 0 and Unknown is 5, so an unset GuestState reads as NotRunning.
    /// </summary>
    public enum GuestState {

        NotRunning,
        Resetting,
        Running,
        ShuttingDown,
        Standby,
        Unknown 
    }
}
