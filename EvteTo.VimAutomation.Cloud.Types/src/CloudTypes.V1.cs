/*
 * Declares the read-only shapes of the cloud objects, together with the enums for their states and
 * settings. Every object interface derives from CIObjectCore, and those with an Href of their own
 * also derive from CIObject, which brings in the VIObject members. Related objects are reached
 * through properties typed with other interfaces here: OrgVdc leads to ProviderVdc and Org, CIVM
 * to CIVApp, and CINetworkAdapter to CIVAppNetwork and CIVM. A caller walks between objects by
 * reading these properties. Several enums give one value two names, so text from the server and
 * the cmdlet name land on the same number.
 */
using System;
using System.Net;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
   // The cloud objects as the cmdlets output them. The Interop interfaces of the same objects
   // (Cloud.Interop.V1) extend these with the client they belong to.

   #region Enumerations

   public enum AccessLevel
   {
      /// <summary>
      /// Unknown is 0, the default, so an AccessLevel that was never set reads as Unknown.
      /// </summary>
      Unknown,
      Read,
      /// <summary>
      /// Change has the same value as ReadWrite, and Enum.ToString is not guaranteed to pick either
      /// name for a value with two names. Compare values, not names.
      /// </summary>
      ReadWrite,
      FullControl,
      // The server's name of ReadWrite (the name the cmdlets take and show comes first).
      Change = ReadWrite
   }

   /// <summary>
   /// Status of a vApp, vApp template or VM. The values are the status codes the server sends.
   /// </summary>
   public enum CIVAppStatus
   {
      /// <summary>
      /// The numbers are the server's status codes, so casting the server's integer gives the right
      /// member; renumbering would break that. Because FailedCreation is -1, the default value 0 is
      /// Unresolved, not Unknown.
      /// </summary>
      FailedCreation = -1,
      Unresolved = 0,
      Resolved = 1,
      Deployed = 2,
      Suspended = 3,
      PoweredOn = 4,
      WaitingForInput = 5,
      /// <summary>The server's "unknown" code: the object is still being worked on.</summary>
      Processing = 6,
      Unrecognized = 7,
      PoweredOff = 8,
      Inconsistent = 9,
      Mixed = 10,
      DescriptorPending = 11,
      CopyingContents = 12,
      DiskContentsPending = 13,
      Quarantined = 14,
      QuarantineExpired = 15,
      Rejected = 16,
      TransferTimeout = 17,
      /// <summary>No status was given.</summary>
      Unknown = 100
   }

   /// <summary>
   /// Allocation model of an organization VDC. The server calls pay-as-you-go "AllocationVApp".
   /// </summary>
   public enum OrgVdcAllocationModel
   {
      /// <summary>
      /// Unrecognized is 0 and the default. AllocationVApp equals PayAsYouGo (2), so parsing the
      /// text "AllocationVApp" yields the PayAsYouGo value.
      /// </summary>
      Unrecognized,
      AllocationPool,
      PayAsYouGo,
      ReservationPool,
      AllocationVApp = PayAsYouGo
   }

   /// <summary>
   /// The values are explicit: FailedCreation -1, NotReady 0, Ready 1, Unrecognized 3, and 2 has no
   /// member. Since NotReady is 0, a default OrgVdcStatus reads as NotReady, not Unrecognized.
   /// </summary>
   public enum OrgVdcStatus
   {
      Unrecognized = 3,
      NotReady = 0,
      Ready = 1,
      FailedCreation = -1
   }

   /// <summary>
   /// These values are numbered implicitly from Unknown = 0 to FailedCreation = 4. They do not
   /// match OrgVdcStatus: FailedCreation is 4 here but -1 there, so never convert between the two
   /// by number.
   /// </summary>
   public enum ProviderVdcStatus
   {
      Unknown,
      Unrecognized,
      NotReady,
      Ready,
      FailedCreation
   }

   public enum CIPortGroupScopeType
   {
      Unknown,
      Unrecognized,
      ProviderVdc,
      OrganizationVdc,
      VSphere
   }

   /// <summary>
   /// How a network adapter gets its IP address. Text is parsed ignoring case, and parsing finds
   /// the first match, so "POOL" and "MANUAL" give Pool and Manual; the upper-case names are not
   /// accepted as settings.
   /// </summary>
   public enum IPAddressAllocationMode
   {
      None,
      Dhcp,
      Pool,
      Manual,
      Set,
      Unrecognized,
      /// <summary>
      /// POOL is 6 and MANUAL is 7, distinct from Pool (2) and Manual (3). A value obtained by a
      /// cast instead of by parsing can still be POOL or MANUAL, and a comparison against Pool
      /// alone will miss it.
      /// </summary>
      POOL,
      MANUAL
   }

   public enum OrgNetworkType
   {
      Isolated,
      Routed,
      Direct,
      External
   }

   /// <summary>
   /// Values 0 to 2 line up name for name with OrgNetworkType, but value 3 is Nat here and External
   /// there.
   /// </summary>
   public enum CIVAppNetworkConnectionType
   {
      Isolated,
      Routed,
      Direct,
      Nat
   }

   /// <summary>
   /// None is 0, so a start rule whose action was never set does not power the VM on.
   /// </summary>
   public enum CIVMStartAction
   {
      None,
      PowerOn
   }

   /// <summary>
   /// PowerOff is 0 and therefore the default stop action, not GuestShutdown.
   /// </summary>
   public enum CIVMStopAction
   {
      PowerOff,
      GuestShutdown
   }

   #endregion

   #region Objects

   /// <summary>
   /// Root of every cloud object here. Types without an Href of their own, such as access rules,
   /// network adapters, start rules and search results, derive from this alone rather than from
   /// CIObject.
   /// </summary>
   public interface CIObjectCore : VIObjectCore
   {
   }

   /// <summary>
   /// Adds the VIObject members to CIObjectCore, plus Href and Description. Every object carrying
   /// its own Href derives from this interface.
   /// </summary>
   public interface CIObject : CIObjectCore, VIObject
   {
      string Href { get; }

      string Description { get; }
   }

   /// <summary>
   /// An organization is a cloud object: callers read the Href of an object's Org.
   /// </summary>
   public partial interface Org : CIObject
   {
   }

   /// <summary>
   /// An object whose access is granted by access control rules (catalogs, vApps).
   /// </summary>
   public interface AccessControlledEntity : CIObject
   {
   }

   /// <summary>
   /// Links one AccessLevel on one Entity to one User. User is typed CIObject rather than CIUser,
   /// so the property is not limited to user objects.
   /// </summary>
   public interface CIAccessControlRule : CIObjectCore
   {
      AccessLevel AccessLevel { get; }

      AccessControlledEntity Entity { get; }

      CIObject User { get; }
   }

   public interface CIUser : CIObject
   {
      /// <summary>
      /// The quotas and counts are nullable, so null is a different state from a quota or count of
      /// 0.
      /// </summary>
      int? StoredVMQuota { get; }
      int? StoredVMCount { get; }
      string IM { get; }
      int? DeployedVMQuota { get; }
      int? DeployedVMCount { get; }
      string Phone { get; }
      Org Org { get; }
      string LdapName { get; }
      bool Locked { get; }
      bool? IsLDapUser { get; }
      bool HasGroupRole { get; }
      bool External { get; }
      bool Enabled { get; }
      string FullName { get; }
      string Email { get; }
      object ExtensionData { get; }
   }

   public interface CIGroup : CIObject
   {
   }

   public interface CIRight : CIObject
   {
      string Category { get; }
      object ExtensionData { get; }
   }

   public interface CIRole : CIObject
   {
      bool ReadOnly { get; }
      CIRight[] Rights { get; }
      object ExtensionData { get; }
   }

   public interface Catalog : AccessControlledEntity
   {
      bool Published { get; }
      bool Shared { get; }
      DateTime Created { get; }
      Org Org { get; }
      CIUser Owner { get; }
      int VAppTemplateCount { get; }
      int MediaCount { get; }
      object ExtensionData { get; }
   }

   public interface Media : CIObject
   {
   }

   public interface NetworkPool : CIObject
   {
   }

   public interface CIVirtualCenterServer : CIObject
   {
      object ExtensionData { get; }
      string Url { get; }
      string Username { get; }
      bool Enabled { get; }
      string Version { get; }
      string Status { get; }
      string VShieldManagerHost { get; }
      bool Busy { get; }
      string Uuid { get; }
   }

   /// <summary>
   /// Also implements DatastoreRelatedObject, so a cloud datastore can be passed wherever that
   /// interface is accepted.
   /// </summary>
   public interface CIDatastore : CIObject, DatastoreRelatedObject
   {
      string FileSystem { get; }
      decimal? CapacityGB { get; }
      decimal? ProvisionedSpaceGB { get; }
      decimal? UsedSpaceGB { get; }
      decimal? RequestedStorageGB { get; }
      bool? Enabled { get; }
      object ExtensionData { get; }
   }

   public interface ProviderVdc : CIObject, DatastoreRelatedObject, ResourcePoolRelatedObject
   {
      /// <summary>
      /// Storage and memory are nullable decimal and CPU is nullable double. ProviderVdc and OrgVdc
      /// name their CPU members differently (GHz here, Ghz there), so code reading both cannot
      /// share property names.
      /// </summary>
      decimal? StorageUsedGB { get; }
      decimal? StorageOverheadGB { get; }
      decimal? StorageTotalGB { get; }
      decimal? StorageAllocatedGB { get; }
      ProviderVdcStatus? Status { get; }
      decimal? MemoryUsedGB { get; }
      decimal? MemoryOverheadGB { get; }
      decimal? MemoryTotalGB { get; }
      decimal? MemoryAllocatedGB { get; }
      bool? Enabled { get; }
      VMVersion HighestSupportedHardwareVersion { get; }
      double? CpuUsedGHz { get; }
      double? CpuOverheadGHz { get; }
      double? CpuTotalGHz { get; }
      double? CpuAllocatedGHz { get; }
      object ExtensionData { get; }
   }

   public interface OrgVdc : CIObject
   {
      /// <summary>
      /// AllocationModel is not nullable, so an unset model reads as Unrecognized (0); Status is
      /// nullable and can be null.
      /// </summary>
      OrgVdcAllocationModel AllocationModel { get; }
      bool? Enabled { get; }
      ProviderVdc ProviderVdc { get; }
      Org Org { get; }
      double? CpuUsedGhz { get; }
      double? CpuLimitGhz { get; }
      double? CpuAllocationGhz { get; }
      double? CpuOverheadGhz { get; }
      decimal? MemoryUsedGB { get; }
      decimal? MemoryLimitGB { get; }
      decimal? MemoryAllocationGB { get; }
      decimal? MemoryOverheadGB { get; }
      decimal? StorageUsedGB { get; }
      decimal? StorageLimitGB { get; }
      decimal? StorageAllocationGB { get; }
      decimal? StorageOverheadGB { get; }
      int? VAppCount { get; }
      OrgVdcStatus? Status { get; }
      NetworkPool NetworkPool { get; }
      int? NetworkMaxCount { get; }
      int? VMMaxCount { get; }
      int? NicMaxCount { get; }
      int? MemoryGuaranteedPercent { get; }
      int? CpuGuaranteedPercent { get; }
      long? VMCpuCoreMHz { get; }
      bool? ThinProvisioned { get; }
      bool? UseFastProvisioning { get; }
      object ExtensionData { get; }
   }

   public interface OrgNetwork : CIObject, VirtualPortGroupRelatedObject
   {
      object ExtensionData { get; }
      IPAddress Gateway { get; }
      IPAddress PrimaryDns { get; }
      IPAddress SecondaryDns { get; }
      /// <summary>
      /// Netmask is a string on OrgNetwork but an IPAddress on CIVAppNetwork, so code handling both
      /// kinds of network has to convert between the two.
      /// </summary>
      string Netmask { get; }
      string DnsSuffix { get; }
      IPRangeList StaticIPPool { get; }
      Org Org { get; }
      ExternalNetwork ExternalNetwork { get; }
      NetworkPool NetworkPool { get; }
      OrgNetworkType NetworkType { get; }
   }

   public interface CIVApp : AccessControlledEntity
   {
      object ExtensionData { get; }
      bool? Enabled { get; }
      CIVAppStatus Status { get; }
      decimal? SizeGB { get; }
      /// <summary>
      /// CpuCount is a nullable double here but a plain int on CIVM. Memory is given both in MB and
      /// in GB.
      /// </summary>
      double? CpuCount { get; }
      decimal? MemoryAllocationMB { get; }
      decimal? MemoryAllocationGB { get; }
      bool? InMaintenanceMode { get; }
      CIUser Owner { get; }
      Org Org { get; }
      bool? Shared { get; }
      TimeSpan? StorageLease { get; }
      TimeSpan? RuntimeLease { get; }
   }

   public interface CIVAppTemplate : CIObject
   {
      object ExtensionData { get; }
      CIVAppStatus Status { get; }
      bool Published { get; }
      bool IsGoldMaster { get; }
      DateTime Created { get; }
      decimal StorageUsedGB { get; }
      Catalog Catalog { get; }
      CIUser Owner { get; }
      OrgVdc OrgVdc { get; }
      bool CustomizeOnInstantiate { get; }
      TimeSpan? StorageLease { get; }
   }

   /// <summary>
   /// Also implements VmRelatedObject, so a cloud VM can be passed wherever that interface is
   /// accepted. VApp and OrgVdc lead to the objects that contain it.
   /// </summary>
   public interface CIVM : CIObject, VmRelatedObject
   {
      object ExtensionData { get; }
      CIVAppStatus Status { get; }
      bool Deleted { get; }
      string GuestOsFullName { get; }
      int CpuCount { get; }
      decimal MemoryMB { get; }
      decimal MemoryGB { get; }
      VMVersion VMVersion { get; }
      Org Org { get; }
      OrgVdc OrgVdc { get; }
      CIVApp VApp { get; }
   }

   public interface CIVAppNetwork : CIObject
   {
      IPAddress Gateway { get; }
      IPAddress PrimaryDns { get; }
      IPAddress SecondaryDns { get; }
      IPAddress Netmask { get; }
      string DnsSuffix { get; }
      CIVAppNetworkConnectionType ConnectionType { get; }
      bool NatEnabled { get; }
      bool FirewallEnabled { get; }
      OrgNetwork ParentOrgNetwork { get; }
      CIVApp VApp { get; }
      IPRangeList StaticIPPool { get; }
      object ExtensionData { get; }
   }

   /// <summary>
   /// Has no Href, so it derives only from CIObjectCore. VM leads back to the owning CIVM, and
   /// VAppNetwork leads to the vApp network the adapter uses.
   /// </summary>
   public interface CINetworkAdapter : CIObjectCore
   {
      object ExtensionData { get; }
      string MACAddress { get; }
      IPAddressAllocationMode IPAddressAllocationMode { get; }
      CIVAppNetwork VAppNetwork { get; }
      bool Connected { get; }
      int Index { get; }
      bool Primary { get; }
      CIVM VM { get; }
      IPAddress IPAddress { get; }
      IPAddress ExternalIPAddress { get; }
   }

   /// <summary>
   /// When and how one VM of a vApp is started and stopped with the vApp.
   /// </summary>
   public interface CIVAppStartRule : CIObjectCore
   {
      string VMName { get; }
      CIVM VM { get; }
      /// <summary>
      /// Group and both delays are ushort, so each ranges from 0 to 65535. The longest delay that
      /// can be held is 65535 seconds, about 18.2 hours.
      /// </summary>
      ushort Group { get; }
      CIVMStartAction StartAction { get; }
      ushort StartDelaySeconds { get; }
      CIVMStopAction StopAction { get; }
      ushort StopDelaySeconds { get; }
      CIVApp VApp { get; }
   }

   /// <summary>
   /// The properties a Search-Cloud query returned for one object.
   /// </summary>
   public interface CISearchResult : CIObjectCore
   {
   }

   #endregion
}
