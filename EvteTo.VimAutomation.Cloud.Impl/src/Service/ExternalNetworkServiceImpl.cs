/*
 * Finds external networks for system administrators and builds ExternalNetworkImpl objects from
 * network query records. Each public lookup first asserts that the caller is a system
 * administrator. It then scans all network records, filtered by name and VLAN ID, or takes the
 * networks available on given provider VDCs, or takes an explicit ID list; the provider VDC path
 * hands its IDs to the ID path. Each record is resolved through CreateExternalNetworkForSysAdmin,
 * which fetches the entity, finds its extension link and copies the record fields and extra
 * attributes. Lookups are iterators, so queries and entity fetches run only as the caller
 * enumerates.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using System.Net;

    using EvteTo.VimAutomation.Cloud.Impl.Resources;
    using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
    using EvteTo.VimAutomation.Cloud.Interop.V1;
    using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
    using EvteTo.VimAutomation.Cloud.Types.V1;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Sdk.Util10;

    using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
    using ProviderVdc = EvteTo.VimAutomation.Cloud.Types.V1.ProviderVdc;

    /// <summary>
    /// Service object of external networks
    /// </summary>
    internal class ExternalNetworkServiceImpl : BaseServiceImpl, ExternalNetworkService
    {
        /// <summary>
        /// Name of the extra query record attribute that holds the VLAN ID; used for filtering and
        /// when building the object.
        /// </summary>
        private const String VlanIdFieldName = "vlanId";

        /// <summary>
        /// Create a new ExternalNetworkService
        /// </summary>
        public ExternalNetworkServiceImpl(CIClientImpl client) : base(client)
        {
        }

        /// <summary>
        /// <see cref="ExternalNetworkService.GetCloudExternalNetwork(String[], String[], ProviderVdc[])"/>
        /// </summary>
        public IEnumerable<ExternalNetworkInterop> GetCloudExternalNetwork(String[] nameFilter, String[] vlanId, ProviderVdc[] providerVdc)
        {
            // Runs as soon as the method is called, because this method only chooses an iterator,
            // and that iterator's queries run later, on enumeration.
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExternalNetworkServiceImpl_GetCloudExternalNetwork_OperationName);
            // When CommonUtil.IsEmpty judges providerVdc empty, every network record is scanned;
            // otherwise only networks available on the given provider VDCs are considered.
            return CommonUtil.IsEmpty(providerVdc) ? GetCloudExternalNetwork(nameFilter, vlanId)
                                                   : GetCloudExternalNetworkByParentProviderVdc(nameFilter, vlanId, providerVdc);
        }

        /// <summary>
        /// <see cref="ExternalNetworkService.GetCloudExternalNetwork(String[])"/>
        /// </summary>
        public IEnumerable<ExternalNetworkInterop> GetCloudExternalNetwork(String[] idFilter)
        {
            // Same eager check as the filtered overload, before the lazy ID lookup is returned.
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExternalNetworkServiceImpl_GetCloudExternalNetwork_OperationName);
            return GetCloudExternalNetworkById(idFilter);
        }

        /// <summary>
        /// <see cref="ExternalNetworkService.GetVellatroExtensionData"/>
        /// </summary>
        public VELLATROExternalNetwork GetVellatroExtensionData(String href, String type)
        {
            // The view is fetched by href alone; the type argument plays no part.
            return Client.ConnectivityService.ViewClient.GetView<VELLATROExternalNetwork>(href);
        }

        /// <summary>
        /// Retrieves the external network static IP pool into a class object
        /// </summary>
        /// <param name="externalNetwork">The external network</param>
        /// <returns>external network static IP pool object; null if not found</returns>
        internal static IPRangeList GetExternalNetworkStaticIPPool(VELLATROExternalNetwork externalNetwork)
        {
            // Stays null unless the whole chain from network to IpRange array is present; an empty
            // IpRange array instead gives an empty IPRangeList.
            IPRangeList result = null;
            if (externalNetwork != null && externalNetwork.Configuration != null && externalNetwork.Configuration.IpScope != null
                && externalNetwork.Configuration.IpScope.IpRanges != null && externalNetwork.Configuration.IpScope.IpRanges.IpRange != null)
            {
                IpRange[] ipRanges = externalNetwork.Configuration.IpScope.IpRanges.IpRange;
                List<IPRange> ranges = new List<IPRange>();
                foreach (IpRange ipRange in ipRanges)
                {
                    // Ranges keep their view order; an address that fails to parse becomes null
                    // inside its IPRange.
                    ranges.Add(CreateIPRange(ipRange));
                }
                result = new IPRangeList(ranges);
            }
            return result;
        }

        #region Manufacturing

        /// <summary>
        /// Create ExternalNetworkImpl from a QueryResultNetworkRecord.
        /// </summary>
        /// <param name="record">QueryResultNetworkRecord</param>
        /// <returns>ExternalNetworkImpl.</returns>
        internal ExternalNetworkImpl CreateExternalNetworkForSysAdmin(QueryResultNetworkRecord record)
        {
            // Find the external network alternate link
            String id = IdUtil.GetIdFromUrl(record.Href, ExternalNetworkImpl.ApiTypeInfo.IdTypeName);
            // Stays null when the fetch throws and the exception handler returns, which leads to
            // the null return below.
            Entity entity = null;
            try
            {
                entity = Client.QueryService.GetEntityById(id);
            }
            catch (CIException ciEx)
            {
                // If this returns instead of throwing, entity is still null and the record is
                // skipped.
                ExceptionUtil.SkipAccessViolationException(ciEx);
            }
            
            if (entity == null)
            {
                // Every iterator in this class checks for null and yields nothing for such a
                // record.
                return null;
            }

            // Search in entity links
            Link alternateLink = null;
            foreach (Link entityLink in entity.Link)
            {
                // The first alternate link whose href contains "/extension/" wins, so the order of
                // entity links decides between several matches.
                if (entityLink.Rel == "alternate" && entityLink.Href.Contains("/extension/"))
                {
                    alternateLink = entityLink;
                    break;
                }
            }
            if (alternateLink == null)
            {
                // An entity found without an extension link throws instead of being skipped;
                // inside the iterators this surfaces while the caller enumerates.
                throw new CIEntityNotFoundException(id);
            }

            return CreateExternalNetwork(id, record, alternateLink.Href);
        }

        /// <summary>
        /// Create ExternalNetworkImpl of the specified external network name
        /// </summary>
        /// <param name="name">external network name</param>
        /// <returns>ExternalNetworkImpl.</returns>
        internal ExternalNetworkImpl CreateExternalNetworkByExactName(String name)
        {
            ExternalNetworkImpl result;
            try
            {
                // Matches by exact name; the false argument is passed through as is.
                var records = Client.QueryService.GetHrefRecordsByExactName<QueryResultNetworkRecord>(name, false);
                List<QueryResultNetworkRecord> list = new List<QueryResultNetworkRecord>(records);
                // Zero or several matches both throw, and the catch below turns that into the
                // fallback.
                if (list.Count != 1)
                {
                    throw new CIEntityNotFoundException(name);
                }
                QueryResultNetworkRecord record = list[0];
                // The caller's role picks the builder; a null from either builder is returned as
                // is, since no exception occurs.
                result = IsSysAdmin ? CreateExternalNetworkForSysAdmin(record) : CreateExternalNetworkForOrgUser(record);
            }
            catch
            {
                // Any failure, including one raised by a builder, falls back to an object that
                // carries only the name and client.
                result = new ExternalNetworkImpl(name, Client);
            }
            return result;
        }
        
        /// <summary>
        /// Create ExternalNetworkImpl from a QueryResultNetworkRecord, the user is an organization user.
        /// </summary>
        /// <param name="record">QueryResultNetworkRecord</param>
        /// <returns>ExternalNetworkImpl.</returns>
        internal ExternalNetworkImpl CreateExternalNetworkForOrgUser(QueryResultNetworkRecord record)
        {
            String id = IdUtil.GetIdFromUrl(record.Href, ExternalNetworkImpl.ApiTypeInfo.IdTypeName);
            Entity entity = null;

            try
            {
                 // Same fetch as the system administrator variant, but access failures go to a
                 // different handler below.
                 entity = Client.QueryService.GetEntityById(id);
            }
            catch (CIException ciEx)
            {
                // If the handler returns, entity stays null and the method returns null.
                ExceptionUtil.HandleAccessViolationExceptionNonTerminating(ciEx);
                // Access is denied, return null
            }

            if (entity == null)
            {
                return null;
            }


            // Search in entity links
            Link alternateLink = LinkUtil.GetLink(entity.Link, "alternate", "application/vnd.evteto.admin.network+xml");
            if (alternateLink == null)
            {
                throw new CIEntityNotFoundException(id);
            }
            
            return CreateExternalNetwork(id, record, alternateLink.Href);
        }

        
        #endregion Manufacturing

        #region Data access

        private IEnumerable<ExternalNetworkInterop> GetCloudExternalNetwork(String[] nameFilter, String[] vlanIds)
        {
            // All network records are fetched, and name and VLAN filtering happen here on the
            // client side.
            IEnumerable<QueryResultNetworkRecord> records = Client.QueryService.GetHrefRecords<QueryResultNetworkRecord>();
            foreach (QueryResultNetworkRecord record in records)
            {
                // Filter by name

                if (CommonUtil.IsEmpty(nameFilter) || PsCommonUtil.MatchAny(nameFilter, record.Name))
                {
                    // Filter by vlanid
                    if (!CommonUtil.IsEmpty(vlanIds))
                    {
                        // The attribute value is compared as a string with each requested ID, so
                        // "0100" does not match "100".
                        var recordVlanId = QueryServiceImpl.GetRecordAttribute(record, VlanIdFieldName);
                        if (Array.Exists(vlanIds, vlanid => recordVlanId == vlanid)) 
                        {
                            // Records that the builder returns as null are dropped here and in the
                            // unfiltered branch below.
                            ExternalNetworkImpl externalNetwork = CreateExternalNetworkForSysAdmin(record);
                            if (externalNetwork != null)
                            {
                                yield return externalNetwork;
                            }
                        }
                    }
                    else
                    {
                        ExternalNetworkImpl externalNetwork = CreateExternalNetworkForSysAdmin(record);
                        if (externalNetwork != null)
                        {
                            yield return externalNetwork;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles one provider VDC at a time: fetches its view, gathers the IDs of its available
        /// networks whose names match, then resolves them through the ID lookup.
        /// </summary>
        private IEnumerable<ExternalNetworkInterop> GetCloudExternalNetworkByParentProviderVdc(String[] nameFilter,
                                                                                               String[] vlanId,
                                                                                               ProviderVdc[] providerVdcs)
        {
            foreach (ProviderVdc providerVdc in providerVdcs)
            {
                VELLATROProviderVdc providerVdcView = Client.ConnectivityService.ViewClient.GetView<VELLATROProviderVdc>(providerVdc.Href);
                var filteredExternalNetworksId = new List<string>();

                // A provider VDC with no available network list contributes nothing.
                if (providerVdcView.AvailableNetworks != null && !CommonUtil.IsEmpty(providerVdcView.AvailableNetworks.Network))
                {
                    foreach (Reference net in providerVdcView.AvailableNetworks.Network)
                    {
                        // Filter by name
                        if (CommonUtil.IsEmpty(nameFilter) || PsCommonUtil.MatchAny(nameFilter, net.Name))
                        {
                            // The ID is taken from the network reference href, in the external
                            // network ID format.
                            var id = IdUtil.GetIdFromUrl(net.Href, ExternalNetworkImpl.ApiTypeInfo.IdTypeName);
                            filteredExternalNetworksId.Add(id);
                        }
                    }
                }

                if (!CommonUtil.IsEmpty(filteredExternalNetworksId))
                {
                    // Duplicates are removed within one provider VDC's list before the query; each
                    // VDC gets its own query.
                    IEnumerable<ExternalNetworkInterop> externalNetworks = GetCloudExternalNetworkById(CommonUtil.Unique(filteredExternalNetworksId).ToArray());
                    foreach (ExternalNetworkInterop externalNet in externalNetworks)
                    {
                        yield return externalNet;
                    }
                }
            }
        }

        private IEnumerable<ExternalNetworkInterop> GetCloudExternalNetworkById(String[] idFilter)
        {
            // One query fetches every requested ID, keyed by ID.
            var records = Client.QueryService.GetHrefRecordsByIds<QueryResultNetworkRecord>(idFilter, ExternalNetworkImpl.ApiTypeInfo.IdTypeName);
            // Results follow the order of idFilter, not the query order; a repeated ID yields its
            // network again.
            foreach (String id in idFilter)
            {
                QueryResultNetworkRecord record;
                if (!records.TryGetValue(id, out record))
                {
                    record = null;
                }

                // IDs with no matching record are skipped without error.
                if (record != null)
                {
                    ExternalNetworkInterop externalNetwork = CreateExternalNetworkForSysAdmin(record);
                    if (externalNetwork != null)
                    {
                        yield return externalNetwork;
                    }
                }
            }
        }

        private ExternalNetworkImpl CreateExternalNetwork(String id, QueryResultNetworkRecord record, String href)
        {
            IPAddress gateway;
            // A failed parse leaves the address null, so an empty or missing gateway gives a null
            // gateway; the DNS values behave the same.
            IPAddress.TryParse(record.Gateway, out gateway);

            IPAddress dns1;
            IPAddress.TryParse(record.Dns1, out dns1);

            IPAddress dns2;
            IPAddress.TryParse(record.Dns2, out dns2);

            Int32? vlanId = null;
            Int32? numberOfUsedIps = null;
            Int32? numberOfIps = null;
            
            // Unknown attribute names are ignored, and a counter with no attribute stays null.
            foreach (System.Xml.XmlAttribute attr in record.AnyAttr)
            {
                switch (attr.Name)
                {
                    case VlanIdFieldName:
                        // A value that does not parse, such as "abc", leaves the field null.
                        if (!ParseNullableInt(attr.Value, out vlanId))
                            vlanId = null;
                        break;
                    case("numberOfUsedIps"):
                        if (!ParseNullableInt(attr.Value, out numberOfUsedIps))
                            numberOfUsedIps = null;
                        break;
                    case("numberOfIps"):
                        if (!ParseNullableInt(attr.Value, out numberOfIps))
                            numberOfIps = null;
                        break;
                }
            }

            // The href is the link found by the caller, and the media type is always the fixed
            // admin external network type.
            return new ExternalNetworkImpl(
                id,
                record.Name,
                vlanId,
                gateway,
                dns1,
                dns2,
                numberOfUsedIps,
                numberOfIps,
                record.Netmask,
                record.DnsSuffix,
                href,
                "application/vnd.evteto.admin.vmwexternalnet+xml",
                null,
                Client);
        }

        /// <summary>
        /// Gives the value and true on success, e.g. "42" gives 42 and true; "", "abc" or
        /// "3000000000" (too large for Int32) give null and false.
        /// </summary>
        private static Boolean ParseNullableInt(string value, out Int32? intValue)
        {
            intValue = null;
            Int32 intValueHelper;
            if (Int32.TryParse(value, out intValueHelper))
            {
                intValue = intValueHelper;
                return true;
            }
            return false;
        }

        private static IPRange CreateIPRange(IpRange ipRangeView)
        {
            IPAddress startAddress;
            // Either address may be null if its text does not parse; the IPRange is still created.
            IPAddress.TryParse(ipRangeView.StartAddress, out startAddress);
            IPAddress endAddress;
            IPAddress.TryParse(ipRangeView.EndAddress, out endAddress);
            return new IPRange(startAddress, endAddress);
        }

        #endregion Data access
    }
}
