// Name wrappers of the cloud object types given by name to cmdlet parameters (ObnArgumentTransformation): each knows only
// the name; the cmdlet layer replaces it with the objects of that name before any other member is read.
using System;
using System.Collections.Generic;
using System.Net;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    /// <summary>
    /// Every member of ProviderVdc and of the interfaces it brings in is implemented explicitly, so
    /// none of them shows on a StringWrapperProviderVdc variable. They are reached only after a
    /// cast to the interface type, and among them only Name depends on the constructor argument.
    /// </summary>
    public class StringWrapperProviderVdc : StringWrapperImpl, ProviderVdc
    {
        /// <summary>
        /// Hands the string to StringWrapperImpl; this class adds no fields of its own, and the
        /// same holds for every wrapper constructor below.
        /// </summary>
        public StringWrapperProviderVdc(string str) : base(str) {}

        /// <summary>
        /// All capacity figures return null, not zero, so a caller can tell a wrapper from a
        /// provider VDC that truly uses 0 GB; Status and Enabled are null for the same reason.
        /// </summary>
        decimal? ProviderVdc.StorageUsedGB { get { return default; } }
        decimal? ProviderVdc.StorageOverheadGB { get { return default; } }
        decimal? ProviderVdc.StorageTotalGB { get { return default; } }
        decimal? ProviderVdc.StorageAllocatedGB { get { return default; } }
        ProviderVdcStatus? ProviderVdc.Status { get { return default; } }
        decimal? ProviderVdc.MemoryUsedGB { get { return default; } }
        decimal? ProviderVdc.MemoryOverheadGB { get { return default; } }
        decimal? ProviderVdc.MemoryTotalGB { get { return default; } }
        decimal? ProviderVdc.MemoryAllocatedGB { get { return default; } }
        bool? ProviderVdc.Enabled { get { return default; } }
        VMVersion ProviderVdc.HighestSupportedHardwareVersion { get { return default; } }
        double? ProviderVdc.CpuUsedGHz { get { return default; } }
        double? ProviderVdc.CpuOverheadGHz { get { return default; } }
        double? ProviderVdc.CpuTotalGHz { get { return default; } }
        double? ProviderVdc.CpuAllocatedGHz { get { return default; } }
        object ProviderVdc.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        /// <summary>
        /// Uid, Id and Href are all null here and in every wrapper below, so a wrapper never
        /// matches a real object when compared by identifier; the name is the only key it carries.
        /// </summary>
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        /// <summary>
        /// Returns the String member inherited from StringWrapperImpl, the one value tied to the
        /// constructor argument; each Name implementation below does the same.
        /// </summary>
        string NamedObject.Name { get { return String; } }
        /// <summary>
        /// Both related-object conversions return null rather than an empty sequence, so a caller
        /// that enumerates the result with foreach must test for null first or it throws
        /// NullReferenceException.
        /// </summary>
        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore> DatastoreRelatedObject.ToDatastore() { return null; }
        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool> ResourcePoolRelatedObject.ToResourcePool() { return null; }
    }

    /// <summary>
    /// Follows the StringWrapperProviderVdc pattern: explicit implementations that return defaults,
    /// with Name as the only member backed by the wrapped string.
    /// </summary>
    public class StringWrapperOrgVdc : StringWrapperImpl, OrgVdc
    {
        public StringWrapperOrgVdc(string str) : base(str) {}

        /// <summary>
        /// AllocationModel is a non-nullable enum, so it yields the member whose underlying value
        /// is 0 instead of null, and cannot show that nothing was loaded.
        /// </summary>
        OrgVdcAllocationModel OrgVdc.AllocationModel { get { return default; } }
        bool? OrgVdc.Enabled { get { return default; } }
        /// <summary>
        /// Linked objects such as ProviderVdc, Org and NetworkPool are null, not further wrappers,
        /// so chained access such as OrgVdc.Org.Name throws NullReferenceException on a wrapper.
        /// </summary>
        ProviderVdc OrgVdc.ProviderVdc { get { return default; } }
        Org OrgVdc.Org { get { return default; } }
        double? OrgVdc.CpuUsedGhz { get { return default; } }
        double? OrgVdc.CpuLimitGhz { get { return default; } }
        double? OrgVdc.CpuAllocationGhz { get { return default; } }
        double? OrgVdc.CpuOverheadGhz { get { return default; } }
        decimal? OrgVdc.MemoryUsedGB { get { return default; } }
        decimal? OrgVdc.MemoryLimitGB { get { return default; } }
        decimal? OrgVdc.MemoryAllocationGB { get { return default; } }
        decimal? OrgVdc.MemoryOverheadGB { get { return default; } }
        decimal? OrgVdc.StorageUsedGB { get { return default; } }
        decimal? OrgVdc.StorageLimitGB { get { return default; } }
        decimal? OrgVdc.StorageAllocationGB { get { return default; } }
        decimal? OrgVdc.StorageOverheadGB { get { return default; } }
        /// <summary>
        /// Counts and percentages are nullable, so they are null rather than 0.
        /// </summary>
        int? OrgVdc.VAppCount { get { return default; } }
        OrgVdcStatus? OrgVdc.Status { get { return default; } }
        NetworkPool OrgVdc.NetworkPool { get { return default; } }
        int? OrgVdc.NetworkMaxCount { get { return default; } }
        int? OrgVdc.VMMaxCount { get { return default; } }
        int? OrgVdc.NicMaxCount { get { return default; } }
        int? OrgVdc.MemoryGuaranteedPercent { get { return default; } }
        int? OrgVdc.CpuGuaranteedPercent { get { return default; } }
        long? OrgVdc.VMCpuCoreMHz { get { return default; } }
        bool? OrgVdc.ThinProvisioned { get { return default; } }
        bool? OrgVdc.UseFastProvisioning { get { return default; } }
        object OrgVdc.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    /// <summary>
    /// Implements only the shared identity members: Name from the wrapped string, the rest null.
    /// </summary>
    public class StringWrapperNetworkPool : StringWrapperImpl, NetworkPool
    {
        public StringWrapperNetworkPool(string str) : base(str) {}

        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperOrgNetwork : StringWrapperImpl, OrgNetwork
    {
        public StringWrapperOrgNetwork(string str) : base(str) {}

        object OrgNetwork.ExtensionData { get { return default; } }
        /// <summary>
        /// The address properties are IPAddress references and return null; Netmask and DnsSuffix
        /// are null strings.
        /// </summary>
        IPAddress OrgNetwork.Gateway { get { return default; } }
        IPAddress OrgNetwork.PrimaryDns { get { return default; } }
        IPAddress OrgNetwork.SecondaryDns { get { return default; } }
        string OrgNetwork.Netmask { get { return default; } }
        string OrgNetwork.DnsSuffix { get { return default; } }
        IPRangeList OrgNetwork.StaticIPPool { get { return default; } }
        Org OrgNetwork.Org { get { return default; } }
        ExternalNetwork OrgNetwork.ExternalNetwork { get { return default; } }
        NetworkPool OrgNetwork.NetworkPool { get { return default; } }
        /// <summary>
        /// NetworkType is a non-nullable enum and returns its zero-valued member.
        /// </summary>
        OrgNetworkType OrgNetwork.NetworkType { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
        /// <summary>
        /// ToVirtualPortGroup returns null, not an empty sequence; test it before enumerating.
        /// </summary>
        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> VirtualPortGroupRelatedObject.ToVirtualPortGroup() { return null; }
    }

    public class StringWrapperCatalog : StringWrapperImpl, Catalog
    {
        public StringWrapperCatalog(string str) : base(str) {}

        /// <summary>
        /// Unlike the VDC wrappers, most Catalog members are non-nullable: Published and Shared
        /// give false, the counts give 0 and Created gives DateTime.MinValue, values a real empty,
        /// unpublished catalog could also have.
        /// </summary>
        bool Catalog.Published { get { return default; } }
        bool Catalog.Shared { get { return default; } }
        DateTime Catalog.Created { get { return default; } }
        Org Catalog.Org { get { return default; } }
        CIUser Catalog.Owner { get { return default; } }
        int Catalog.VAppTemplateCount { get { return default; } }
        int Catalog.MediaCount { get { return default; } }
        object Catalog.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperCIVApp : StringWrapperImpl, CIVApp
    {
        public StringWrapperCIVApp(string str) : base(str) {}

        object CIVApp.ExtensionData { get { return default; } }
        bool? CIVApp.Enabled { get { return default; } }
        /// <summary>
        /// Status is a non-nullable enum and returns its zero-valued member, while the sizing and
        /// lease values beside it are nullable and return null.
        /// </summary>
        CIVAppStatus CIVApp.Status { get { return default; } }
        decimal? CIVApp.SizeGB { get { return default; } }
        /// <summary>
        /// CpuCount is a nullable double here, whereas the CIVM wrapper's CpuCount is a
        /// non-nullable int that returns 0.
        /// </summary>
        double? CIVApp.CpuCount { get { return default; } }
        decimal? CIVApp.MemoryAllocationMB { get { return default; } }
        decimal? CIVApp.MemoryAllocationGB { get { return default; } }
        bool? CIVApp.InMaintenanceMode { get { return default; } }
        CIUser CIVApp.Owner { get { return default; } }
        Org CIVApp.Org { get { return default; } }
        bool? CIVApp.Shared { get { return default; } }
        TimeSpan? CIVApp.StorageLease { get { return default; } }
        TimeSpan? CIVApp.RuntimeLease { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperCIVAppTemplate : StringWrapperImpl, CIVAppTemplate
    {
        public StringWrapperCIVAppTemplate(string str) : base(str) {}

        object CIVAppTemplate.ExtensionData { get { return default; } }
        CIVAppStatus CIVAppTemplate.Status { get { return default; } }
        /// <summary>
        /// Published, IsGoldMaster and CustomizeOnInstantiate give false, StorageUsedGB gives 0 and
        /// Created gives DateTime.MinValue; among the plain values only StorageLease is null.
        /// </summary>
        bool CIVAppTemplate.Published { get { return default; } }
        bool CIVAppTemplate.IsGoldMaster { get { return default; } }
        DateTime CIVAppTemplate.Created { get { return default; } }
        decimal CIVAppTemplate.StorageUsedGB { get { return default; } }
        /// <summary>
        /// Catalog, Owner and OrgVdc are null rather than wrappers of their own.
        /// </summary>
        Catalog CIVAppTemplate.Catalog { get { return default; } }
        CIUser CIVAppTemplate.Owner { get { return default; } }
        OrgVdc CIVAppTemplate.OrgVdc { get { return default; } }
        bool CIVAppTemplate.CustomizeOnInstantiate { get { return default; } }
        TimeSpan? CIVAppTemplate.StorageLease { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperCIVM : StringWrapperImpl, CIVM
    {
        public StringWrapperCIVM(string str) : base(str) {}

        object CIVM.ExtensionData { get { return default; } }
        CIVAppStatus CIVM.Status { get { return default; } }
        /// <summary>
        /// Deleted is false and CpuCount, MemoryMB and MemoryGB are 0, so arithmetic on these
        /// values runs without error but works on zeros.
        /// </summary>
        bool CIVM.Deleted { get { return default; } }
        string CIVM.GuestOsFullName { get { return default; } }
        int CIVM.CpuCount { get { return default; } }
        decimal CIVM.MemoryMB { get { return default; } }
        decimal CIVM.MemoryGB { get { return default; } }
        VMVersion CIVM.VMVersion { get { return default; } }
        Org CIVM.Org { get { return default; } }
        OrgVdc CIVM.OrgVdc { get { return default; } }
        CIVApp CIVM.VApp { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
        /// <summary>
        /// ToVirtualMachine returns null; a pipeline that enumerates it must check first.
        /// </summary>
        IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine> VmRelatedObject.ToVirtualMachine() { return null; }
    }

    public class StringWrapperCIUser : StringWrapperImpl, CIUser
    {
        public StringWrapperCIUser(string str) : base(str) {}

        int? CIUser.StoredVMQuota { get { return default; } }
        int? CIUser.StoredVMCount { get { return default; } }
        string CIUser.IM { get { return default; } }
        int? CIUser.DeployedVMQuota { get { return default; } }
        int? CIUser.DeployedVMCount { get { return default; } }
        string CIUser.Phone { get { return default; } }
        Org CIUser.Org { get { return default; } }
        string CIUser.LdapName { get { return default; } }
        /// <summary>
        /// The flags Locked, HasGroupRole, External and Enabled are non-nullable and give false,
        /// while IsLDapUser and the quota and count values are nullable and give null.
        /// </summary>
        bool CIUser.Locked { get { return default; } }
        bool? CIUser.IsLDapUser { get { return default; } }
        bool CIUser.HasGroupRole { get { return default; } }
        bool CIUser.External { get { return default; } }
        bool CIUser.Enabled { get { return default; } }
        string CIUser.FullName { get { return default; } }
        string CIUser.Email { get { return default; } }
        object CIUser.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperCIRole : StringWrapperImpl, CIRole
    {
        public StringWrapperCIRole(string str) : base(str) {}

        bool CIRole.ReadOnly { get { return default; } }
        /// <summary>
        /// ReadOnly gives false and Rights gives a null array rather than an empty one, so reading
        /// Rights.Length throws on a wrapper.
        /// </summary>
        CIRight[] CIRole.Rights { get { return default; } }
        object CIRole.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    /// <summary>
    /// Media carries only the identity members: Name from the wrapped string, the others null.
    /// </summary>
    public class StringWrapperMedia : StringWrapperImpl, Media
    {
        public StringWrapperMedia(string str) : base(str) {}

        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }

    public class StringWrapperCIVAppNetwork : StringWrapperImpl, CIVAppNetwork
    {
        public StringWrapperCIVAppNetwork(string str) : base(str) {}

        IPAddress CIVAppNetwork.Gateway { get { return default; } }
        IPAddress CIVAppNetwork.PrimaryDns { get { return default; } }
        IPAddress CIVAppNetwork.SecondaryDns { get { return default; } }
        /// <summary>
        /// Netmask is an IPAddress here, unlike OrgNetwork where it is a string; both return null.
        /// </summary>
        IPAddress CIVAppNetwork.Netmask { get { return default; } }
        string CIVAppNetwork.DnsSuffix { get { return default; } }
        CIVAppNetworkConnectionType CIVAppNetwork.ConnectionType { get { return default; } }
        /// <summary>
        /// NatEnabled and FirewallEnabled give false, which a caller cannot tell apart from a
        /// network with both turned off.
        /// </summary>
        bool CIVAppNetwork.NatEnabled { get { return default; } }
        bool CIVAppNetwork.FirewallEnabled { get { return default; } }
        /// <summary>
        /// ParentOrgNetwork and VApp are null, so following them from a wrapper throws.
        /// </summary>
        OrgNetwork CIVAppNetwork.ParentOrgNetwork { get { return default; } }
        CIVApp CIVAppNetwork.VApp { get { return default; } }
        IPRangeList CIVAppNetwork.StaticIPPool { get { return default; } }
        object CIVAppNetwork.ExtensionData { get { return default; } }
        string CIObject.Href { get { return default; } }
        string CIObject.Description { get { return default; } }
        string VIObjectCore.Uid { get { return default; } }
        string VIObject.Id { get { return default; } }
        string NamedObject.Name { get { return String; } }
    }
}
