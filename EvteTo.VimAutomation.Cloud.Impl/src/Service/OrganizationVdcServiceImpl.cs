using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using Task = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using Util10Ps = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using V1 = EvteTo.VimAutomation.Cloud.Types.V1;

    internal class OrganizationVdcServiceImpl : BaseServiceImpl, OrganizationVdcService
    {
        #region Constants

        private const string MBUnits = "MB";

        private const string MHzUnits = "MHz";

        private const long DefaultAllocationMB = 0;

        private const long DefaultAllocationMHz = 0;

        private const long UnlimitedAllocation = 0;

        private const double DefaultResourceGuaranteedMemory = 1;

        private const double DefaultResourceGuaranteedCpu = 0;

        private const int DefaultVmQuota = 100;

        private const int DefaultNetworkQuota = 1024;

        private const int DefaultNicQuota = 0;

        private static readonly string NonSystemVdcFilter = QueryUtil.BuildQueryFilter("isSystemVdc", "false");

        #endregion

        #region Class members

        private static Predicate<Views.Task> GetManageOrgVdcTask = (task) => "vdcCreateVdc".Equals(task.OperationName, StringComparison.OrdinalIgnoreCase);

        #endregion

        #region Ctor

        /// <summary>
        /// Base constructor.
        /// </summary>
        public OrganizationVdcServiceImpl(CIClientImpl client) : base(client) { }

        #endregion

        #region Public methods

        /// <summary>
        /// This method only creates an in memory object of type IOrganizationVdc with the 
        /// specified strings as values for its id and name properties.
        /// </summary>
        /// <param name="id">IOrganizationVdc Id</param>
        /// <param name="name">IOrganizationVdc Name</param>
        /// <returns>IOrganizationVdc</returns>
        public V1.OrgVdc CreateOrganizationVdc(string id, string name)
        {
            return new OrgVdcImpl(id, name, Client);
        }

        /// <summary>
        /// Gets a list of virtual data center objects.
        /// </summary>
        /// <param name="nameFilter">An array of names used to filter the search.</param>
        /// <param name="organizationFilter">An array of organizations that this virtual data center belongs to.</param>
        /// <param name="providerVdcFilter">An array of provider virtual data centers that backup this organization virtual data center.</param>
        /// <returns>A list of OrganizationVdc objects.</returns>
        public IEnumerable<OrgVdcInterop> GetOrganizationVdc(string[] nameFilter, IList<OrgInterop> organizationFilter, IList<ProviderVdcInterop> providerVdcFilter)
        {
            return GetOrganizationVdc(null, nameFilter, organizationFilter, providerVdcFilter);
        }

        /// <summary>
        /// Gets a list of virtual data center objects.
        /// </summary>
        /// <param name="idFilter">An array of ids used to filter the search.</param>
        /// <returns>A list of OrganizationVdc objects.</returns>
        public IEnumerable<OrgVdcInterop> GetOrganizationVdc(string[] idFilter)
        {
            return GetOrganizationVdc(idFilter, null, null, null);
        }

        /// <summary>
        /// This is a lazy iterator, so nothing is fetched until the caller enumerates. Sysadmins
        /// get admin records, which carry org and provider VDC ids. Other users get org records,
        /// which carry only the org name, so the provider VDC filter is never applied for them.
        /// </summary>
        private IEnumerable<OrgVdcInterop> GetOrganizationVdc(string[] idFilter, string[] nameFilter, IList<OrgInterop> organizationFilter, IList<ProviderVdcInterop> providerVdcFilter)
        {
            var filters = new VdcFilterPredicate(nameFilter, organizationFilter, providerVdcFilter);

            if (IsSysAdmin)
            {
                // The view level is null for admin records, so views are fetched at the service
                // default level.
                var adminRecords = GetOrgVdcRecords<QueryResultAdminVdcRecord, AdminVdc>(idFilter, nameFilter, null);
                foreach (var adminRecord in adminRecords)
                {
                    // A record whose view cannot be read because of an access violation is built
                    // as null by BuildVdcFromQueryRecord and is still yielded, so callers may see
                    // null elements.
                    if (filters.AdminVdcMatchesFilters(adminRecord))
                    {
                        // If user is a provider administrator, create a provider administrator specific OrganizationVdc object.
                        var vdc = BuildVdcFromQueryRecord(adminRecord);
                        yield return vdc;
                    }
                }
            }
            else
            {
                var orgVdcRecords = GetOrgVdcRecords<QueryResultOrgVdcRecord, Vdc>(idFilter, nameFilter, CIViewLevel.All);
                foreach (var orgVdcRecord in orgVdcRecords)
                {
                    if (filters.OrgVdcMatchesFilters(orgVdcRecord))
                    {
                        var vdc = BuildVdcFromQueryRecord(orgVdcRecord);
                        yield return vdc;
                    }
                }
            }
        }

        private class VdcFilterPredicate
        {
            private readonly IList<string> _nameFilter;
            private readonly IList<OrgInterop> _organizationFilter;
            private readonly IList<ProviderVdcInterop> _providerVdcFilter;

            public VdcFilterPredicate(IList<string> nameFilter, IList<OrgInterop> organizationFilter, IList<ProviderVdcInterop> providerVdcFilter)
            {
                _nameFilter = nameFilter;
                _organizationFilter = organizationFilter;
                _providerVdcFilter = providerVdcFilter;
            }

            /// <summary>
            /// The checks run in order: name, then organization by Id, then provider VDC by Id,
            /// each compared case-insensitively. An empty or null filter list matches everything.
            /// Each later check runs only if the earlier one passed, so a name miss returns false.
            /// </summary>
            public bool AdminVdcMatchesFilters(QueryResultAdminVdcRecord adminVdcRecord)
            {
                // Filter by name
                var matchedName = CommonUtil.IsEmpty(_nameFilter) || Util10Ps.MatchAny(_nameFilter, adminVdcRecord.Name);

                var organizationFilterMatched = false;
                // Filter by organization.
                if (matchedName)
                {
                    if (CommonUtil.IsEmpty(_organizationFilter))
                    {
                        organizationFilterMatched = true;
                    }
                    else
                    {
                        // The loop stops at the first matching organization.
                        for (var i = 0; i < _organizationFilter.Count && (!organizationFilterMatched); i++)
                        {
                            if (String.Compare(adminVdcRecord.Org, _organizationFilter[i].Id, true) == 0)
                            {
                                organizationFilterMatched = true;
                            }
                        }
                    }
                }

                var providerVdcFilterMatched = false;
                // Filter by provider vdc only if organization matched.
                if (organizationFilterMatched)
                {
                    if (CommonUtil.IsEmpty(_providerVdcFilter))
                    {
                        providerVdcFilterMatched = true;
                    }
                    else
                    {
                        for (var i = 0; i < _providerVdcFilter.Count && (!providerVdcFilterMatched); i++)
                        {
                            if (String.Compare(adminVdcRecord.ProviderVdc, _providerVdcFilter[i].Id, true) == 0)
                            {
                                providerVdcFilterMatched = true;
                            }
                        }
                    }
                }

                return providerVdcFilterMatched;
            }

            /// <summary>
            /// Org records have no org id, so organizations are matched by Name,
            /// case-insensitively. The provider VDC filter is never applied on this path.
            /// </summary>
            public bool OrgVdcMatchesFilters(QueryResultOrgVdcRecord orgVdcRecord)
            {
                // Filter by name
                var matchedName = CommonUtil.IsEmpty(_nameFilter) || Util10Ps.MatchAny(_nameFilter, orgVdcRecord.Name);

                var organizationFilterMatched = false;
                // Filter by organization.
                if (matchedName)
                {
                    if (CommonUtil.IsEmpty(_organizationFilter))
                    {
                        organizationFilterMatched = true;
                    }
                    else
                    {
                        for (var i = 0; i < _organizationFilter.Count && (!organizationFilterMatched); i++)
                        {
                            if (String.Compare(orgVdcRecord.OrgName, _organizationFilter[i].Name, true) == 0)
                            {
                                organizationFilterMatched = true;
                            }
                        }
                    }
                }

                return organizationFilterMatched;
            }
        }

        private IEnumerable<TResultRecord> GetOrgVdcRecords<TResultRecord, TVdcView>(string[] idFilter, string[] nameFilter, CIViewLevel? viewLevel)
            where TResultRecord : QueryResultRecord
            where TVdcView : Vdc
        {
            // An id filter takes precedence, and the name filter is then ignored at query time.
            // The name filter is still checked later, by VdcFilterPredicate.
            if (!CommonUtil.IsEmpty(idFilter))
                return GetOrgVdcById<TResultRecord, TVdcView>(idFilter, viewLevel);
            // Every query path adds the non-system filter, so system VDCs are never returned.
            return CommonUtil.IsEmpty(nameFilter)
                       ? Client.QueryService.GetIdRecords<TResultRecord>(NonSystemVdcFilter)
                       : Client.QueryService.GetIdRecordsByWildcardNames<TResultRecord>(nameFilter, NonSystemVdcFilter);
        }

        private IEnumerable<TResultRecord> GetOrgVdcById<TResultRecord, TVdcView>(string[] ids, CIViewLevel? viewLevel)
            where TResultRecord : QueryResultRecord
            where TVdcView : Vdc
        {
            var names = new List<string>();
            foreach (TVdcView vdc in Client.ViewService.GetCiView(ids, viewLevel))
            {
                names.Add(vdc.Name);
            }
            // If no id resolves to a view, nothing is queried and the sequence is empty. Without
            // this guard, an empty name list would be appended to the filter and the query would
            // widen.
            if (names.Count > 0)
            {
                var query = QueryUtil.AppendQueryFilter(NonSystemVdcFilter, "name", names);
                foreach (var record in Client.QueryService.GetIdRecords<TResultRecord>(query))
                {
                    // The ids are first resolved to names, because the query service filters by
                    // name, not id. Name matches can return other VDCs that share a name, so only
                    // records whose Id is one of the requested ids are kept. The comparison is
                    // exact and case-sensitive.
                    if (Array.Exists(ids, id => id == record.Id))
                    {
                        yield return record;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns null when the view read throws an access violation. Any other CIException is not
        /// swallowed, assuming SkipAccessViolationException rethrows. The org is always the
        /// connected user's own org, because org users cannot look up other orgs, and provider VDC
        /// and network pool are left null.
        /// </summary>
        private OrgVdcInterop BuildVdcFromQueryRecord(QueryResultOrgVdcRecord orgVdcRecord)
        {
            OrgVdcInterop vdc = null;

            // Get any users org object
            var connectedOrg = Client.OrganizationService.GetOrganization(
                orgId: Client.ConnectivityService.ConnectedOrgId,
                name: Client.ConnectivityService.Org);

            try
            {
                // retrieve orgVdc view
                var vdcView = (Vdc)Client.ConnectivityService.ViewClient.GetView(orgVdcRecord.Id, CIViewLevel.All);

                // build vdc object
                vdc = new OrgVdcImpl(
                    id: orgVdcRecord.Id,
                    name: orgVdcRecord.Name,
                    description: vdcView.Description,
                    href: vdcView.Href,
                    type: orgVdcRecord.Type,
                    client: Client,
                    allocationModel: EnumConvertionUtil.ConvertToCloudOrganizationVdcAllocationModel(vdcView.AllocationModel),
                    isEnabled: orgVdcRecord.IsEnabled,
                    providerVdc: null,
                    org: connectedOrg,
                    cpuUsedGhz: UnitConverter.ConvertMhzToGhz(orgVdcRecord.CpuUsedMhz),
                    cpuLimitGhz: UnitConverter.ConvertMhzToGhz(orgVdcRecord.CpuLimitMhz),
                    cpuAllocationGhz: UnitConverter.ConvertMhzToGhz(orgVdcRecord.CpuAllocationMhz),
                    cpuOverheadGhz: UnitConverter.ConvertMhzToGhz(vdcView.ComputeCapacity.Cpu.Overhead),
                    memoryUsedGB: UnitConverter.ConvertMBToGB(orgVdcRecord.MemoryUsedMB) ?? -1,
                    memoryLimitGB: UnitConverter.ConvertMBToGB(orgVdcRecord.MemoryLimitMB) ?? -1,
                    memoryAllocationGB: UnitConverter.ConvertMBToGB(orgVdcRecord.MemoryAllocationMB) ?? -1,
                    memoryOverheadGB: UnitConverter.ConvertMBToGB(vdcView.ComputeCapacity.Memory.Overhead) ?? -1,
                    storageUsedGB: UnitConverter.ConvertMBToGB(orgVdcRecord.StorageUsedMB) ?? -1,
                    storageLimitGB: UnitConverter.ConvertMBToGB(orgVdcRecord.StorageLimitMB) ?? -1,
                    storageAllocationGB: UnitConverter.ConvertMBToGB(orgVdcRecord.StorageAllocationMB) ?? -1,
                    storageOverheadGB: UnitConverter.ConvertMBToGB(vdcView.StorageCapacity.Overhead) ?? -1,
                    vAppCount: orgVdcRecord.NumberOfVApps,
                    status: (V1.OrgVdcStatus?)vdcView.Status,
                    view: vdcView,
                    networkPool: null,
                    networkMaxCount: vdcView.NetworkQuota == UnlimitedAllocation ? default(int?) : vdcView.NetworkQuota,
                    vmMaxCount: (vdcView.VmQuota == UnlimitedAllocation) ? default(int?) : vdcView.VmQuota,
                    nicMaxCount: vdcView.NicQuota == UnlimitedAllocation ? default(int?) : vdcView.NicQuota);
            }
            catch (V1.CIException cie)
            {
                ExceptionUtil.SkipAccessViolationException(cie);
            }

            return vdc;
        }

        /// <summary>
        /// This is the admin counterpart of the method above. It also resolves the org, the
        /// provider VDC and the network pool. It returns null only on an access violation.
        /// </summary>
        private OrgVdcInterop BuildVdcFromQueryRecord(QueryResultAdminVdcRecord adminVdcRecord)
        {
            OrgVdcInterop vdc = null;

            try
            {
                // retrieve orgVdc view
                var adminVdcView = (AdminVdc)Client.ConnectivityService.ViewClient.GetView(adminVdcRecord.Id, typeof(AdminVdc));

                var org = Client.OrganizationService.GetOrganization(adminVdcRecord.Org, adminVdcRecord.OrgName);
                var providerVdc = new ProviderVdcImpl(
                    id: adminVdcRecord.ProviderVdc,
                    name: adminVdcRecord.ProviderVdcName,
                    client: Client);

                V1.NetworkPool networkPool = null;
                // The network pool is optional, so with no reference it stays null instead of
                // failing.
                if (adminVdcView.NetworkPoolReference != null)
                {
                    networkPool = new NetworkPoolImpl(
                        id: adminVdcRecord.NetworkPool,
                        name: adminVdcView.NetworkPoolReference.Name,
                        client: Client);
                }

                // build vdc object
                vdc = new OrgVdcImpl(
                    id: adminVdcRecord.Id,
                    name: adminVdcRecord.Name,
                    description: adminVdcView.Description,
                    href: adminVdcView.Href,
                    type: adminVdcRecord.Type,
                    client: Client,
                    allocationModel: EnumConvertionUtil.ConvertToCloudOrganizationVdcAllocationModel(adminVdcView.AllocationModel),
                    isEnabled: adminVdcRecord.IsEnabled,
                    providerVdc: providerVdc,
                    org: org,
                    cpuUsedGhz: UnitConverter.ConvertMhzToGhz(adminVdcRecord.CpuUsedMhz),
                    cpuLimitGhz: UnitConverter.ConvertMhzToGhz(adminVdcRecord.CpuLimitMhz),
                    cpuAllocationGhz: UnitConverter.ConvertMhzToGhz(adminVdcRecord.CpuAllocationMhz),
                    cpuOverheadGhz: UnitConverter.ConvertMhzToGhz(adminVdcView.ComputeCapacity.Cpu.Overhead),
                    memoryUsedGB: UnitConverter.ConvertMBToGB(adminVdcRecord.MemoryUsedMB) ?? -1,
                    memoryLimitGB: UnitConverter.ConvertMBToGB(adminVdcRecord.MemoryLimitMB) ?? -1,
                    memoryAllocationGB: UnitConverter.ConvertMBToGB(adminVdcRecord.MemoryAllocationMB) ?? -1,
                    memoryOverheadGB: UnitConverter.ConvertMBToGB(adminVdcView.ComputeCapacity.Memory.Overhead) ?? -1,
                    storageUsedGB: UnitConverter.ConvertMBToGB(adminVdcRecord.StorageUsedMB) ?? -1,
                    storageLimitGB: UnitConverter.ConvertMBToGB(adminVdcRecord.StorageLimitMB) ?? -1,
                    storageAllocationGB: UnitConverter.ConvertMBToGB(adminVdcRecord.StorageAllocationMB) ?? -1,
                    storageOverheadGB: UnitConverter.ConvertMBToGB(adminVdcView.StorageCapacity.Overhead) ?? -1,
                    vAppCount: adminVdcRecord.NumberOfVApps,
                    status: EnumConvertionUtil.ConvertToCloudOrganizationVdcStatus(adminVdcRecord.Status),
                    view: adminVdcView,
                    networkPool: networkPool,
                    networkMaxCount: adminVdcView.NetworkQuota == UnlimitedAllocation ? default(int?) : adminVdcView.NetworkQuota,
                    vmMaxCount: (adminVdcView.VmQuota == UnlimitedAllocation) ? default(int?) : adminVdcView.VmQuota,
                    nicMaxCount: adminVdcView.NicQuota == UnlimitedAllocation ? default(int?) : adminVdcView.NicQuota,
                    resourceGuaranteedMemory: adminVdcView.ResourceGuaranteedMemory == null ? (int?)null : (int)(adminVdcView.ResourceGuaranteedMemory.GetValueOrDefault() * 100),
                    resourceGuaranteedCpu: adminVdcView.ResourceGuaranteedCpu == null ? (int?)null : (int)(adminVdcView.ResourceGuaranteedCpu.GetValueOrDefault() * 100),
                    vmCpuCoreMhz: adminVdcView.VCpuInMhz,
                    thinProvisioned: adminVdcView.IsThinProvision,
                    useFastProvisioning: adminVdcView.UsesFastProvisioning);
            }
            catch (V1.CIException cie)
            {
                ExceptionUtil.SkipAccessViolationException(cie);
            }

            return vdc;
        }

        /// <summary>
        /// Creates a new AllocationPool type virtual data center.
        /// </summary>
        /// <param name="name">The name of the virtual data center being created.</param>
        /// <param name="cpuAllocationGHz">Allocation of processing capacity in GHz being guaranteed. .NET Float for runtime.</param>
        /// <param name="description">The description of the virtual data center being created.</param>
        /// <param name="memoryAllocationGB">Allocation of physical memory capacity in Gigabytes being guaranteed. .NET Float for runtime.</param>
        /// <param name="networkPool">The network pool for this virtual data center.</param>
        /// <param name="org">The organization in which the virtual data center is being created.</param>
        /// <param name="providerVdc">The provider virtual data center that backs this organization virtual data center.</param>
        /// <param name="storageAllocationGB">The storage capacity in gigabytes allocated and guaranteed to this virtual data center.</param>
        /// <returns>An instance of the Task class representing the asynchronous object of creating a new organization virtual data center.</returns>
        public Task NewAllocationPoolVdc(string name, double cpuAllocationGHz,
            string description, decimal memoryAllocationGB, NetworkPoolInterop networkPool,
            OrgInterop org, ProviderVdcInterop providerVdc, decimal storageAllocationGB)
        {
            var storageMb = UnitConverter.ConvertGBToMB(storageAllocationGB);
            // GHz to MHz, truncated toward zero. For example, 2.5 GHz becomes 2500 MHz, and 0.0015
            // GHz becomes 1 MHz.
            var cpuMhz = (long) (cpuAllocationGHz*1000);
            var memoryMb = UnitConverter.ConvertGBToMB(memoryAllocationGB);

            // Memory is fully guaranteed (fraction 1) and CPU not at all (fraction 0), because
            // these are the defaults for the allocation pool model.
            var orgVdc = new AdminVdc
                {
                    AllocationModel = EnumConvertionUtil.ConvertToApiString(V1.OrgVdcAllocationModel.AllocationPool),
                    StorageCapacity = GetCapacityMB(storageMb),
                    ComputeCapacity = new ComputeCapacity
                        {
                            Cpu = GetCapacityMHz(cpuMhz),
                            Memory = GetCapacityMB(memoryMb)
                        },
                    ResourceGuaranteedMemory = DefaultResourceGuaranteedMemory,
                    ResourceGuaranteedCpu = DefaultResourceGuaranteedCpu,
                };

            return NewOrgVdc(name, description, networkPool, org, providerVdc, orgVdc);
        }

        /// <summary>
        /// Creates a new PayAsYouGo/On-demand type virtual data center.
        /// </summary>
        /// <param name="name">The name of the virtual data center being created.</param>
        /// <param name="description">The description of the virtual data center being created.</param>
        /// <param name="networkPool">The network pool for this virtual data center.</param>
        /// <param name="org">The organization in which the virtual data center is being created.</param>
        /// <param name="providerVdc">The provider virtual data center that backs this organization virtual data center.</param>
        /// <param name="storageAllocationGB">The storage capacity in gigabytes allocated and guaranteed to this virtual data center.</param>
        /// <param name="vmCpuCoreMHz">CPU speed in mhz per CPU core, to be seen and used inside the vm.</param>
        /// <returns>An instance of the Task class representing the asynchronous object of creating a new organization virtual data center.</returns>
        public Task NewPayAsYouGoVdc(string name, string description, NetworkPoolInterop networkPool,
            OrgInterop org, ProviderVdcInterop providerVdc, decimal? storageAllocationGB, long vmCpuCoreMHz)
        {
            // Pay-as-you-go has no fixed compute pool, so CPU and memory are sent as 0. Only the
            // per-vCPU speed and the guarantees matter.
            var orgVdc = new AdminVdc
            {
                AllocationModel = EnumConvertionUtil.ConvertToApiString(V1.OrgVdcAllocationModel.PayAsYouGo),
                ComputeCapacity = new ComputeCapacity
                    {
                        Cpu = GetCapacityMHz(DefaultAllocationMHz),
                        Memory = GetCapacityMB(DefaultAllocationMB)
                    },
                VCpuInMhz = vmCpuCoreMHz,
                ResourceGuaranteedMemory = DefaultResourceGuaranteedMemory,
                ResourceGuaranteedCpu = DefaultResourceGuaranteedCpu,

            };

            // If no storage is given, the limit is 0.
            if (storageAllocationGB.HasValue)
            {
                var storageAllocationMB = UnitConverter.ConvertGBToMB(storageAllocationGB.Value);
                orgVdc.StorageCapacity = GetCapacityMB(storageAllocationMB);
            }
            else
            {
                orgVdc.StorageCapacity = GetCapacityMB(DefaultAllocationMB);
            }

            return NewOrgVdc(name, description, networkPool, org, providerVdc, orgVdc);
        }

        /// <summary>
        /// Creates a new ReservationPool type virtual data center.
        /// </summary>
        /// <param name="name">The name of the virtual data center being created.</param>
        /// <param name="cpuAllocationGHz">Allocation of processing capacity in GHz being guaranteed. .NET Float for runtime.</param>
        /// <param name="description">The description of the virtual data center being created.</param>
        /// <param name="memoryAllocationGB">Allocation of physical memory capacity in Gigabytes being guaranteed. .NET Float for runtime.</param>
        /// <param name="networkPool">The network pool for this virtual data center.</param>
        /// <param name="org">The organization in which the virtual data center is being created.</param>
        /// <param name="providerVdc">The provider virtual data center that backs this organization virtual data center.</param>
        /// <param name="storageAllocationGB">The storage capacity in gigabytes allocated and guaranteed to this virtual data center.</param>
        /// <returns>An instance of the Task class representing the asynchronous object of creating a new organization virtual data center.</returns>
        public Task NewReservationPoolVdc(string name, double cpuAllocationGHz,
            string description, decimal memoryAllocationGB, NetworkPoolInterop networkPool,
            OrgInterop org, ProviderVdcInterop providerVdc, decimal storageAllocationGB)
        {
            var storageMb = UnitConverter.ConvertGBToMB(storageAllocationGB);
            var cpuMhz = (long)(cpuAllocationGHz * 1000);
            var memoryMb = UnitConverter.ConvertGBToMB(memoryAllocationGB);

            // The reservation pool model sends no guarantee fractions, so the server applies its
            // own.
            var orgVdc = new AdminVdc
            {
                AllocationModel = EnumConvertionUtil.ConvertToApiString(V1.OrgVdcAllocationModel.ReservationPool),
                StorageCapacity = GetCapacityMB(storageMb),
                ComputeCapacity = new ComputeCapacity
                {
                    Cpu = GetCapacityMHz(cpuMhz),
                    Memory = GetCapacityMB(memoryMb)
                },
            };
            return NewOrgVdc(name, description, networkPool, org, providerVdc, orgVdc);
        }

        /// <summary>
        /// All three creation paths end here. Null org and provider VDC are rejected before the
        /// sysadmin check. The quotas are always set to fixed defaults: unlimited NICs (0), 1024
        /// networks and 100 VMs.
        /// </summary>
        private Task NewOrgVdc(string name, string description,
            NetworkPoolInterop networkPool, OrgInterop org, ProviderVdcInterop providerVdc,
            AdminVdc orgVdc)
        {
            if (org == null) throw new ArgumentNullException("org");
            if (providerVdc == null) throw new ArgumentNullException("providerVdc");

            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrganizationVdcServiceImpl_NewOrgVdcOperationName);

            orgVdc.Name = name;
            orgVdc.Description = description;
            orgVdc.IsEnabled = true;
            orgVdc.IsThinProvision = false;
            orgVdc.UsesFastProvisioning = false;
            orgVdc.NicQuota = DefaultNicQuota;
            orgVdc.NetworkQuota = DefaultNetworkQuota;
            orgVdc.VmQuota = DefaultVmQuota;
            if (networkPool != null)
            {
                var networkPoolHref = GetNetworkPoolHref(networkPool);
                orgVdc.NetworkPoolReference = new Reference(networkPoolHref);
            }
            orgVdc.ProviderVdcReference = new Reference(providerVdc.Href);

            // The VDC is created under the admin view of the org, and a missing org throws an
            // error naming its id.
            var adminOrg = Client.ConnectivityService.ViewClient.GetView<AdminOrg>(org.Href);
            if (adminOrg == null)
                throw new CIEntityNotFoundException(org.Id);

            // create org vdc
            var newVdc = adminOrg.CreateVdc(orgVdc);
            // Prefer the server's own create task when the response carries one, matched by
            // operation name, case-insensitively.
            var task =
                newVdc.Tasks != null && newVdc.Tasks.Task != null
                    ? Array.Find(newVdc.Tasks.Task, GetManageOrgVdcTask)
                    : null;

            if (task != null)
            {
                return Client.TaskService.GetTaskById(task.Id);
            }

            var taskName = Strings.CloudImpl_OrganizationVdcServiceImpl_NewOrgVdcOperationName;
            var description_process = string.Format(Strings.CloudImpl_OrganizationVdcServiceImpl_NewOrgVdcOperation, org.FullName);

            // If no server task is returned, a client-side task wraps the completion. Its callback
            // re-reads the new VDC by id, so the result is the listed VDC object.
            TaskCompletedCallback taskCompletedCallback =
                (task_process, result) =>
                GetOrganizationVdc(new[] { newVdc.Id });
            
            return ClientSideTaskImpl.Run(taskName, description_process, taskCompletedCallback);
        }

        /// <summary>
        /// Limit and Allocated are always set to the same value.
        /// </summary>
        private static CapacityWithUsage GetCapacityMB(long allocationMB)
        {
            var storage = new CapacityWithUsage
                {
                    Limit = allocationMB,
                    Allocated = allocationMB,
                    Units = MBUnits
                };
            return storage;
        }

        private static CapacityWithUsage GetCapacityMHz(long allocationMHz)
        {
            var cpu = new CapacityWithUsage
                {
                    Limit = allocationMHz,
                    Allocated = allocationMHz,
                    Units = MHzUnits
                };
            return cpu;
        }

        /// <summary>
        /// Sets the properties of a virtual data center.
        /// </summary>
        /// <param name="orgVdc">The virtual data center to set.</param>
        /// <param name="cpuAllocationGhz">Allocation of processing capacity in GHz being guaranteed. .NET Float for runtime.</param>
        /// <param name="cpuGuaranteedPercent">Percentage of the CPU allocation which is reserved for this organization.</param>
        /// <param name="description">The user-supplied description of this virtual data center.</param>
        /// <param name="isEnabled">Boolean value that activates (true) or deactivates (false) the virtual data center.</param>
        /// <param name="memoryAllocationGB">Allocation of physical memory capacity in Gigabytes being guaranteed. .NET Float for runtime.</param>
        /// <param name="memoryGuaranteedPercent">Percentage of the memory allocation which is reserved for this organization.</param>
        /// <param name="name">The new name for this virtual data center.</param>
        /// <param name="networkMaxCount">The maximum number of networks this virtual data center can create.</param>
        /// <param name="networkPool">The network pool for this virtual data center.</param>
        /// <param name="nicMaxCount">The maximum number of nics this virtual data center can have.</param>
        /// <param name="storageAllocationGB">Storage capacity in GB being allocated and guaranteed. .NET Float for runtime.</param>
        /// <param name="thinProvisioned">Boolean value which activates (true) or deactivates (false) thin provisioning for this virtual data center.</param>
        /// <param name="useFastProvisioning">Boolean value that activates (true) or deactivates (false) fast provisioning for this virtual data center.</param>
        /// <param name="vmCpuCoreMHz">CPU speed in mhz per CPU core, to be seen and used inside the vm.</param>
        /// <param name="vmMaxCount">The maximum number of virtual machines this virtual data center can have.</param>
        /// <returns>An instance of the Task class representing the asynchronous object of setting the properties of a virtual data center.</returns>
        public Task SetOrgVdc(OrgVdcInterop orgVdc, double? cpuAllocationGhz, int? cpuGuaranteedPercent,
            string description, bool descriptionSpecified, bool? isEnabled, decimal? memoryAllocationGB,
            int? memoryGuaranteedPercent, string name, int? networkMaxCount, bool networkMaxCountSpecified,
            NetworkPoolInterop networkPool, bool networkPoolSpecified, int? nicMaxCount, bool nicMaxCountSpecified,
            bool storageAllocationSpecified, decimal? storageAllocationGB, bool? thinProvisioned, bool? useFastProvisioning,
            long? vmCpuCoreMHz, int? vmMaxCount, bool vmMaxCountSpecified)
        {
            if (orgVdc == null)
                throw new ArgumentNullException("orgVdc");

            Client.ConnectivityService.AssertUserIsSysAdmin("SetOrgVdc");

            // Settings that do not apply to the VDC's current allocation model throw before any
            // server read. Storage cannot be cleared on pool models, because null storage would
            // become 0.
            switch (orgVdc.AllocationModel)
            {
                case V1.OrgVdcAllocationModel.AllocationPool:
                    if (vmCpuCoreMHz != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "VmCpuCoreMhz");
                    if (storageAllocationSpecified && storageAllocationGB == null)
                    {
                        ThrowNotApplicableValueException(orgVdc.Name, orgVdc.AllocationModel, "$null", "StorageAllocationGB");
                    }
                    break;
                case V1.OrgVdcAllocationModel.ReservationPool:
                    if (cpuGuaranteedPercent != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "CpuGuaranteedPercent");
                    if (memoryGuaranteedPercent != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "MemoryGuaranteedPercent");
                    if (vmCpuCoreMHz != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "VmCpuCoreMhz");
                    if (storageAllocationSpecified && storageAllocationGB == null)
                    {
                        ThrowNotApplicableValueException(orgVdc.Name, orgVdc.AllocationModel, "$null", "StorageAllocationGB");
                    }
                    break;
                case V1.OrgVdcAllocationModel.PayAsYouGo:
                    if (cpuAllocationGhz != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "CpuAllocationGhz");
                    if (memoryAllocationGB != null)
                        ThrowNotApplicableSettingException(orgVdc.Name, orgVdc.AllocationModel, "MemoryAllocationGB");
                    break;
            }

            // Only the fields that were passed are changed on a fresh admin view. Everything else
            // is sent back as the server returned it.
            var orgVdcView = Client.ConnectivityService.ViewCloudServer.GetAdmin().GetVdc(orgVdc.Id);

            if (cpuAllocationGhz != null)
            {
                SetCapacityGhz(orgVdcView.ComputeCapacity.Cpu, cpuAllocationGhz.GetValueOrDefault());
            }

            if (cpuGuaranteedPercent != null)
            {
                // The percent is stored as a fraction. For example, 75 becomes 0.75.
                orgVdcView.ResourceGuaranteedCpu = cpuGuaranteedPercent.GetValueOrDefault() / 100D;
            }

            if (descriptionSpecified)
            {
                orgVdcView.Description = description;
            }

            if (isEnabled != null)
            {
                orgVdcView.IsEnabled = isEnabled;
            }

            if (memoryAllocationGB != null)
            {
                SetCapacityGB(orgVdcView.ComputeCapacity.Memory, memoryAllocationGB.GetValueOrDefault());
            }

            if (memoryGuaranteedPercent != null)
            {
                orgVdcView.ResourceGuaranteedMemory = memoryGuaranteedPercent.GetValueOrDefault() / 100D;
            }

            if (name != null)
            {
                orgVdcView.Name = name;
            }

            if (networkMaxCountSpecified)
            {
                // NetworkQuota does not allow for null values. If nothing passed, 0 which corresponds to an unlimitted network quota.
                orgVdcView.NetworkQuota = networkMaxCount.GetValueOrDefault();
            }

            if (networkPoolSpecified)
            {
                if (networkPool != null)
                {
                    var networkPoolHref = GetNetworkPoolHref(networkPool);
                    orgVdcView.NetworkPoolReference = new Reference(networkPoolHref);
                }
                else
                {
                    // Passing null explicitly detaches the network pool.
                    orgVdcView.NetworkPoolReference = null;
                }
            }

            if (nicMaxCountSpecified)
            {
                // NicQuota does not allow for null values. If nothing passed, 0 which corresponds to an unlimitted nic quota.
                orgVdcView.NicQuota = nicMaxCount.GetValueOrDefault();
            }

            if (storageAllocationSpecified)
            {
                // On pay-as-you-go, an explicit null becomes 0 GB.
                SetCapacityGB(orgVdcView.StorageCapacity, storageAllocationGB.GetValueOrDefault());
            }

            if (thinProvisioned != null)
            {
                orgVdcView.IsThinProvision = thinProvisioned.GetValueOrDefault();
            }

            if (useFastProvisioning != null)
            {
                orgVdcView.UsesFastProvisioning = useFastProvisioning.GetValueOrDefault();
            }

            if (vmCpuCoreMHz != null)
            {
                orgVdcView.VCpuInMhz = vmCpuCoreMHz.GetValueOrDefault();
            }

            if (vmMaxCountSpecified)
            {
                // VmQuota does not allow for null values. If nothing passed, 0 which corresponds to an unlimitted vm quota.
                orgVdcView.VmQuota = vmMaxCount.GetValueOrDefault();
            }

            var task = orgVdcView.UpdateServerData_Task();

            return Client.TaskService.GetTaskById(task.Id);
        }

        /// <summary>
        /// Without an id, the pool is looked up by exact name, and the first match wins if names
        /// repeat. With an id, the link is resolved directly.
        /// </summary>
        private string GetNetworkPoolHref(NetworkPoolInterop networkPool)
        {
            string networkPoolHref;
            if (networkPool.Id == null)
            {
                // find the network pool in the organization
                var networkPoolRecords = Client.QueryService.GetHrefRecordsByExactName<QueryResultNetworkPoolRecord>(
                    networkPool.Name, false);

                var networkPoolRecord = networkPoolRecords.FirstOrDefault();
                if (networkPoolRecord == null)
                    throw new CIEntityNotFoundException(networkPool.Name);

                networkPoolHref = networkPoolRecord.Href;
            }
            else
            {
                var reference = Client.QueryService.ResolveLinkById(networkPool.Id);
                networkPoolHref = reference.Href;
            }

            return networkPoolHref;
        }

        private void ThrowNotApplicableSettingException(string orgVdcName, V1.OrgVdcAllocationModel allocationModel, string settingName)
        {
            throw new Sdk.Types.V1.ErrorHandling.VimException.VimException(
                "CloudImpl_OrganizationVdcServiceImpl_SetOrgVdc_InvalidSettingAllocModel",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                string.Format(Strings.CloudImpl_OrganizationVdcServiceImpl_SetOrgVdc_InvalidSettingAllocModel,
                              settingName, allocationModel, orgVdcName),
                Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error,
                (object)null, (Exception)null, (string)null, Client.ConnectionId);
        }

        private void ThrowNotApplicableValueException(string orgVdcName, V1.OrgVdcAllocationModel allocationModel, string value, string settingName)
        {
            throw new Sdk.Types.V1.ErrorHandling.VimException.VimException(
                "CloudImpl_OrganizationVdcServiceImpl_SetOrgVdc_InvalidSettingValueAllocModel",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                string.Format(Strings.CloudImpl_OrganizationVdcServiceImpl_SetOrgVdc_InvalidSettingValueAllocModel,
                              settingName, allocationModel, orgVdcName, value),
                Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error,
                (object)null, (Exception)null, (string)null, Client.ConnectionId);
        }

        private void SetCapacityGhz(CapacityWithUsage capacityWithUsage, double allocationGhz)
        {
            var allocationMhz = UnitConverter.ConvertGigaherzToIntMegaherz(allocationGhz);
            SetCapacityMhz(capacityWithUsage, allocationMhz);
        }

        private void SetCapacityMhz(CapacityWithUsage capacityWithUsage, long allocationMhz)
        {
            SetCapacity(capacityWithUsage, allocationMhz, MHzUnits);
        }

        private void SetCapacityGB(CapacityWithUsage capacityWithUsage, decimal allocationGB)
        {
            var allocationMB = UnitConverter.ConvertGigabyteToIntMegabyte(allocationGB);
            SetCapacityMB(capacityWithUsage, allocationMB);
        }

        private void SetCapacityMB(CapacityWithUsage capacityWithUsage, long allocationMB)
        {
            SetCapacity(capacityWithUsage, allocationMB, MBUnits);
        }

        /// <summary>
        /// Limit and Allocated are set together. Overhead and Used are cleared so that only the
        /// configured values go back to the server.
        /// </summary>
        private void SetCapacity(CapacityWithUsage capacityWithUsage, long allocation, string units)
        {
            capacityWithUsage.Limit = allocation;
            capacityWithUsage.Allocated = allocation;
            capacityWithUsage.Overhead = null;
            capacityWithUsage.Used = null;
            capacityWithUsage.Units = units;
        }

        /// <summary>
        /// Removes (deletes) the supplied virtual data center.
        /// </summary>
        /// <param name="orgVdc">The virtual data center to remove.</param>
        /// <returns>An instance of the Task class representing the asynchronous object of removing a virtual data center.</returns>
        public Task RemoveOrgVdc(OrgVdcInterop orgVdc)
        {
            if (orgVdc == null) throw new ArgumentNullException("orgVdc");

            Client.ConnectivityService.AssertUserIsSysAdmin("RemoveOrgVdc");

            // The view is fetched by href as an admin view, and its delete returns a server task.
            var orgVdcView = Client.ConnectivityService.ViewClient.GetView<AdminVdc>(orgVdc.Href);
            var task = orgVdcView.Delete_Task();

            return Client.TaskService.GetTaskById(task.Id);
        }

        #endregion
    }
}
