namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using System.Collections.Generic;
    using System.Net;

    using EvteTo.VimAutomation.Cloud.Impl.Resources;
    using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
    using EvteTo.VimAutomation.Cloud.Interop.V1;
    using EvteTo.VimAutomation.Cloud.Types.V1;
    using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
    using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
    using EvteTo.VimAutomation.Sdk.Interop.V1;
    using EvteTo.VimAutomation.Sdk.Util10;
    using EvteTo.VimAutomation.Cloud.Impl.V1.Tasks;
    using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    /// <summary>
    /// Service for listing, looking up, creating, updating and deleting vApp networks. Creation and
    /// updates are handed to short-lived helpers built on the same client, and the listing methods
    /// return lazy sequences, so server calls happen only as the caller enumerates.
    /// </summary>
    internal class VAppNetworkServiceImpl : BaseServiceImpl, VAppNetworkService
    {
        /// <summary>
        /// Query field names used to build server-side filters of the form "field==id". For
        /// example, a vApp with Id "x" gives the filter "vApp==x".
        /// </summary>
        private const string VAPP_FIELD_NAME = "vApp";
        private const string ORGNETWORK_FIELD_NAME = "orgNetwork";

        public VAppNetworkServiceImpl(CIClientImpl client)
            : base(client) { }

        //Asynchronous operations

        public TaskInterop CreateDirectCiVAppNetwork(CIVAppInterop vapp, OrgNetworkInterop parentNetwork)
        {
            // A new helper is built for each call, so nothing is carried over from one creation to
            // the next.
            return new VAppNetworkCreationHelper(this.Client).CreateDirectCiVAppNetwork(vapp, parentNetwork);
        }

        public TaskInterop CreateRoutedCiVAppNetwork(string description, bool firewallEnabled, string dnsSuffix,
            IPAddress gateway, string name, IPAddress netmask, OrgNetworkInterop parentNetwork, IPAddress primaryDns,
            IPAddress secondaryDns, IPRangeList staticIpPool, CIVAppInterop vapp)
        {
            return new VAppNetworkCreationHelper(this.Client).CreateRoutedCiVAppNetwork(description, firewallEnabled, dnsSuffix,
                gateway, name, netmask, parentNetwork, primaryDns,
                secondaryDns, staticIpPool, vapp);
        }

        #region Helper methods

        /// <summary>
        /// Converts an IPRangeList to its view representation.
        /// </summary>
        /// <param name="staticIpPool">The IpRangeList to convert.</param>
        /// <returns>The view representation of the IpRangeList.</returns>
        internal static Views.IpRanges ConvertIpRangeListToView(IPRangeList staticIpPool)
        {
            // The array is sized from the pool count, so every slot is filled by the loop below.
            // An empty pool gives an empty array, not null. For example, two ranges give an
            // IpRange array of length 2.
            var view = new Views.IpRanges
            {
                IpRange = new Views.IpRange[staticIpPool.Count]
            };

            for (int i = 0; i < staticIpPool.Count; i++)
            {
                IPRange currRange = staticIpPool[i];
                // Start and end addresses are written in their text form, and the range order of
                // the pool is kept.
                view.IpRange[i] = new Views.IpRange()
                {
                    StartAddress = currRange.FirstAddress.ToString(),
                    EndAddress = currRange.LastAddress.ToString()
                };
            }
            return view;
        }
        #endregion

        public IEnumerable<TaskInterop> UpdateVAppNetworkBasicSettings(IList<CIVAppNetworkInterop> networkList,
            string description, string dnsSuffix, string name, IPAddress primaryDns, IPAddress secondaryDns,
            IPRangeList staticIpPool)
        {
            return new VAppNetworkUpdateHelper(this.Client).UpdateVAppNetworkBasicSettings(networkList,
                description, dnsSuffix, name, primaryDns, secondaryDns,
                staticIpPool);
        }

        public IEnumerable<TaskInterop> UpdateVAppNetworkUplinkSettings(IList<CIVAppNetworkInterop> networkList,
            bool? fenced, bool? firewallEnabled, bool? natEnabled, OrgNetworkInterop parentNetwork)
        {
            return new VAppNetworkUpdateHelper(this.Client).UpdateVAppNetworkUplinkSettings(networkList,
                fenced, firewallEnabled, natEnabled, parentNetwork);
        }

        /// <summary>
        /// Gets a list of vApp networks that fulfill the filter criteria.
        /// </summary>
        /// <param name="vappList">Filter - a list of vApps.</param>
        /// <param name="nameFilter">Filter - an optional array of name filters using standard globbing.</param>
        /// <param name="connectionType">Filter - an optional Connection Type filter.</param>
        /// <returns>Lazy IEnumerable of vApp networks.</returns>
        public IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(CIVAppInterop[] vappList, string[] nameFilter,
                                                                       CIVAppNetworkConnectionType[] connectionType)
        {
            //get non null vApp list
            if (CommonUtil.IsEmpty(vappList))
            {
                //full retrieval
                //retrieve all vApp networks - do not filter by anything, nameFilter will be applied later in the pipeline
                IEnumerable<CIVAppNetworkImpl> vappNetworkList;

                try
                {
                    // With no vApps given, no server-side filter is used and every vApp network
                    // visible to the connection is queried. Only the name, connection-type and
                    // parent filters narrow the result.
                    vappNetworkList = GetVAppNetwork(serverSideFilter: null,
                                                     nameFilter: nameFilter,
                                                     connectionType: connectionType,
                                                     parentNetwork: null);
                }
                catch (System.Exception ex)
                {
                    // In full retrieval a failure is converted and thrown to the caller. In the
                    // per-vApp branch below, a failure is only reported and that vApp is skipped.
                    throw ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                                         Client.ConnectionId);
                }

                foreach (var vappNetwork in vappNetworkList)
                {
                    yield return vappNetwork;
                }
            }
            else
            {
                // Results keep the order of the vApp list. A vApp given twice is queried twice, so
                // its networks are yielded twice.
                foreach (CIVAppInterop vapp in vappList)
                {
                    //get vApp networks for a certain vApp id
                    string serverSideFilter = string.Format("{0}=={1}", VAPP_FIELD_NAME, vapp.Id);
                    IEnumerable<CIVAppNetworkImpl> vappNetworkList;

                    try
                    {
                        vappNetworkList = GetVAppNetwork(serverSideFilter: serverSideFilter,
                                                         nameFilter: nameFilter,
                                                         connectionType: connectionType,
                                                         parentNetwork: null);
                        vappNetworkList = CommonUtil.CollectStreamToArray(vappNetworkList);
                    }
                    catch (System.Exception ex)
                    {
                        VimException error =
                                        ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                                                       Client.ConnectionId);
                        // The error is reported, not thrown, so one failing vApp does not stop the
                        // networks of the other vApps from being listed.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                        continue;
                    }

                    foreach (var vappNetwork in vappNetworkList)
                    {
                        yield return vappNetwork;
                    }
                }
            }
        }

        public CIVAppNetworkInterop GetVAppNetworkByExactName(string name, CIVAppInterop vapp)
        {
            // Both arguments are required. An empty name is rejected with the same exception as a
            // null one.
            if (vapp == null)
            {
                throw new System.ArgumentNullException("vapp");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new System.ArgumentNullException("name");
            }

            string serverSideFilter = null;
            CIVAppNetworkImpl result = null;

            //Construct filter
            serverSideFilter = string.Format("{0}=={1}",
                                             VAPP_FIELD_NAME,
                                             vapp.Id); //server-side filter where vApp id


            IEnumerable<CIVAppNetworkImpl> vappNetworkList;
            //We cache the data since the Enumerable we get is lazy and lastly we want to verify only non-empty content.
            try
            {
                // The name goes through the wildcard name query, so a name holding glob characters
                // can match more than one network.
                vappNetworkList = GetVAppNetwork(serverSideFilter: serverSideFilter,
                                                 nameFilter: new string[] { name },
                                                 connectionType: null,
                                                 parentNetwork: null);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetworkByExactName_CIError",
                                                     Client.ConnectionId);
            }

            // The lazy sequence is collected first so the server query runs here, while the caller
            // waits, and so an empty result can be checked.
            var data = CommonUtil.CollectStreamToArray(vappNetworkList);
            if (!CommonUtil.IsEmpty(data))
            {
                // When several networks match, only the first one returned by the query is used.
                // When none match, null is returned rather than an exception.
                result = data[0];
            }

            return result;
        }

        /// <summary>
        /// Gets a list of vApp networks that fulfill the filter criteria.
        /// </summary>
        /// <param name="orgNetworkList">Filter - a list of organization networks.</param>
        /// <param name="nameFilter">Filter - an optional array of name filters using standard globbing.</param>
        /// <param name="connectionType">Filter - an optional Connection Type filter.</param>
        /// <returns>Lazy IEnumerable of vApp networks.</returns>
        public IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(OrgNetworkInterop[] orgNetworkList,
                                                                        string[] nameFilter,
                                                                        Types.V1.CIVAppNetworkConnectionType[] connectionType)
        {
            // An empty org network list is rejected too, because there is no full-retrieval
            // fallback for this overload.
            if (CommonUtil.IsEmpty(orgNetworkList))
            {
                throw new System.ArgumentNullException("orgNetworkList");
            }

            foreach (var orgNetwork in orgNetworkList)
            {
                string relationFilter = string.Format("{0}=={1}",
                                                      ORGNETWORK_FIELD_NAME,
                                                      orgNetwork.Id); //server-side filter where org network id

                // The relation query finds the vApps connected to this org network. Each record Id
                // is then used as the vApp id in the vApp network filter.
                IEnumerable<Views.QueryResultVAppOrgNetworkRelationRecord> records = Client.QueryService.GetIdRecords<Views.QueryResultVAppOrgNetworkRelationRecord>(relationFilter);

                foreach (var record in records)
                {
                    string serverSideFilter = string.Format("{0}=={1}",
                                                            VAPP_FIELD_NAME,
                                                            record.Id); //server-side filter where vApp id

                    IEnumerable<CIVAppNetworkImpl> vappNetworkList;

                    try
                    {
                        // The org network id is passed as the parent filter. A vApp can hold
                        // networks attached elsewhere, and this filter keeps only the ones whose
                        // parent is this org network.
                        vappNetworkList = GetVAppNetwork(serverSideFilter: serverSideFilter,
                                                         nameFilter: nameFilter,
                                                         connectionType: connectionType,
                                                         parentNetwork: orgNetwork.Id);
                        vappNetworkList = CommonUtil.CollectStreamToArray(vappNetworkList);
                    }
                    catch (System.Exception ex)
                    {
                        VimException error =
                                        ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                                                       Client.ConnectionId);
                        // A failure for one vApp is reported and skipped, so the remaining vApps
                        // and org networks are still processed.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                        continue;
                    }

                    foreach (var vappNetwork in vappNetworkList)
                    {
                        yield return vappNetwork;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the vApp Network instances given their IDs
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(params string[] idList)
        {
            // async mode, we will get an exception if the id list contains non existing IDs.
            IEnumerable<SchemaConvertable> viewList = this.Client.ViewService.GetCiView(idList);

            // perform the conversion from views to objects
            foreach (SchemaConvertable view in viewList)
            {
                // Only vApp network views become results. Any other view kind ends the whole
                // enumeration with InvalidArgument.
                if (view is VAppNetwork)
                {
                    var vappNetworkView = (VAppNetwork)view;
                    // Administrators get the admin record type and other users get the plain one.
                    // Both feed the same object construction.
                    if (IsSysAdmin)
                    {
                        QueryResultAdminVAppNetworkRecord orgNetworkRecord;

                        try
                        {
                            // The record is looked up by both the view Id and the view Name.
                            orgNetworkRecord = Client.QueryService.GetIdRecordByView<QueryResultAdminVAppNetworkRecord>(
                                vappNetworkView.Id, vappNetworkView.Name);
                        }
                        catch (System.Exception ex)
                        {
                            VimException error = ExceptionUtil.ConvertException(
                                    ex,
                                    "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                    Client.ConnectionId);
                            // Also log the error, as it will be discarded.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);

                            // Skip the rest of the operation, however,
                            // do not fail all the queries but continue with other results.
                            continue;
                        }
                        // out of the try-catch
                        yield return CreateVAppNetwork(orgNetworkRecord, (VAppNetwork)view);
                    }
                    else
                    {
                        QueryResultVAppNetworkRecord orgNetworkRecord;

                        try
                        {
                            // This mirrors the admin branch with the non-admin record type. A
                            // lookup failure skips only this view.
                            orgNetworkRecord = Client.QueryService.GetIdRecordByView<QueryResultVAppNetworkRecord>(
                                vappNetworkView.Id, vappNetworkView.Name);
                        }
                        catch (System.Exception ex)
                        {
                            VimException error = ExceptionUtil.ConvertException(
                                    ex,
                                    "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                    Client.ConnectionId);
                            // Also log the error, as it will be discarded.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);

                            // Skip the rest of the operation, however,
                            // do not fail all the queries but continue with other results.                            
                            continue;
                        }
                        // out of the try-catch
                        yield return CreateVAppNetwork(orgNetworkRecord, (VAppNetwork)view);
                    }
                }
                else
                {
                    // The message names the entity Id when the view exposes one. Otherwise it
                    // lists every requested id, because the single bad id cannot be told apart.
                    throw new InvalidArgument("CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_InvalidId",
                                                string.Format(
                                                    Strings.CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_InvalidId,
                                                    view is Entity ? ((Entity)view).Id : string.Join(", ", idList)),
                                                "Id",
                                                Client.ConnectionId);
                }
            }
        }

        /// <summary>
        /// Creates a VAppNetwork with limited data (only id and name, the rest is retrieved when necessary)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal CIVAppNetworkImpl CreateSmartLazyVAppNetwork(string id, string name)
        {
            // Only the id and name are set here. Per the summary above, the remaining data is
            // loaded when it is first needed.
            return new CIVAppNetworkImpl(id, name, Client);
        }

        #region Helper methods

        /// <summary>
        /// Gets a list of vApp networks that fulfill the filter criteria.
        /// </summary>
        /// <remarks>
        /// The parentNetwork is an intentionally hidden parameter for the caller with public API.</remarks>
        /// <param name="serverSideFilter">Server-side filter.</param>
        /// <param name="nameFilter">Client-side filter - name filter.</param>
        /// <param name="connectionType">Client-side filter - an optional Connection Type filter.</param>
        /// <param name="parentNetwork">Client-side filter - an optional Org Network Id filter.</param>
        /// <returns>Lazy IEnumerable of vApp networks.</returns>
        private IEnumerable<CIVAppNetworkImpl> GetVAppNetwork(string serverSideFilter, string[] nameFilter,
                                                              IEnumerable<CIVAppNetworkConnectionType> connectionType,
                                                              string parentNetwork)
        {
            // The record type depends on the caller's role, but both branches share the same
            // filtering and construction steps.
            if (IsSysAdmin)
            {
                //build query

                //where the server-side filter applies
                IEnumerable<QueryResultAdminVAppNetworkRecord> adminVappNetworkRecords = null;

                try
                {
                    // A non-empty name filter switches to the wildcard name query, with the
                    // server-side filter still applied. An empty filter queries by the server-side
                    // filter alone. A null server-side filter means no server-side narrowing.
                    if (!CommonUtil.IsEmpty(nameFilter))
                    {
                        adminVappNetworkRecords = Client.QueryService.GetIdRecordsByWildcardNames<QueryResultAdminVAppNetworkRecord>(nameFilter, serverSideFilter);
                    }
                    else
                    {
                        adminVappNetworkRecords = Client.QueryService.GetIdRecords<QueryResultAdminVAppNetworkRecord>(serverSideFilter);
                    }
                }
                catch (System.Exception ex)
                {
                    // A query failure is converted to a VimException and rethrown. The public
                    // overloads decide whether to report it or throw it.
                    throw (ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                                          Client.ConnectionId));
                }

                // Connection type and parent network are checked on the client side. Each record
                // needs its full view to do this.
                IEnumerable<CIVAppNetworkImpl> vappNetworkList = ProcessAdminVAppNetworkQueryRecords(
                    adminVappNetworkRecords, connectionType, parentNetwork);

                foreach (var vappNetwork in vappNetworkList)
                {
                    yield return vappNetwork;
                }
            }
            else
            {
                //build query

                //where the server-side filter applies. Prefer name filter first
                IEnumerable<QueryResultVAppNetworkRecord> vappNetworkRecords = null;

                try
                {
                    if (!CommonUtil.IsEmpty(nameFilter))
                    {
                        vappNetworkRecords = Client.QueryService.GetIdRecordsByWildcardNames<QueryResultVAppNetworkRecord>(nameFilter, serverSideFilter);
                    }
                    else
                    {
                        vappNetworkRecords = Client.QueryService.GetIdRecords<QueryResultVAppNetworkRecord>(serverSideFilter);
                    }
                }
                catch (System.Exception ex)
                {
                    throw (ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkServiceImpl_GetVAppNetwork_CIError",
                                                          Client.ConnectionId));
                }

                IEnumerable<CIVAppNetworkImpl> vappNetworkList = this.ProcessVAppNetworkQueryRecords(
                    vappNetworkRecords, connectionType, parentNetwork);

                foreach (var vappNetwork in vappNetworkList)
                {
                    yield return vappNetwork;
                }
            }
        }

        /// <summary>
        /// Gets a list of vApp networks that fulfill the filter criteria and processes QueryResultAdminVAppNetworkRecord objects.
        /// </summary>
        /// <param name="orgAdminNetworkRecords">Administrator vApp network query records.</param>
        /// <param name="connectionTypeFilter">Client-side filter - an optional Connection Type filter.</param>
        /// <param name="parentNetwork">Client-side filter - an optional Org Network Id filter.</param>
        /// <returns>Lazy IEnumerable of vApp networks.</returns>
        private IEnumerable<CIVAppNetworkImpl> ProcessAdminVAppNetworkQueryRecords(IEnumerable<QueryResultAdminVAppNetworkRecord> orgAdminNetworkRecords, IEnumerable<CIVAppNetworkConnectionType> connectionTypeFilter, string parentNetwork)
        {
            // Each record costs one extra view request. A failed request is reported and that
            // record is skipped, so one bad network does not end the listing.
            foreach (var adminRecord in orgAdminNetworkRecords)
            {
                VAppNetwork vappNetworkView;

                try
                {
                    vappNetworkView = (VAppNetwork)Client.ConnectivityService.ViewClient.GetView(adminRecord.Id, (CIViewLevel?)null);
                }
                catch (System.Exception ex)
                {
                    VimException error = ExceptionUtil.ConvertException(ex,
                        "CloudImpl_VAppNetworkServiceImpl_ProcessAdminVAppNetworkQueryRecords_CIError", Client.ConnectionId);
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                    continue;
                }

                // Records that fail the connection-type or parent filter are dropped without any
                // error.
                if (MatchVAppNetworkView(vappNetworkView, connectionTypeFilter, parentNetwork))
                {
                    yield return CreateVAppNetwork(adminRecord, vappNetworkView);
                }
            }
        }

        /// <summary>
        /// Gets a list of vApp networks that fulfill the filter criteria and processes QueryResultVAppNetworkRecord objects.
        /// </summary>
        /// <param name="orgNetworkRecords">vApp networks query records.</param>
        /// <param name="connectionTypeFilter">Client-side filter - an optional Connection Type filter.</param>
        /// <param name="parentNetwork">Client-side filter - an optional Org Network Id filter.</param>
        /// <returns>Lazy IEnumerable of vApp networks.</returns>
        private IEnumerable<CIVAppNetworkImpl> ProcessVAppNetworkQueryRecords(IEnumerable<QueryResultVAppNetworkRecord> orgNetworkRecords, IEnumerable<CIVAppNetworkConnectionType> connectionTypeFilter, string parentNetwork)
        {
            foreach (var record in orgNetworkRecords)
            {
                VAppNetwork vappNetworkView;

                try
                {
                    // Same steps as the admin version, applied to non-admin records. The error id
                    // reported is the admin one.
                    vappNetworkView = (VAppNetwork)Client.ConnectivityService.ViewClient.GetView(record.Id, (CIViewLevel?)null);
                }
                catch (System.Exception ex)
                {
                    VimException error = ExceptionUtil.ConvertException(ex,
                        "CloudImpl_VAppNetworkServiceImpl_ProcessAdminVAppNetworkQueryRecords_CIError", Client.ConnectionId);
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                    continue;
                }

                if (MatchVAppNetworkView(vappNetworkView, connectionTypeFilter, parentNetwork))
                {
                    yield return CreateVAppNetwork(record, vappNetworkView);
                }
            }
        }

        /// <summary>
        /// Creates a vApp Network object and initializes it with Admin result and vApp Network view data
        /// </summary>
        private CIVAppNetworkImpl CreateVAppNetwork(QueryResultAdminVAppNetworkRecord adminQueryRecord, VAppNetwork vappNetworkView)
        {
            // Network configuration
            IPAddress gateway;
            // TryParse leaves the address null when the text is null, empty or not an address, so
            // a missing gateway, DNS or netmask value becomes null instead of throwing.
            IPAddress.TryParse(adminQueryRecord.Gateway, out gateway);

            IPAddress primaryDns;
            IPAddress.TryParse(adminQueryRecord.Dns1, out primaryDns);

            IPAddress secondaryDns;
            IPAddress.TryParse(adminQueryRecord.Dns2, out secondaryDns);

            IPAddress netmask;
            IPAddress.TryParse(adminQueryRecord.Netmask, out netmask);

            // Create Lazy Load objects
            CIVAppImpl vapp = Client.VAppService.CreateSmartLazyVApp(adminQueryRecord.VApp, adminQueryRecord.VappName);
            OrgNetworkImpl parentOrgNetwork = null;
            bool natEnabled = false;
            bool firewallEnabled = false;
            // Routed is only an initial value. It is always replaced by the result of
            // GetNetworkConnectionType below.
            CIVAppNetworkConnectionType connectionType = CIVAppNetworkConnectionType.Routed;

            // A network with no parent, such as an isolated one, keeps a null parent org network.
            if (vappNetworkView.Configuration.ParentNetwork != null)
            {
                // Create smart lazy org parent network
                parentOrgNetwork = Client.OrganizationNetworkService.CreateSmartLazyOrgNetwork(
                    vappNetworkView.Configuration.ParentNetwork);
            }

            // The connection type comes from the view's configuration, not from the query record.
            connectionType = GetNetworkConnectionType(vappNetworkView.Configuration);

            GetNetworkServicesStatus(vappNetworkView.Configuration, out natEnabled, out firewallEnabled);

            // The id, name and DNS suffix come from the query record, while the description, href,
            // IP pool and view come from the fetched view. IpScope is dereferenced without a null
            // check, so the view is expected to always carry one.
            return new CIVAppNetworkImpl(adminQueryRecord.Id, adminQueryRecord.Name, vappNetworkView.Description,
                    vappNetworkView.Href, "application/vnd.evteto.vcloud.network+xml",
                    gateway, primaryDns, secondaryDns, netmask, adminQueryRecord.DnsSuffix,
                    OrganizationNetworkServiceImpl.GetStaticIPPool(vappNetworkView.Configuration.IpScope.IpRanges),
                    connectionType, firewallEnabled, natEnabled, parentOrgNetwork, vapp, vappNetworkView, Client);
        }

        /// <summary>
        /// Creates a vApp Network object and initializes it with non-Admin result and vApp Network view data
        /// </summary>
        private CIVAppNetworkImpl CreateVAppNetwork(QueryResultVAppNetworkRecord queryRecord, VAppNetwork vappNetworkView)
        {
            //configuration
            IPAddress gateway;
            // Same as the admin variant: an address that cannot be parsed becomes null.
            IPAddress.TryParse(queryRecord.Gateway, out gateway);

            IPAddress primaryDns;
            IPAddress.TryParse(queryRecord.Dns1, out primaryDns);

            IPAddress secondaryDns;
            IPAddress.TryParse(queryRecord.Dns2, out secondaryDns);

            IPAddress netmask;
            IPAddress.TryParse(queryRecord.Netmask, out netmask);

            // Create Lazy Load objects
            CIVAppImpl vapp = Client.VAppService.CreateSmartLazyVApp(queryRecord.VApp, queryRecord.VAppName);
            OrgNetworkImpl parentOrgNetwork = null;
            bool natEnabled = false;
            bool firewallEnabled = false;
            CIVAppNetworkConnectionType connectionType = CIVAppNetworkConnectionType.Routed;

            if (vappNetworkView.Configuration.ParentNetwork != null)
            {
                // Create smart lazy org parent network
                parentOrgNetwork = Client.OrganizationNetworkService.CreateSmartLazyOrgNetwork(
                    vappNetworkView.Configuration.ParentNetwork);
            }

            connectionType = GetNetworkConnectionType(vappNetworkView.Configuration);

            GetNetworkServicesStatus(vappNetworkView.Configuration, out natEnabled, out firewallEnabled);

            // Same construction as the admin variant, with fields taken from the non-admin record.
            return new CIVAppNetworkImpl(queryRecord.Id, queryRecord.Name, vappNetworkView.Description,
                vappNetworkView.Href, "application/vnd.evteto.vcloud.network+xml",
                gateway, primaryDns, secondaryDns, netmask, queryRecord.DnsSuffix,
                OrganizationNetworkServiceImpl.GetStaticIPPool(vappNetworkView.Configuration.IpScope.IpRanges),
                connectionType, firewallEnabled, natEnabled, parentOrgNetwork, vapp, vappNetworkView, Client);
        }

        /// <summary>
        /// Filters the VApp network view by the specified parent network and connection type.
        /// </summary>
        private static bool MatchVAppNetworkView(VAppNetwork vappNetworkView,
                                                IEnumerable<CIVAppNetworkConnectionType> connectionTypeFilter,
                                                string parentNetwork)
        {
            var configuration = vappNetworkView.Configuration;
            // Everything matches until a filter rules it out. With no parent id and an empty type
            // filter, every view passes.
            bool match = true;

            if (!string.IsNullOrEmpty(parentNetwork))
            {
                // When a parent filter is set, a network with no parent never matches.
                if (configuration.ParentNetwork == null)
                {
                    match = false;
                }
                else
                {
                    // The id is taken from the parent href and compared without regard to case.
                    match = parentNetwork.Equals(IdUtil.GetIdFromUrl(configuration.ParentNetwork.Href, OrgNetworkImpl.ApiTypeInfo.IdTypeName),
                                                 System.StringComparison.OrdinalIgnoreCase);
                }
            }

            //Filter by connection type
            if(match && !CommonUtil.IsEmpty(connectionTypeFilter))
            {
                CIVAppNetworkConnectionType network = GetNetworkConnectionType(configuration);

                bool found = false;
                foreach (CIVAppNetworkConnectionType type in connectionTypeFilter)
                {
                    if (network == type)
                    {
                        found = true;
                        break;
                    }
                }
                // A match requires the network's type to equal one of the listed types.
                match = found;
            }

            return match;
        }

        /// <summary>
        /// Retrieves the vApp network services status.
        /// </summary>
        private static void GetNetworkServicesStatus(NetworkConfiguration vappNetworkConfiguration, out bool natEnabled, out bool firewallEnabled)
        {
            // Both flags start as false, so missing features or a missing IsEnabled value read as
            // disabled.
            natEnabled = false;
            firewallEnabled = false;

            // Gets the firewall service enabled status
            if (vappNetworkConfiguration.Features != null)
            {
                foreach (NetworkService feature in vappNetworkConfiguration.Features)
                {
                    // If several services of the same kind are present, the last one in the list
                    // decides the flag.
                    if (feature is FirewallService)
                    {
                        firewallEnabled = (feature as FirewallService).IsEnabled.GetValueOrDefault(false);
                    }
                    if (feature is NatService)
                    {
                        natEnabled = (feature as NatService).IsEnabled.GetValueOrDefault(false);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the vApp network connection type.
        /// </summary>
        private static CIVAppNetworkConnectionType GetNetworkConnectionType(NetworkConfiguration vappNetworkConfiguration)
        {
            CIVAppNetworkConnectionType connectionType;
            // Fence mode is checked before the IP scope: "bridged" maps to Direct and "isolated"
            // to Isolated, whatever the scope says. For any other fence mode, an inherited IP
            // scope means Nat and an own IP scope means Routed. FenceMode and IpScope must be
            // non-null when they are reached.
            if (vappNetworkConfiguration.FenceMode.ToLower() == "bridged")
            {
                // Bridged
                connectionType = CIVAppNetworkConnectionType.Direct;
            }
            else if (vappNetworkConfiguration.FenceMode.ToLower() == "isolated")
            {
                // Isolated
                connectionType = CIVAppNetworkConnectionType.Isolated;
            }
            else if (vappNetworkConfiguration.IpScope.IsInherited)
            {
                // Natrouted
                connectionType = CIVAppNetworkConnectionType.Nat;
            }
            else
            {
                // Routed
                connectionType = CIVAppNetworkConnectionType.Routed;
            }
            return connectionType;
        }

        /// <summary>
        /// Throws <see cref="ConnectionMismatchExceptionImpl"/> if the 2 objects are
        /// related to different server connections.
        /// </summary>
        /// <param name="obj1">The 1st object to check.</param>
        /// <param name="obj2">The 2nd object to check.</param>
        /// <param name="parameterName1">The name of the 1st parameter (for use in exception).</param>
        /// <param name="parameterName2">The name of the 2nd parameter (for use in exception).</param>
        internal static void TryVerifySameConnection(CIObjectInterop obj1, CIObjectInterop obj2,
                                                    string parameterName1, string parameterName2)
        {
            // The check is skipped if either object is null, so a missing optional argument never
            // raises a mismatch.
            if (obj1 == null || obj2 == null)
            {
                return;
            }

            // Objects are treated as belonging to the same server connection only when their
            // connection ids are equal.
            if (obj1.Client.ConnectionId != obj2.Client.ConnectionId)
            {
                var parameterNames = new List<string>();
                // Null parameter names are left out, so the exception can list fewer than two
                // names.
                if (parameterName1 != null)
                {
                    parameterNames.Add(parameterName1);
                }
                if (parameterName2 != null)
                {
                    parameterNames.Add(parameterName2);
                }
                // Both connection ids are passed in argument order, so the exception shows which
                // connection each object uses.
                string[] connectionIds = { obj1.Client.ConnectionId, obj2.Client.ConnectionId };

                throw new ConnectionMismatchExceptionImpl(
                    parameterNames.ToArray(),
                    connectionIds);
            }
        }
        #endregion

        /// <summary>
        /// Removes the specified vApp networks from the network configuration of their vApps.
        /// </summary>
        /// <param name="networkList">The vApp networks to remove.</param>
        /// <returns>Lazy IEnumerable of the update tasks.</returns>
        public IEnumerable<CITaskInterop> DeleteVAppNetwork(ICollection<CIVAppNetworkInterop> networkList)
        {
            // Removal rewrites the vApp's network configuration section without the network, then
            // sends the whole section back to the server.
            var viewHelper = new VAppNetworkViewHelper(Client);

            foreach (CIVAppNetworkInterop network in networkList)
            {
                // The section is read fresh for each network. Several networks of the same vApp
                // are therefore removed by successive updates, each based on the state the server
                // returns at that point.
                NetworkConfigSection section = viewHelper.GetVAppNetworkConfigSection(network);
                int networkConfigIndex = viewHelper.LocateVAppNetworkConfigurationIndexForNetwork(section, network);

                var configurations = new List<VAppNetworkConfiguration>(section.NetworkConfig);
                // The index must point into this section's list. Only that single entry is
                // removed, and the other configurations keep their order.
                configurations.RemoveAt(networkConfigIndex);
                section.NetworkConfig = configurations.ToArray();

                Views.Task taskView = null;

                try
                {
                    taskView = section.UpdateServerData_Task();
                }
                catch (System.Exception ex)
                {
                    VimException error = ExceptionUtil.ConvertException(ex,
                        "CloudImpl_VAppNetworkUpdateHelper_UpdateVAppNetworkUplinkSettings_CIError", Client.ConnectionId);
                    // A failed update is reported and no task is returned for that network, and
                    // the loop moves on to the next one.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                }

                // Only networks whose update request produced a task appear in the result, so the
                // result can be shorter than the input list.
                if (taskView != null)
                {
                    yield return CiTaskServiceProviderImpl.CreateTaskByView(taskView, Client);
                }
            }
        }
    }
}
