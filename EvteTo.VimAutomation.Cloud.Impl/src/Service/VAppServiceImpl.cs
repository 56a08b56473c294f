/*
 * Finds vApps on a cloud connection and runs their lifecycle operations. A lookup turns the first
 * filter given (name, owner, VDC, organization or status) into a server-side query over two record
 * kinds: org-level vApp records and admin vApp records. Whether the caller is a system
 * administrator decides which of the two is run and which getter wraps it. The getter re-checks
 * every filter on the client before building each CIVAppImpl. Operations such as import, clone,
 * instantiate, modify, lease change, start policy and power actions send requests through the
 * vApp's view object. They return a TaskInterop that wraps the server task when the server returns
 * one, and otherwise a client-side task whose completion callback reloads the vApp by id.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EvteTo.VimAutomation.Cloud.Impl.Resources;
    using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
    using EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval;
    using EvteTo.VimAutomation.Cloud.Interop.V1;
    using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
    using EvteTo.VimAutomation.Cloud.Types.V1;
    using EvteTo.VimAutomation.Cloud.Util10;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Sdk.Interop.V1;
    using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    using EvteTo.VimAutomation.Sdk.Util10;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10.Task;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Util10.Common;

    using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
    using CloudCommonUtil = EvteTo.VimAutomation.Cloud.Util10.CommonUtil;
    using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
    using Task = EvteTo.VimAutomation.Cloud.Views.Task;


    /// <summary>
    /// Implements VAppService on top of BaseServiceImpl, from which it takes Client and IsSysAdmin.
    /// The query methods each build a pair of retrieval strategies and hand both to the
    /// nine-argument GetCloudVApp, which keeps only the one that matches the caller's role.
    /// </summary>
    internal class VAppServiceImpl : BaseServiceImpl, VAppService
    {
        /// <summary>
        /// Field names used in server-side query filter entries of the form "field==value", for
        /// example "vdc==&lt;vdc id&gt;" or "status==&lt;converted status&gt;". The owner query
        /// joins two of these with ';' into one entry.
        /// </summary>
        private const string OrgFieldName = "org";
        private const string OrgVdcFieldName = "vdc";
        private const string OwnerNameFieldName = "ownerName";
        private const string StatusFieldName = "status";

        /// <summary>
        /// Values written into UndeployVAppParams.UndeployPowerAction. StopVapp sends Default,
        /// StopVappGuest sends Shutdown and SuspendVapp sends Suspend.
        /// </summary>
        internal static class UndeployPowerAction
        {
            internal static string PowerOff = "powerOff";
            internal static string Suspend = "suspend";
            internal static string Shutdown = "shutdown";
            internal static string Force = "force";
            internal static string Default = "default";
        }

        /// <summary>
        /// All state lives in the base class; the client supplies the query, connectivity, task and
        /// user services used below.
        /// </summary>
        public VAppServiceImpl(CIClientImpl client)
            : base(client)
        {
        }

        /// <summary>
        /// Only the first non-empty filter, checked in the order name, owner, VDC, organization,
        /// status, becomes the server query. The later filters are passed down and checked on the
        /// client. For example, with name and orgVdc both set, the name query runs and the VDC is
        /// matched by the record predicate. When only orgNetwork is given, or nothing at all, every
        /// vApp record is read and the network is checked on the client.
        /// </summary>
        public IEnumerable<CIVAppInterop> GetCloudVApp(string[] name, OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] status)
        {
            IEnumerable<CIVAppInterop> vAppInteropList;

            // Name has the highest priority because it passes every other filter on to the record
            // predicates.
            if (!CommonUtil.IsEmpty(name))
            {
                vAppInteropList = GetCloudVAppByName(name, organization, orgNetwork, orgVdc, owner, status);
            }
            else if (!CommonUtil.IsEmpty(owner))
            {
                // Owner is checked before VDC and organization; those two are still applied on the
                // client.
                vAppInteropList = GetCloudVAppByOwner(organization, orgNetwork, orgVdc, owner, status);
            }
            else if (!CommonUtil.IsEmpty(orgVdc))
            {
                vAppInteropList = GetCloudVAppByOrgVdc(organization, orgNetwork, orgVdc, status);
            }
            else if (!CommonUtil.IsEmpty(organization))
            {
                vAppInteropList = GetCloudVAppByOrganization(organization, orgNetwork, status);
            }
            else if (!CommonUtil.IsEmpty(status))
            {
                vAppInteropList = GetCloudVAppByStatus(orgNetwork, status);
            }
            else
            {
                // Nothing narrows the server query here, so status is passed as null and only the
                // network filter can drop results.
                vAppInteropList = GetCloudVApp(orgNetwork, null);
            }

            return vAppInteropList;
        }

        /// <summary>
        /// Lookup by id ignores all other filters.
        /// </summary>
        public IEnumerable<CIVAppInterop> GetCloudVApp(string[] idFilter)
        {
            return GetCloudVAppByIds(idFilter);
        }

        /// <summary>
        /// Resolves each id to a link with QueryService.ResolveLinkById. It then upgrades to a full
        /// retrieval strategy so that every result carries its view object and ConstructResult
        /// takes the richer CreateVApp overloads. All filter arguments are null, so
        /// NeedsFullRetrieval adds nothing and the getters apply no filter of their own.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByIds(string[] idFilter)
        {
            //vApps on the org level are contained from the admin query
            RetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy = new RetrievalByIdStrategy<QueryResultVAppRecord, VApp>(
                                                                        idFilter,
                                                                        Client.QueryService.ResolveLinkById,
                                                                        Client,
                                                                        null).ToFullRetrievalStrategy();

            // The same ids are also resolved as admin records. Only the strategy that matches
            // IsSysAdmin is used, in the nine-argument GetCloudVApp.
            RetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy = new RetrievalByIdStrategy<QueryResultAdminVAppRecord, VApp>(
                                                                        idFilter,
                                                                        Client.QueryService.ResolveLinkById,
                                                                        Client,
                                                                        null).ToFullRetrievalStrategy();

            // Every filter is null because the ids already pin the result set.
            return GetCloudVApp(
                                    idFilter: null,
                                    nameFilter: null,
                                    organization: null,
                                    orgNetwork: null,
                                    orgVdc: null,
                                    owner: null,
                                    status: null,
                                    orgRetrievalStrategy: orgRetrievalStrategy,
                                    sysRetrievalStrategy: sysRetrievalStrategy);
        }

        /// <summary>
        /// The name strategy matches names through the record =&gt; record.Name selector. Its
        /// predicate, built from all five filters, drops records that fail the organization, VDC,
        /// owner or status checks as well.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByName(string[] nameFilter, OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] status)
        {
            //vApps on the org level are contained from the admin query
            RecordsRetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy =
                Client.QueryService.CreateRetrievalByNameStrategy<QueryResultVAppRecord, VApp>(nameFilter,
                                                                                                    GetFilterByRecord(nameFilter,
                                                                                                                        organization,
                                                                                                                        orgVdc,
                                                                                                                        owner,
                                                                                                                        status),
                                                                                                    record => record.Name);

            // Admin records carry their own org id, so the admin predicate checks organization and
            // owner against record.Org rather than against the connected org.
            RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy =
                Client.QueryService.CreateRetrievalByNameStrategy<QueryResultAdminVAppRecord, VApp>(nameFilter,
                                                                                                    GetFilterByAdminRecord(nameFilter,
                                                                                                                            organization,
                                                                                                                            orgVdc,
                                                                                                                            owner,
                                                                                                                            status),
                                                                                                    record => record.Name);

            // Ids and names are passed as null because the strategies already matched the names.
            // The remaining filters reach the getter again, so each record is checked a second
            // time against its view object's status and against the network filter.
            return GetCloudVApp(null,
                                null,
                                 organization,
                                 orgNetwork,
                                 orgVdc,
                                 owner,
                                 status,
                                 orgRetrievalStrategy,
                                 sysRetrievalStrategy);
        }

        /// <summary>
        /// Builds one filter entry per owner. Org-level records get "ownerName==name". Admin
        /// records also pin the owner's org, "ownerName==name;org==orgId", but only for owners
        /// whose Org is set. Example: owner A in org X and owner B with no org give orgFilter
        /// ["ownerName==A", "ownerName==B"] and adminOrgFilter ["ownerName==A;org==X"].
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByOwner(OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] status)
        {
            List<string> orgFilter = new List<string>(owner.Length);
            List<string> adminOrgFilter = new List<string>(owner.Length);

            foreach (var user in owner)
            {
                if (user.Org != null)
                {
                    adminOrgFilter.Add(String.Format("{0}=={1};{2}=={3}", OwnerNameFieldName, user.Name, OrgFieldName, user.Org.Id));
                }

                // Every owner gets an org-level entry, whether or not its Org is set.
                orgFilter.Add(String.Format("{0}=={1}", OwnerNameFieldName, user.Name));
            }

            // The check uses the admin list, so when no owner has an Org the result is empty for
            // org users too, and no query is sent.
            if (adminOrgFilter.Count == 0)
            {
                //nothing to get - the user does not exist in any organization
                return new List<CIVAppInterop>();
            }

            //vApps on the org level are contained from the admin query
            RecordsRetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy =
                new QueryServiceRetrievalStrategy<QueryResultVAppRecord, VApp>(orgFilter, GetFilterByRecord(null, organization, orgVdc, null, status), Client);

            RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy =
               new QueryServiceRetrievalStrategy<QueryResultAdminVAppRecord, VApp>(adminOrgFilter, GetFilterByAdminRecord(null, organization, orgVdc, null, status), Client);

            // Owner is dropped here as well; organization, VDC and status are still checked by the
            // getter.
            return GetCloudVApp(null,
                 null,
                  organization,
                  orgNetwork,
                  orgVdc,
                  null,
                  status,
                  orgRetrievalStrategy,
                  sysRetrievalStrategy);
        }

        /// <summary>
        /// Builds one "vdc==id" entry per requested VDC with CreateQueryServiceFilterById. Both
        /// record kinds share this list, since both carry a vdc field.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByOrgVdc(OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIVAppStatus[] status)
        {
            List<string> orgFilter = FilterUtil.CreateQueryServiceFilterById(OrgVdcFieldName, orgVdc);
            RecordsRetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy = new QueryServiceRetrievalStrategy<QueryResultVAppRecord, VApp>(orgFilter, GetFilterByRecord(null, organization, orgVdc, null, status), Client);
            RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy = new QueryServiceRetrievalStrategy<QueryResultAdminVAppRecord, VApp>(orgFilter, GetFilterByAdminRecord(null, organization, orgVdc, null, status), Client);

            // orgVdc goes to the predicates above but not to the getter, because the server query
            // already limits the VDCs.
            return GetCloudVApp(null,
                 null,
                  organization,
                  orgNetwork,
                  null,
                  null,
                  status,
                  orgRetrievalStrategy,
                  sysRetrievalStrategy);
        }

        /// <summary>
        /// A system administrator gets an admin query filtered by "org==id" entries and goes
        /// straight to CreateGetterForSysAdmin, with no org-level strategy built. An org user can
        /// only see the org it is connected to.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByOrganization(OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, CIVAppStatus[] status)
        {
            if (IsSysAdmin)
            {
                //vApps on the org level are contained from the admin query
                IEnumerable<string> adminOrgFilter = FilterUtil.CreateQueryServiceFilterById(OrgFieldName, organization);
                RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy = new QueryServiceRetrievalStrategy<QueryResultAdminVAppRecord, VApp>(
                                    adminOrgFilter, GetFilterByAdminRecord(null, organization, null, null, status), Client);

                return CreateGetterForSysAdmin(null,
                 null,
                  organization,
                  orgNetwork,
                  null,
                  null,
                  status,
                  sysRetrievalStrategy)
                  .GetObjects();
            }
            else
            {
                // For an org user the organization filter becomes a yes or no on the connected
                // org.
                if (FilterUtil.FilterContainsEntry(Client.ConnectivityService.ConnectedOrgId, organization))
                {
                    // Calls back into the public six-argument dispatch with organization cleared.
                    // It then goes to GetCloudVAppByStatus when status is set, and otherwise lists
                    // every vApp.
                    return GetCloudVApp(null,
                                 null,
                                  orgNetwork,
                                  null,
                                  null,
                                  status);
                }
                else
                {
                    //no existing organization to return
                    return new List<CIVAppInterop>();
                }
            }
        }
        /// <summary>
        /// Converts each requested status into a "status==value" entry. If any entry is an
        /// aggregated status, the list is cleared and the loop stops, because such a status has no
        /// single server value. Example: [PoweredOn] gives one entry and a server query, while
        /// [PoweredOn, &lt;aggregated&gt;] gives an empty list and falls back to listing everything
        /// with status checked on the client.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVAppByStatus(OrgNetworkInterop[] orgNetwork, CIVAppStatus[] status)
        {
            IEnumerable<CIVAppInterop> vAppInteropList;
            List<string> statuses = new List<string>();

            foreach (CIVAppStatus currentStatus in status)
            {
                if (EnumConvertionUtil.IsAggregatedStatus(currentStatus))
                {
                    statuses.Clear();
                    break;
                }
                // Entries for several statuses are kept as separate list items, one per requested
                // value.
                statuses.Add(String.Format("{0}=={1}", StatusFieldName, EnumConvertionUtil.ConvertCloudVAppStatusToQueryServiceFormat(currentStatus)));
            }

            // Supporting multiple status values specific path
            bool useFilterStatuses = statuses.Count > 0;
            // With server-side status entries, status is passed as null below, so the getter does
            // not re-check it and needs no full retrieval unless a network filter is set.
            if (useFilterStatuses)
            {
                //vApps on the org level are contained from the admin query
                RecordsRetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy = new QueryServiceRetrievalStrategy<QueryResultVAppRecord, VApp>(statuses, GetFilterByRecord(null, null, null, null, null), Client);
                RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy = new QueryServiceRetrievalStrategy<QueryResultAdminVAppRecord, VApp>(statuses, GetFilterByAdminRecord(null, null, null, null, null), Client);

                vAppInteropList = GetCloudVApp(null,
                     null,
                      null,
                      orgNetwork,
                      null,
                      null,
                      null,
                      orgRetrievalStrategy,
                      sysRetrievalStrategy);
            }
            else
            {
                // The fallback passes status on, which makes NeedsFullRetrieval load every view
                // object so that status can be read from it.
                vAppInteropList = GetCloudVApp(orgNetwork, status);
            }

            return vAppInteropList;
        }

        /// <summary>
        /// Lists all vApp records of both kinds with no server filter. Only the network and status
        /// filters, checked in the getter, can narrow the result.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVApp(OrgNetworkInterop[] orgNetwork, CIVAppStatus[] status)
        {
            //vApps on the org level are contained from the admin query
            RecordsRetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy = Client.QueryService.CreateAllRecordsRetrievalStrategy<QueryResultVAppRecord, VApp>(null);
            RecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy = Client.QueryService.CreateAllRecordsRetrievalStrategy<QueryResultAdminVAppRecord, VApp>(null);

            return GetCloudVApp(null,
                                   null,
                                    null,
                                    orgNetwork,
                                    null,
                                    null,
                                    status,
                                    orgRetrievalStrategy,
                                    sysRetrievalStrategy);
        }

        /// <summary>
        /// Builds a predicate over org-level records, which carry no org field. The connected org
        /// id stands in for the record's org in the organization and owner checks. The lambda reads
        /// ConnectedOrgId each time it runs, not when it is built.
        /// </summary>
        private Predicate<QueryResultVAppRecord> GetFilterByRecord(string[] nameFilter, OrgInterop[] organization, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] statusFilter)
        {
            return (record) => PerformClientSideFiltering(
                                                            record.Name,
                                                            Client.ConnectivityService.ConnectedOrgId,
                                                            record.Vdc,
                                                            record.OwnerName,
                                                            EnumConvertionUtil.ConvertCloudVAppStatus(record.Status),
                                                            nameFilter,
                                                            organization,
                                                            orgVdc,
                                                            owner,
                                                            statusFilter);
        }

        /// <summary>
        /// Builds a predicate over admin records, using each record's own Org for the organization
        /// and owner checks.
        /// </summary>
        private Predicate<QueryResultAdminVAppRecord> GetFilterByAdminRecord(string[] nameFilter, OrgInterop[] organization, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] statusFilter)
        {
            return (record) => PerformClientSideFiltering(
                                                            record.Name,
                                                            record.Org,
                                                            record.Vdc,
                                                            record.OwnerName,
                                                            EnumConvertionUtil.ConvertCloudVAppStatus(record.Status),
                                                            nameFilter,
                                                            organization,
                                                            orgVdc,
                                                            owner,
                                                            statusFilter);
        }

        /// <summary>
        /// Builds a full vApp for an org user from the record and its loaded view. Numeric sizes
        /// come from string attributes, status and leases from the view, and the shared flag from
        /// record.IsPublic. The owner is a lazy user in the connected org.
        /// </summary>
        private static CIVAppInterop CreateVApp(QueryResultVAppRecord record, VApp viewObject, Org parentOrganization, CIClientImpl client)
        {
            CIUser owner = client.UserService.GetLazyUserByName(record.OwnerName, parentOrganization);

            // long.TryParse sets the out value to 0 when the attribute is missing or not a number.
            // For example, "2048" gives 2048 and an absent attribute gives 0, which then converts
            // to 0 GB.
            long storageKB;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "storageKB"), out storageKB);

            long cpuAllocationMhz;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "cpuAllocationMhz"), out cpuAllocationMhz);

            long memoryAllocationMb;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "memoryAllocationMB"), out memoryAllocationMb);

            // A view with no status value gets CIVAppStatus.Unknown. Any other integer is cast to
            // the enum as it is.
            CIVAppStatus status = (CIVAppStatus)viewObject.Status.GetValueOrDefault((int)CIVAppStatus.Unknown);

            // Both leases come back as nullable values and are passed to the constructor
            // unchanged.
            CIVAppImpl.GetLeaseInformation(viewObject, out TimeSpan? runtimeLease, out TimeSpan? storageLease);

            return new CIVAppImpl(
                                    record.Id,
                                    record.Name,
                                    viewObject.Description,
                                    viewObject.Href,
                                    viewObject.Type,
                                    client,
                                    record.IsEnabled,
                                    status,
                                    UnitConverter.ConvertKBToGB(storageKB),
                                    cpuAllocationMhz,
                                    memoryAllocationMb,
                                    record.IsInMaintenanceMode,
                                    owner,
                                    parentOrganization,
                                    record.IsPublic,
                                    runtimeLease,
                                    storageLease,
                                    viewObject);
        }

        /// <summary>
        /// Builds a full vApp for a system administrator. The parent org comes from the getter's
        /// cache, sizes come from the typed record fields, and sharing is worked out from the
        /// view's control access, so it can be null.
        /// </summary>
        private static CIVAppInterop CreateVApp(QueryResultAdminVAppRecord record, VApp viewObject, IDictionary<string, OrgInterop> orgCache, CIClientImpl client)
        {
            OrgInterop parentOrganization = CreateOrganization(record.Org, orgCache, client);

            CIUser owner = client.UserService.GetLazyUserByName(record.OwnerName, parentOrganization);

            // Calls through client.VAppService because this method is static and has no instance
            // of its own.
            bool? isVappShared = client.VAppService.IsVAppShared(viewObject);

            CIVAppStatus status = (CIVAppStatus)viewObject.Status.GetValueOrDefault((int)CIVAppStatus.Unknown);

            CIVAppImpl.GetLeaseInformation(viewObject, out TimeSpan? runtimeLease, out TimeSpan? storageLease);

            return new CIVAppImpl(
                                    record.Id,
                                    record.Name,
                                    viewObject.Description,
                                    viewObject.Href,
                                    viewObject.Type,
                                    client,
                                    record.IsEnabled,
                                    status,
                                    UnitConverter.ConvertKBToGB(record.StorageKB ?? 0),
                                    record.CpuAllocationMhz,
                                    record.MemoryAllocationMB,
                                    record.IsInMaintenanceMode,
                                    owner,
                                    parentOrganization,
                                    isVappShared,
                                    runtimeLease,
                                    storageLease,
                                    viewObject);
        }

        /// <summary>
        /// Builds an admin-side vApp from a link when no view object was loaded. Description,
        /// status, leases and the shared flag are left out because only the view carries them.
        /// </summary>
        private static CIVAppInterop CreateVApp(QueryResultAdminVAppRecord record, Link viewLink, IDictionary<string, OrgInterop> orgCache, CIClientImpl client)
        {
            OrgInterop parentOrganization = CreateOrganization(record.Org, orgCache, client);

            CIUserImpl owner = client.UserService.GetLazyUserByName(record.OwnerName, parentOrganization);

            return new CIVAppImpl(
                                    record.Id,
                                    record.Name,
                                    viewLink.Href,
                                    viewLink.Type,
                                    client,
                                    record.IsEnabled,
                                    UnitConverter.ConvertKBToGB(record.StorageKB ?? 0),
                                    record.CpuAllocationMhz,
                                    record.MemoryAllocationMB,
                                    record.IsInMaintenanceMode,
                                    owner,
                                    parentOrganization);
        }

        /// <summary>
        /// Org-level link variant. It parses the size attributes the same way as the view-based
        /// overload, so a missing value becomes 0.
        /// </summary>
        private static CIVAppInterop CreateVApp(QueryResultVAppRecord record, Link viewLink, Org parentOrganization, CIClientImpl client)
        {
            long storageKB;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "storageKB"), out storageKB);

            long cpuAllocationMhz;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "cpuAllocationMhz"), out cpuAllocationMhz);

            long memoryAllocationMb;
            long.TryParse(QueryServiceImpl.GetRecordAttribute(record, "memoryAllocationMB"), out memoryAllocationMb);

            CIUserImpl owner = client.UserService.GetLazyUserByName(record.OwnerName, parentOrganization);

            return new CIVAppImpl(
                                    record.Id,
                                    record.Name,
                                    viewLink.Href,
                                    viewLink.Type,
                                    client,
                                    record.IsEnabled,
                                    UnitConverter.ConvertKBToGB(storageKB),
                                    cpuAllocationMhz,
                                    memoryAllocationMb,
                                    record.IsInMaintenanceMode,
                                    owner,
                                    parentOrganization);
        }

        /// <summary>
        /// Returns one lazy organization per org id and stores it in orgCache. All vApps of the
        /// same org within one query then share a single OrgInterop. The Add never meets a
        /// duplicate key because it runs only after TryGetValue misses. A null orgId makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        internal static OrgInterop CreateOrganization(string orgId, IDictionary<string, OrgInterop> orgCache, CIClientImpl client)
        {
            OrgInterop orgInterop;

            if (!orgCache.TryGetValue(orgId, out orgInterop))
            {
                orgInterop = client.OrganizationService.GetLazyOrganization(orgId);
                orgCache.Add(orgId, orgInterop);
            }

            return orgInterop;
        }

        /// <summary>
        /// Picks the record kind by role. A system administrator uses the admin strategy and an org
        /// user the org-level one; the other strategy is discarded. All filters are forwarded so
        /// the getter can re-check each record on the client. A null getter gives an empty list.
        /// </summary>
        private IEnumerable<CIVAppInterop> GetCloudVApp(string[] idFilter, string[] nameFilter, OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] status, RetrievalStrategy<QueryResultVAppRecord, VApp> orgRetrievalStrategy, RetrievalStrategy<QueryResultAdminVAppRecord, VApp> sysRetrievalStrategy)
        {
            //create the proper getter for sys admin/org user, proper filters and the result will be created
            Getter<CIVAppInterop> getter;

            if (IsSysAdmin)
            {
                getter = CreateGetterForSysAdmin(idFilter,
                                          nameFilter,
                                           organization,
                                           orgNetwork,
                                           orgVdc,
                                           owner,
                                           status,
                                           sysRetrievalStrategy);
            }
            else
            {
                getter = CreateGetterForOrgUser(idFilter,
                                            nameFilter,
                                             organization,
                                             orgNetwork,
                                             orgVdc,
                                             owner,
                                             status,
                                             orgRetrievalStrategy);
            }

            if (getter == null)
            {
                return new List<CIVAppInterop>();
            }
            return getter.GetObjects();
        }

        /// <summary>
        /// Getter over admin vApp records. It keeps the filters to re-check each record and builds
        /// results with an org cache that lives as long as this getter, so one query makes at most
        /// one lazy org per org id.
        /// </summary>
        private class VAppGetterForSysAdmin
                : BaseCIGetter<CIVAppInterop, QueryResultAdminVAppRecord, VApp>
        {
            private readonly string[] _idFilter;
            private readonly string[] _nameFilter;
            private readonly OrgInterop[] _organization;
            private readonly OrgVdcInterop[] _orgVdc;
            private readonly OrgNetworkInterop[] _orgNetwork;
            private readonly CIUserInterop[] _owner;
            private readonly CIVAppStatus[] _status;
            /// <summary>
            /// Filled by CreateOrganization while results are built, and keyed by org id.
            /// </summary>
            private readonly Dictionary<string, OrgInterop> _orgCache;

            public VAppGetterForSysAdmin(string[] idFilter,
                    string[] nameFilter,
                     OrgInterop[] organization,
                     OrgVdcInterop[] orgVdc,
                     OrgNetworkInterop[] orgNetwork,
                     CIUserInterop[] owner,
                     CIVAppStatus[] status,
                     RetrievalStrategy<QueryResultAdminVAppRecord, VApp> retrievalStrategy, CIClientImpl client)
                : base(retrievalStrategy, client)
            {
                _idFilter = idFilter;
                _owner = owner;
                _status = status;
                _organization = organization;
                _nameFilter = nameFilter;
                _orgVdc = orgVdc;
                _orgNetwork = orgNetwork;
                _orgCache = new Dictionary<string, OrgInterop>();
            }

            /// <summary>
            /// The view object is null when the strategy was not upgraded to full retrieval; the
            /// lighter link-based overload is then used.
            /// </summary>
            protected override CIVAppInterop ConstructResult(CIObjectData<QueryResultAdminVAppRecord, VApp> data)
            {
                if (data.ViewObject == null)
                {
                    return CreateVApp(data.Record, data.ViewLink, _orgCache, Client);
                }

                return CreateVApp(data.Record, data.ViewObject, _orgCache, Client);
            }

            /// <summary>
            /// Reads status from the view object and uses Unknown when there is none.
            /// NeedsFullRetrieval makes sure the view is loaded whenever a status filter is set.
            /// The network check is limited to networks of the record's own org.
            /// </summary>
            protected override bool CheckClientSideFilter(CIObjectData<QueryResultAdminVAppRecord, VApp> data)
            {
                CIVAppStatus status = CIVAppStatus.Unknown;
                if (data.ViewObject != null)
                {
                    status = (CIVAppStatus)data.ViewObject.Status.GetValueOrDefault((int)CIVAppStatus.Unknown);
                }

                return PerformClientSideFiltering(data.Record.Name, data.Record.Org, data.Record.Vdc, data.Record.OwnerName, status, _nameFilter, _organization, _orgVdc, _owner, _status)
                        && OrgNetworkPredicateForSysAdmin(data.ViewObject, data.Record.Org, _orgNetwork);
            }
        }

        /// <summary>
        /// Getter over org-level records. Every result is placed in the connected organization,
        /// which is fetched once when the getter is built.
        /// </summary>
        private class VAppGetterForOrgUser
                : BaseCIGetter<CIVAppInterop, QueryResultVAppRecord, VApp>
        {
            private readonly string[] _idFilter;
            private readonly string[] _nameFilter;
            private readonly OrgInterop[] _organization;
            private readonly OrgVdcInterop[] _orgVdc;
            private readonly OrgNetworkInterop[] _orgNetwork;
            private readonly Org _parentOrganization;
            private readonly CIUserInterop[] _owner;
            private readonly CIVAppStatus[] _status;

            public VAppGetterForOrgUser(string[] idFilter,
                    string[] nameFilter,
                     OrgInterop[] organization,
                     OrgVdcInterop[] orgVdc,
                     OrgNetworkInterop[] orgNetwork,
                     CIUserInterop[] owner,
                     CIVAppStatus[] status,
                     RetrievalStrategy<QueryResultVAppRecord, VApp> retrievalStrategy, CIClientImpl client)
                : base(retrievalStrategy, client)
            {
                _idFilter = idFilter;
                _owner = owner;
                _status = status;
                _organization = organization;
                _nameFilter = nameFilter;
                _orgVdc = orgVdc;
                _orgNetwork = orgNetwork;
                // Fetched once here so that building each result does not call the organization
                // service again.
                _parentOrganization = client.OrganizationService.GetConnectedOrganization();
            }

            /// <summary>
            /// Same checks as the admin getter, except that the org id comes from the connected
            /// organization and the network filter applies without narrowing by org.
            /// </summary>
            protected override bool CheckClientSideFilter(CIObjectData<QueryResultVAppRecord, VApp> data)
            {
                CIVAppStatus status = CIVAppStatus.Unknown;
                if (data.ViewObject != null)
                {
                    status = (CIVAppStatus)data.ViewObject.Status.GetValueOrDefault((int)CIVAppStatus.Unknown);
                }

                // The null-conditional passes a null org id when there is no connected
                // organization.
                return PerformClientSideFiltering(data.Record.Name, _parentOrganization?.Id, data.Record.Vdc, data.Record.OwnerName, status, _nameFilter, _organization, _orgVdc, _owner, _status)
                        && OrgNetworkPredicate(data.ViewObject, _orgNetwork);
            }

            /// <summary>
            /// As in the admin getter, a missing view object falls back to the link-based
            /// CreateVApp overload.
            /// </summary>
            protected override CIVAppInterop ConstructResult(CIObjectData<QueryResultVAppRecord, VApp> data)
            {
                if (data.ViewObject == null)
                {
                    return CreateVApp(data.Record, data.ViewLink, _parentOrganization, Client);
                }

                return CreateVApp(data.Record, data.ViewObject, _parentOrganization, Client);
            }
        }

        /// <summary>
        /// A record passes only if it passes every check: name, organization, VDC, owner and
        /// status, in that order, with &amp;&amp; stopping at the first failure. The owner check
        /// gets the org id as well, so a user filter can be matched within the vApp's org.
        /// </summary>
        private static bool PerformClientSideFiltering(string objectName, string parentOrganizationId, string orgVdcId, string ownerName, CIVAppStatus status, string[] nameFilter, OrgInterop[] organization, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] statusFilter)
        {
            return FilterUtil.CheckNameFilter(objectName, nameFilter)
                       && FilterUtil.FilterContainsEntry(parentOrganizationId, organization)
                       && FilterUtil.FilterContainsEntry(orgVdcId, orgVdc)
                       && FilterUtil.UserFilter(ownerName, parentOrganizationId, owner)
                       && StatusPredicate(status, statusFilter);
        }

        /// <summary>
        /// An empty status filter accepts everything; otherwise the status must be one of the
        /// listed values. Example: filter [PoweredOn, Suspended] with status Suspended gives
        /// IndexOf 1, so true; with status Unknown it gives -1, so false.
        /// </summary>
        private static bool StatusPredicate(CIVAppStatus status, CIVAppStatus[] statusFilter)
        {
            return CommonUtil.IsEmpty(statusFilter) || (Array.IndexOf(statusFilter, status) >= 0);
        }

        /// <summary>
        /// Passes when no network filter is given. Otherwise the vApp must have sections, an
        /// OvfNetworkSection among them with at least one network, and at least one network whose
        /// Name equals a requested network's Name, compared with ordinal ==. Example: filter {Net1}
        /// against section networks {Net1, Net2} passes; against {Net3} it fails. A non-empty
        /// filter reads viewData, which NeedsFullRetrieval keeps loaded in that case.
        /// </summary>
        private static bool OrgNetworkPredicate(AbstractVApp viewData, OrgNetworkInterop[] orgNetwork)
        {
            //if empty - no need to check
            if (!CommonUtil.IsEmpty(orgNetwork))
            {
                //the filter is not empty - so fail, but continue the flow because we need to retrieve the images
                if (CommonUtil.IsEmpty(viewData.Section))
                {
                    return false;
                }

                // Only the first OvfNetworkSection is inspected.
                OvfNetworkSection networkConnectionSection = Array.Find(viewData.Section, section => section is OvfNetworkSection) as OvfNetworkSection;
                if (networkConnectionSection == null)
                {
                    return false;
                }

                if (CommonUtil.IsEmpty(networkConnectionSection.Network))
                {
                    return false;
                }

                // Any single name match between the two arrays is enough.
                if (!Array.Exists(orgNetwork, element => Array.Exists(
                                                                networkConnectionSection.Network,
                                                                network => (network.Name == element.Name))))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps only the requested networks whose Org.Id equals the vApp's org before matching
        /// names. Networks from other orgs then cannot match. Example: N1 in org X and N2 in org Y,
        /// vApp in org X, so only N1 is compared; a vApp in org Z fails at once.
        /// </summary>
        private static bool OrgNetworkPredicateForSysAdmin(AbstractVApp viewData, string orgId, OrgNetworkInterop[] orgNetwork)
        {
            if (CommonUtil.IsEmpty(orgNetwork))
            {
                return true;
            }

            //assert there is a network for the org
            var networks = Array.FindAll(orgNetwork, element => element.Org.Id == orgId);
            if (CommonUtil.IsEmpty(networks))
            {
                return false;
            }

            return OrgNetworkPredicate(viewData, networks);
        }

        /// <summary>
        /// Wraps the org-level strategy in a getter. It first upgrades the strategy to full
        /// retrieval when status or network filtering needs the view object.
        /// </summary>
        private Getter<CIVAppInterop> CreateGetterForOrgUser(
                          string[] idFilter,
                          string[] nameFilter,
                           OrgInterop[] organization,
                           OrgNetworkInterop[] orgNetwork,
                           OrgVdcInterop[] orgVdc,
                           CIUserInterop[] owner,
                           CIVAppStatus[] status,
                           RetrievalStrategy<QueryResultVAppRecord, VApp> retrievalStrategy)
        {
            RetrievalStrategy<QueryResultVAppRecord, VApp> strategy = retrievalStrategy;

            if (NeedsFullRetrieval(orgNetwork, status))
            {
                strategy = retrievalStrategy.ToFullRetrievalStrategy();
            }

            return new VAppGetterForOrgUser(idFilter,
                                            nameFilter,
                                             organization,
                                             orgVdc,
                                             orgNetwork,
                                             owner,
                                             status,
                                             strategy, Client);
        }

        /// <summary>
        /// Admin counterpart of CreateGetterForOrgUser, with the same upgrade rule.
        /// </summary>
        private Getter<CIVAppInterop> CreateGetterForSysAdmin(
                                  string[] idFilter,
                                  string[] nameFilter,
                                   OrgInterop[] organization,
                                   OrgNetworkInterop[] orgNetwork,
                                   OrgVdcInterop[] orgVdc,
                                   CIUserInterop[] owner,
                                   CIVAppStatus[] status,
                                   RetrievalStrategy<QueryResultAdminVAppRecord, VApp> retrievalStrategy)
        {
            RetrievalStrategy<QueryResultAdminVAppRecord, VApp> strategy = retrievalStrategy;

            if (NeedsFullRetrieval(orgNetwork, status))
            {
                strategy = retrievalStrategy.ToFullRetrievalStrategy();
            }

            return new VAppGetterForSysAdmin(idFilter,
                                             nameFilter,
                                              organization,
                                              orgVdc,
                                              orgNetwork,
                                              owner,
                                              status,
                                              strategy, Client);
        }

        /// <summary>
        /// Status is also read from the view object in CheckClientSideFilter, so a status filter
        /// needs full retrieval too.
        /// </summary>
        private static bool NeedsFullRetrieval(OrgNetworkInterop[] orgNetwork, CIVAppStatus[] status)
        {
            //the org network filter will be performed on the client side - and the entire view object is needed in this case
            return !CommonUtil.IsEmpty(status) || !CommonUtil.IsEmpty(orgNetwork);
        }

        /// <summary>
        /// Returns a three-state sharing flag. It is null when the view has no control access data,
        /// true when the vApp is shared with everyone or has at least one access setting, and false
        /// otherwise.
        /// </summary>
        internal bool? IsVAppShared(VApp viewObject)
        {
            bool? isVAppShared;

            var controlAccess = viewObject.GetControlAccess();
            if (controlAccess == null)
            {
                // IsSharedToEveryone and AccessSettings are not initialized, so it is
                // not possible to decide whether VApp is shared or not.
                isVAppShared = null;
            }
            else
            {
                isVAppShared = controlAccess.IsSharedToEveryone || !CommonUtil.IsEmpty(controlAccess.AccessSettings);
            }

            return isVAppShared;
        }

        /// <summary>
        /// Makes a vApp that holds only id and name, for callers that have nothing more.
        /// </summary>
        internal CIVAppImpl CreateSmartLazyVApp(string id, string name)
        {
            return new CIVAppImpl(id, name, Client);
        }


        #region VAppService implementation

        /// <summary>
        /// Requires vm and organizationVdc and checks for system administrator rights before
        /// anything is sent. It imports the VM into the VDC as a new vApp, taking the VM's name
        /// when name is null. The server answers with the new vApp. If that vApp lists an
        /// "importSingletonVapp" task, the server task is returned; otherwise a client-side task is
        /// run that reloads the vApp by id when it finishes.
        /// </summary>
        public TaskInterop ImportVmAsVApp(VirtualMachineInterop vm, string computerName, string description, string name, bool noCopy, OrgVdcInterop organizationVdc, bool runAsync)
        {
            if (vm == null)
            {
                throw new ArgumentNullException("vm");
            }

            if (organizationVdc == null)
            {
                throw new ArgumentNullException("organizationVdc");
            }

            // The operation name is formatted with name as passed, before the vm.Name default is
            // applied below.
            string operationName = String.Format(Strings.CloudImpl_VAppServiceImpl_ImportVmAsVApp, vm.Name, name);

            // assert that the user is system administrator
            Client.ConnectivityService.AssertUserIsSysAdmin(operationName);

            name = name ?? vm.Name;

            // The VIM server is found from the VM object, not from the cloud connection.
            VimServer server = Client.ExtensionService.GetVimServerByVIObjectInterop(vm);

            Reference reference = new Reference();

            reference.Href = organizationVdc.Href;

            ImportVmAsVAppParams importVmAsVAppParams = new ImportVmAsVAppParams();

            importVmAsVAppParams.VmMoRef = ExtensionServiceImpl.GetMoRef(vm);
            importVmAsVAppParams.ComputerName = computerName;
            importVmAsVAppParams.Name = name;
            // noCopy is sent directly as SourceMove.
            importVmAsVAppParams.SourceMove = noCopy;
            importVmAsVAppParams.Vdc = reference;
            importVmAsVAppParams.VmName = vm.Name;
            importVmAsVAppParams.Description = description;

            // Execute the appropriate procedure
            VApp initialVApp = server.ImportVmAsVApp(importVmAsVAppParams);

            Task worldWideTask = null;
            // The new vApp may carry no task list, or an empty one; both leave worldWideTask null.
            if (initialVApp.Tasks != null && !CommonUtil.IsEmpty(initialVApp.Tasks.Task))
            {
                worldWideTask = Array.Find(initialVApp.Tasks.Task, element => element.OperationName == "importSingletonVapp");
            }

            TaskInterop taskInterop;

            if (worldWideTask == null)
            {
                //client side task
                TaskCompletedCallback callback = (task, taskResult) => Client.VAppService.GetCloudVAppByIds(new[] { initialVApp.Id });

                taskInterop = ClientSideTaskImpl.Run(operationName, operationName, callback);
            }
            else
            {
                taskInterop = Client.TaskService.GetTaskById(worldWideTask.Id);
            }

            return taskInterop;
        }

        /// <summary>
        /// Requires vm and vApp and checks for system administrator rights. It imports the VM into
        /// the existing vApp, and the server call returns the task directly. A null task falls back
        /// to a client-side task that reloads the target vApp by id.
        /// </summary>
        public TaskInterop ImportVmIntoVApp(VirtualMachineInterop vm, CIVAppInterop vApp, string computerName, bool noCopy, bool runAsync)
        {
            if (vm == null)
            {
                throw new ArgumentNullException("vm");
            }

            if (vApp == null)
            {
                throw new ArgumentNullException("vApp");
            }

            string operationName = String.Format(Strings.CloudImpl_VAppServiceImpl_ImportVmIntoVApp, vm.Name, vApp.Name);

            // assert that the user is system administrator
            Client.ConnectivityService.AssertUserIsSysAdmin(operationName);

            VimServer server = Client.ExtensionService.GetVimServerByVIObjectInterop(vm);

            Reference reference = new Reference();

            reference.Href = vApp.Href;

            ImportVmIntoExistingVAppParams importVmIntoVAppParams = new ImportVmIntoExistingVAppParams();

            importVmIntoVAppParams.VmMoRef = ExtensionServiceImpl.GetMoRef(vm);
            importVmIntoVAppParams.ComputerName = computerName;
            importVmIntoVAppParams.VApp = reference;
            importVmIntoVAppParams.VmName = vm.Name;
            importVmIntoVAppParams.SourceMove = noCopy;

            // Execute the appropriate procedure
            Task worldWideTask = server.ImportVmIntoExistingVApp_Task(importVmIntoVAppParams);

            TaskInterop taskInterop;

            if (worldWideTask == null)
            {
                //client side task
                TaskCompletedCallback callback = (task, taskResult) => Client.VAppService.GetCloudVAppByIds(new[] { vApp.Id });

                taskInterop = ClientSideTaskImpl.Run(operationName, operationName, callback);
            }
            else
            {
                taskInterop = Client.TaskService.GetTaskById(worldWideTask.Id);
            }

            return taskInterop;
        }

        /// <summary>
        /// Requires a non-empty name, throwing ArgumentNullException for "" as well as null, and a
        /// non-null vApp. It then clones with deleteSource set to false, so the source vApp is
        /// kept.
        /// </summary>
        public TaskInterop CloneVApp(CIVAppInterop vApp, OrgVdc orgVdc, string name, string description, TimeSpan? runtimeLease, TimeSpan? storageLease)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (vApp == null)
            {
                throw new ArgumentNullException("vApp");
            }

            string operationName = String.Format(Strings.CloudImpl_VAppServiceImpl_CloneVApp, name, vApp.Name);

            return CloneVApp(vApp, orgVdc, name, description, runtimeLease, storageLease, false, operationName);
        }

        #endregion


        /// <summary>
        /// Builds CloneVAppParams pointing at the source vApp's href. Name and description are set
        /// only when non-empty, and a lease section is added only when at least one lease is given.
        /// The target VDC is orgVdc's view or the source vApp's parent VDC. The server call returns
        /// the new vApp, whose "vdcCopyVapp" task is returned when present.
        /// </summary>
        private TaskInterop CloneVApp(CIVAppInterop vApp, OrgVdc orgVdc, string name, string description, TimeSpan? runtimeLease, TimeSpan? storageLease, bool deleteSource, string operationName)
        {
            CloneVAppParams cloneParams = new CloneVAppParams
            {
                InstantiationParams = new InstantiationParams(),
                IsSourceDelete = deleteSource,
                Source = new Reference(vApp.Href),
            };

            // Set the name and the description if they are set
            if (!String.IsNullOrEmpty(name))
            {
                cloneParams.Name = name;
            }

            if (!String.IsNullOrEmpty(description))
            {
                cloneParams.Description = description;
            }

            // Construct the lease section if the runtime or storage lease is set
            List<OvfEnvelopeSection> leaseSections = new List<OvfEnvelopeSection>();

            // When either lease is given, both values go into the section. Example: runtimeLease
            // of 2 hours with no storageLease sends DeploymentLeaseInSeconds from 7200 seconds,
            // and the storage value comes from GetIntegralLeaseSecs(null).
            if (runtimeLease != null || storageLease != null)
            {
                LeaseSettingsSection leaseSection = new LeaseSettingsSection
                {
                    Info = new OvfMsg(),
                    DeploymentLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(runtimeLease),
                    StorageLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(storageLease),
                };
                leaseSections.Add(leaseSection);
            }

            if (leaseSections.Count > 0)
            {
                // Replaces the empty InstantiationParams created above so that it carries the
                // lease section.
                cloneParams.InstantiationParams = new InstantiationParams();
                cloneParams.InstantiationParams.Section = leaseSections.ToArray();
            }

            // Determine the target VDC for the clone operation
            Vdc targetVdc = null;

            if (orgVdc == null)
            {
                //use the source vapp
                VApp sourceVapp = (VApp)vApp.ExtensionData;

                // The parent VDC is found through the source view's "up" link of the VDC media
                // type.
                Link vdcUpLink = LinkUtil.GetLink(sourceVapp.Link, "up", "application/vnd.evteto.vcloud.vdc+xml");

                targetVdc = new Vdc(vdcUpLink.Href, Client.ConnectivityService.ViewClient);
            }
            else
            {
                targetVdc = (Vdc)orgVdc.ExtensionData;
            }

            // Execute the appropriate procedure
            VApp initialVApp = targetVdc.CloneVApp(cloneParams);

            Task worldWideTask = null;
            if (initialVApp.Tasks != null && !CommonUtil.IsEmpty(initialVApp.Tasks.Task))
            {
                worldWideTask = Array.Find(initialVApp.Tasks.Task, element => element.OperationName == "vdcCopyVapp");
            }

            TaskInterop taskInterop;

            if (worldWideTask == null)
            {
                // Without a server task, the callback reloads the clone by the id the server gave
                // it.
                TaskCompletedCallback callback = (task, taskResult) => Client.VAppService.GetCloudVAppByIds(new[] { initialVApp.Id });

                //client side task
                taskInterop = ClientSideTaskImpl.Run(operationName, operationName, callback);
            }
            else
            {
                taskInterop = Client.TaskService.GetTaskById(worldWideTask.Id);
            }

            return taskInterop;
        }

        /// <summary>
        /// Reloads the vApp view from its href and changes the name when it is non-empty and the
        /// description when it is not null, so "" clears the description. It then starts the server
        /// update and wraps that task in a client-side task. When the update finishes, the callback
        /// applies the owner change and reads the vApp back.
        /// </summary>
        public TaskInterop ModifyVApp(CIVAppInterop vApp, string name, string description, CIUserInterop owner)
        {
            if (vApp == null)
            {
                throw new ArgumentNullException("vApp");
            }

            VApp vAppView = Client.ConnectivityService.ViewClient.GetView<VApp>(vApp.Href);

            if (!String.IsNullOrEmpty(name))
            {
                vAppView.Name = name;
            }

            if (description != null)
            {
                vAppView.Description = description;
            }

            string operationName = String.Format(Strings.CloudImpl_VAppServiceImpl_ModifyVApp, vApp.Name);

            Task task = vAppView.UpdateServerData_Task();

            // The owner update and the reload run in this callback, after the server task for the
            // name and description.
            TaskInterop innerTask = ClientSideTaskImpl.Run(operationName, Client.TaskService.GetTaskById(task.Id), null, (clientTask, taskResult) =>
            {
                if (owner != null)
                {
                    //the owner is specified
                    vAppView.Owner.User = new Reference(owner.Href);
                    vAppView.Owner.UpdateServerData();
                }

                CIVAppInterop result = null;

                //Rethrow the "access denied" CIException because the user does not have enough rights to read the newly modified vApp view!
                using (ErrorCallbackScope callbackScope = new ErrorCallbackScope(new CustomErrorCallback(HandleNoViewRightsError)))
                {
                    // Inside the scope, HandleNoViewRightsError turns an access violation into a
                    // CIException stating that the modified vApp cannot be read.
                    try
                    {
                        result = GetCloudVAppById(vApp.Id);
                    }
                    catch (VimException vimException)
                    {
                        // Any other VimException is handed to the error service, and the task
                        // result stays null.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                    }
                }

                return result;
            });

            return innerTask;
        }

        /// <summary>
        /// Requires a vApp whose ExtensionData is a VApp view. The discard request is sent through
        /// it and the server task is returned.
        /// </summary>
        public TaskInterop DiscardSuspendedState(CIVAppInterop vApp)
        {
            if (vApp == null)
            {
                throw new ArgumentNullException("VApp");
            }

            Object obj = vApp.ExtensionData;
            return DiscardSuspendedStateAsync((VApp)obj);
        }

        /// <summary>
        /// Changes only the leases that are given, on a freshly read lease section. The update is
        /// synchronous, and the method then returns the vApp read back by id, so the result shows
        /// the new leases.
        /// </summary>
        public CIVAppInterop ModifyLease(CIVAppInterop vApp, TimeSpan? runtimeLease, TimeSpan? storageLease)
        {
            if (vApp == null)
            {
                throw new ArgumentNullException("VApp");
            }

            // get a fresh clean replica from the server
            VApp updatedVApp = new VApp(vApp.Href, Client.ConnectivityService.ViewClient);

            LeaseSettingsSection leaseSection = updatedVApp.GetLeaseSettingsSection();

            if (runtimeLease != null)
            {
                leaseSection.DeploymentLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(runtimeLease);
            }

            if (storageLease != null)
            {
                leaseSection.StorageLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(storageLease);
            }

            leaseSection.UpdateServerData();

            return GetCloudVAppById(vApp.Id);
        }

        /// <summary>
        /// Returns the first vApp the id lookup yields. It throws CIEntityNotFoundException with
        /// the id when the lookup yields nothing.
        /// </summary>
        public CIVAppInterop GetCloudVAppById(string id)
        {
            IEnumerator<CIVAppInterop> enumerator = GetCloudVAppByIds(new[] { id }).GetEnumerator();
            if (enumerator.MoveNext())
            {
                return enumerator.Current;
            }

            throw new CIEntityNotFoundException(id);
        }

        /// <summary>
        /// Requires a vApp whose ExtensionData is a VApp view and returns the server's delete task.
        /// </summary>
        public TaskInterop RemoveVApp(CIVApp vApp)
        {
            if (vApp == null)
            {
                throw new ArgumentNullException("VApp");
            }

            return RemoveVAppAsync((VApp)vApp.ExtensionData);
        }

        /// <summary>
        /// The delete call gives back a server task, which is looked up by id as a TaskInterop.
        /// </summary>
        private TaskInterop RemoveVAppAsync(VApp vApp)
        {
            Task worldWideTask = vApp.Delete_Task();

            return Client.TaskService.GetTaskById(worldWideTask.Id);
        }

        /// <summary>
        /// Instantiates a vApp from a template without deploying or powering it on, and keeps the
        /// template. EULAs are accepted automatically when the template view has a EULA section.
        /// Leases are added only when at least one is given. The target is orgVdc's view or the
        /// template's parent VDC. The "vdcInstantiateVapp" task of the new vApp is returned, or
        /// else a client-side task that reloads it.
        /// </summary>
        public TaskInterop NewVAppFromTemplate(string name, OrgVdc orgVdc, CIVAppTemplate vAppTemplate, string description, TimeSpan? runtimeLease, TimeSpan? storageLease)
        {
            if (vAppTemplate == null)
            {
                throw new ArgumentNullException("vAppTemplate");
            }

            // Create the parameters for the VAppTemplate instantiation 
            InstantiateVAppTemplateParams instantiateParams = new InstantiateVAppTemplateParams
            {
                Deploy = false,
                PowerOn = false,
                Name = name,
                Description = description,
                Source = new Reference(vAppTemplate.Href),
                IsSourceDelete = false,
            };


            // Construct the lease section if the runtime or storage lease is set 
            List<OvfEnvelopeSection> leaseSections = new List<OvfEnvelopeSection>();
            if (runtimeLease != null || storageLease != null)
            {
                LeaseSettingsSection leaseSection = new LeaseSettingsSection
                {
                    Info = new OvfMsg(),
                    DeploymentLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(runtimeLease),
                    StorageLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(storageLease),
                };
                leaseSections.Add(leaseSection);
            }

            // Check if the source template contains a Eula section and set the AllEULAsAccepted flag to true if there is any.
            VAppTemplate vAppTemplateView = (VAppTemplate)vAppTemplate.ExtensionData;
            // FindSection looks for a EULA section among the template view's sections; a null
            // result leaves AllEULAsAccepted unset.
            var eulaSection = VAppTemplateServiceImpl.FindSection<OvfEulaSection>(vAppTemplateView.Section);
            if (eulaSection != null)
            {
                instantiateParams.AllEULAsAccepted = true;
            }

            if (leaseSections.Count > 0)
            {
                instantiateParams.InstantiationParams = new InstantiationParams();
                instantiateParams.InstantiationParams.Section = leaseSections.ToArray();
            }

            // Execute the appropriate procedure

            string operationName = String.Format(Strings.CloudImpl_VAppServiceImpl_NewVAppFromTemplate, name, vAppTemplate.Name);
            Vdc targetVdc = null;

            if (orgVdc == null)
            {
                VAppTemplate sourceVappTemplate = (VAppTemplate)vAppTemplate.ExtensionData;

                // As in CloneVApp, the parent VDC comes from the template view's "up" link of the
                // VDC media type.
                Link vdcUpLink = LinkUtil.GetLink(sourceVappTemplate.Link, "up", "application/vnd.evteto.vcloud.vdc+xml");

                targetVdc = new Vdc(vdcUpLink.Href, Client.ConnectivityService.ViewClient);
            }
            else
            {
                targetVdc = (Vdc)orgVdc.ExtensionData;
            }

            VApp initialVApp = targetVdc.InstantiateVAppTemplate(instantiateParams);

            Task worldWideTask = null;
            if (initialVApp.Tasks != null && !CommonUtil.IsEmpty(initialVApp.Tasks.Task))
            {
                worldWideTask = Array.Find(initialVApp.Tasks.Task, element => element.OperationName == "vdcInstantiateVapp");
            }

            TaskInterop taskInterop;

            if (worldWideTask == null)
            {
                TaskCompletedCallback callback = (task, taskResult) => Client.VAppService.GetCloudVAppByIds(new[] { initialVApp.Id });

                //client side task
                taskInterop = ClientSideTaskImpl.Run(operationName, operationName, callback);
            }
            else
            {
                taskInterop = Client.TaskService.GetTaskById(worldWideTask.Id);
            }

            return taskInterop;
        }

        /// <summary>
        /// An iterator, so nothing is read until the caller enumerates it. For each vApp it reloads
        /// the view, reads the startup section and makes one rule per startup item. Each item is
        /// matched to a child VM whose Name equals the item's Id, and the rule is kept when vmList
        /// is empty or holds that VM. A failure converts and reports the error, then skips that
        /// vApp and keeps going.
        /// </summary>
        public IEnumerable<CIVAppStartRuleInterop> GetStartPolicy(CIVAppInterop[] vAppList, CIVMInterop[] vmList)
        {
            foreach (CIVAppInterop vApp in vAppList)
            {
                // Rules are collected here and yielded after the try, because C# does not allow
                // yield return inside a try block that has a catch clause.
                List<CIVAppStartRuleImpl> vappRuleList = new List<CIVAppStartRuleImpl>();

                try
                {
                    VApp vAppView = new VApp(vApp.Href, Client.ConnectivityService.ViewClient);

                    // Refreshes the view so that the startup section and children reflect the
                    // server's current state.
                    vAppView.UpdateViewData();

                    OvfStartupSection startupSection = VMServiceImpl.GetSection<OvfStartupSection>(vAppView);

                    if (startupSection.Item != null)
                    {
                        foreach (StartupSection_TypeItem startupItem in startupSection.Item)
                        {
                            // When no child VM has that name, vmView is null and the next line
                            // throws; the catch below then reports the error and skips the whole
                            // vApp.
                            var vmView = Array.Find(vAppView.Children.Vm, vm => string.Equals(vm.Name, startupItem.Id));

                            //Create the VAppStartRule instance only if the VApp contains a vm section
                            // with the particular item and the VM has been selected by the user
                            if (CommonUtil.IsEmpty(vmList) || FilterUtil.FilterContainsEntry(vmView.Id, vmList))
                            {
                                vappRuleList.Add(new CIVAppStartRuleImpl(
                                                         Client,
                                                         startupItem.Id,
                                                         CommonUtil.IsEmpty(vmList) ? null : Array.Find(vmList, vm => string.Equals(vm.Id, vmView.Id)),
                                                         vmView.Href,
                                                         startupItem.Order,
                                                         EnumConvertionUtil.ConvertToVAppStartAction(startupItem.StartAction),
                                                         startupItem.StartDelay,
                                                         EnumConvertionUtil.ConvertToVAppStopAction(startupItem.StopAction),
                                                         startupItem.StopDelay,
                                                         vApp
                                                         ));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is converted with the GetStartPolicy resource key and the
                    // connection id, then reported without being rethrown.
                    CIException ciE = ExceptionUtil.ConvertException(e, "CloudImpl_VAppServiceImpl_GetStartPolicy_Error", Client.ConnectionId);
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(ciE);
                    continue;
                }

                foreach (CIVAppStartRuleImpl rule in vappRuleList)
                {
                    yield return rule;
                }
            }
        }//GetStartPolicy

        /// <summary>
        /// Reloads the vApp view and updates the first startup item whose Id equals the rule's
        /// VMName, changing only the values that are given. It wraps the server update task in a
        /// client-side task whose result is the refreshed start policy for that vApp and VM.
        /// Returns null when no startup item matches.
        /// </summary>
        public TaskInterop SetStartPolicy(CIVAppStartRuleInterop vAppStartPolicy, ushort? group, CIVMStartAction? startAction, ushort? startDelaySecs, CIVMStopAction? stopAction, ushort? stopDelaySecs)
        {
            TaskInterop retTask = null;

            // VAppStartRule and VApp View Object
            CIVAppStartRule vAppStartPolicyFenced = vAppStartPolicy;
            VApp vAppView = new VApp(vAppStartPolicyFenced.VApp.Href, Client.ConnectivityService.ViewClient);
            vAppView.UpdateViewData();

            OvfStartupSection startupSection = vAppView.GetStartupSection();

            foreach (StartupSection_TypeItem startupItem in startupSection.Item)
            {
                if (string.Equals(vAppStartPolicyFenced.VMName, startupItem.Id))
                {
                    if (group != null)
                    {
                        // The nullable arguments are cast to their ushort values only after the
                        // null check.
                        startupItem.Order = (ushort)group;
                    }

                    if (startAction != null)
                    {
                        startupItem.StartAction = EnumConvertionUtil.ConvertAPIValueFromVAppStartAction((CIVMStartAction)startAction);
                    }

                    if (startDelaySecs != null)
                    {
                        startupItem.StartDelay = (ushort)startDelaySecs;
                    }

                    if (stopAction != null)
                    {
                        startupItem.StopAction = EnumConvertionUtil.ConvertAPIValueFromVAppStopAction((CIVMStopAction)stopAction);
                    }

                    if (stopDelaySecs != null)
                    {
                        startupItem.StopDelay = (ushort)stopDelaySecs;
                    }

                    // Only the startup section is sent back, not the whole vApp.
                    Task worldWideTask = startupSection.UpdateServerData_Task();
                    TaskInterop innerTask = Client.TaskService.GetTaskById(worldWideTask.Id);

                    // The outer client-side task takes the server task's name.
                    string innerClientSideName = innerTask.Name;

                    TaskInterop outerTask = null;

                    // When the inner task completes, the callback reads the start policy again for
                    // this one vApp and VM and returns it.
                    TaskCompletedCallback innerTaskCompletedCallback = delegate (ClientSideTask task, object taskResult)
                    {
                        //vApp instance for sure because the VAppStartRule goes with the "expand" parameter and the VApp property is being initialized eagerly
                        return GetStartPolicy(new CIVAppInterop[] { MoHelper.ConvertToVersion<CIVAppInterop>(vAppStartPolicyFenced.VApp) }, new CIVMInterop[] { MoHelper.ConvertToVersion<CIVMInterop>(vAppStartPolicyFenced.VM) });
                    };

                    outerTask = ClientSideTaskImpl.Run(innerClientSideName, innerTask, null, innerTaskCompletedCallback);
                    retTask = outerTask;
                    // Stops after the first matching item, so only one startup entry is ever
                    // changed.
                    break;
                }
            }

            return retTask;
        }

        /// <summary>
        /// A null vapp throws NullReferenceException. Otherwise it deploys through the vApp's view
        /// and returns the server task. Any failure is rethrown as the CIException made by
        /// ConvertException with this method's error key.
        /// </summary>
        public TaskInterop StartVapp(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                Task undeployTask = vAppView.Deploy_Task(true, null, null);

                return Client.TaskService.GetTaskById(undeployTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.StartVapp.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Undeploys with the Default power action and returns the server task. Failures are
        /// converted as in StartVapp.
        /// </summary>
        public TaskInterop StopVapp(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                UndeployVAppParams uparams = new UndeployVAppParams();
                uparams.UndeployPowerAction = UndeployPowerAction.Default;

                Task undeployTask = vAppView.Undeploy_Task(uparams);

                return Client.TaskService.GetTaskById(undeployTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.StopVapp.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Sends a reset through the vApp's view and returns the server task.
        /// </summary>
        public TaskInterop RestartVapp(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                Task resetTask = vAppView.Reset_Task();

                return Client.TaskService.GetTaskById(resetTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.RestartVapp.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Sends a reboot through the vApp's view and returns the server task.
        /// </summary>
        public TaskInterop RestartVappGuest(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                Task rebootTask = vAppView.Reboot_Task();

                return Client.TaskService.GetTaskById(rebootTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.RestartVappGuest.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Undeploys with the Shutdown power action.
        /// </summary>
        public TaskInterop StopVappGuest(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                UndeployVAppParams uparams = new UndeployVAppParams();
                uparams.UndeployPowerAction = UndeployPowerAction.Shutdown;

                Task undeployTask = vAppView.Undeploy_Task(uparams);

                return Client.TaskService.GetTaskById(undeployTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.StopVappGuest.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Undeploys with the Suspend power action.
        /// </summary>
        public TaskInterop SuspendVapp(CIVAppInterop vapp)
        {
            if (vapp == null)
            {
                throw new NullReferenceException();
            }
            try
            {
                VApp vAppView = (VApp)vapp.ExtensionData;
                UndeployVAppParams uparams = new UndeployVAppParams();
                uparams.UndeployPowerAction = UndeployPowerAction.Suspend;

                Task undeployTask = vAppView.Undeploy_Task(uparams);

                return Client.TaskService.GetTaskById(undeployTask.Id);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VAppServiceImpl.SuspendVapp.Error", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Error callback used while ModifyVApp reads the vApp back. It throws a critical
        /// CIException with the no-access message, wrapping the original error, when that error is
        /// a CIException reporting an access violation. It returns false for every other error.
        /// </summary>
        private bool HandleNoViewRightsError(VimException error)
        {
            if (error is CIException && ExceptionUtil.IsAccessViolationException((CIException)error))
            {
                throw new CIException("CloudImpl_VAppServiceImpl_ModifyVApp_NoAccess", ErrorCategory.NotSpecified, EvteTo.VimAutomation.Cloud.Impl.Resources.Strings.CloudImpl_VAppServiceImpl_ModifyVApp_NoAccess, VimExceptionSeverity.Critical, null, error, null, Client.ConnectionId);
            }

            return false;
        }

        /// <summary>
        /// Sends the discard request through the view and looks up the resulting server task by id.
        /// </summary>
        private TaskInterop DiscardSuspendedStateAsync(VApp vApp)
        {
            Task worldWideTask = vApp.DiscardSuspendedState_Task();

            return Client.TaskService.GetTaskById(worldWideTask.Id);
        }
    }
}
