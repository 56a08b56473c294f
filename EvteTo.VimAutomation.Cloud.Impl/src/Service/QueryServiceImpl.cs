/*
 * Runs typed and untyped searches against the cloud server's query API, and resolves single
 * entities by id through the entity resolver link. Typed helpers map a record class to a query
 * type and default sort column in GetQueryType. They send one first-page request through
 * ViewCloudServer.Query and hand the result to GetQueryResultRecordStream, which yields records
 * and fetches later pages by following nextPage links only as the caller keeps enumerating. Name
 * lookups build a server-side 'name==' filter and add a client-side predicate, because the server
 * match alone is not exact. The public GetRecords path instead fixes the casing of the caller's
 * property names and filter properties by reflection over the record class before querying.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Sdk.Util10;
using ErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using CommonUtil = EvteTo.VimAutomation.Cloud.Util10.CommonUtil;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using EvteTo.VimAutomation.Sdk.Util10Ps;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using CIEntityNotFoundException = EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIEntityNotFoundException;
    using CIException = EvteTo.VimAutomation.Cloud.Types.V1.CIException;
    using InvalidIdFormatException = EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidIdFormatException;

    /// <summary>
    /// Gets its client from the base constructor, and every query and view fetch below goes through
    /// Client.ConnectivityService, so all methods depend on that client's connectivity service.
    /// </summary>
    internal class QueryServiceImpl : BaseServiceImpl, QueryService
    {
        public QueryServiceImpl(CIClientImpl client) : base(client)
        { }

        // The constants are set internal for testing purposes.

        // The maximum length of the concatenation of filter's queries.
        internal const int MAX_FILTER_LENGTH = 3000;
        // The maximum number of records in each /query page.
        internal const int MAX_PAGE_SIZE = 128;

        /// <summary>
        /// Query field used in every name filter built here, and the default sort column for most
        /// record types.
        /// </summary>
        internal const string NAME_FIELD_NAME = "name";

        internal const string FORMAT_REFS = "references";
        /// <summary>
        /// Values passed as the format argument of Query: FORMAT_RECORDS is used where the id is
        /// parsed out of Href, and FORMAT_ID_RECORDS where callers read record.Id directly.
        /// </summary>
        internal const string FORMAT_RECORDS = "records";
        internal const string FORMAT_ID_RECORDS = "idrecords";

        /// <summary>
        /// Fetches the entity by appending id to the resolver link's Href, so the id is sent as a
        /// path segment. A null result or one with no links becomes CIEntityNotFoundException, an
        /// INVALID_REFERENCE server error becomes InvalidIdFormatException, and any other
        /// CloudException propagates.
        /// </summary>
        internal Entity GetEntityById(string id)
        {
            Entity returnObject;
            try
            {
                returnObject = Client.ConnectivityService.ViewClient.GetView<Entity>(
                    LinkUtil.ConcatUrl(
                        Client.ConnectivityService.EntityResolverLink.Href,
                        id));
            }
            // Obsolete reference Ids are reported with the INVALID_REFERENCE minor error code
            // and are considered as ids with invalid format.
            catch (CloudException exception)
            {
                if (exception.Error.MinorErrorCode == "INVALID_REFERENCE")
                {
                    throw new InvalidIdFormatException(id, exception);
                }
                // A bare throw keeps the original exception and stack trace for every minor error
                // code other than INVALID_REFERENCE.
                throw;
            }

            // An empty Link collection counts as no entity, because callers such as GetHrefById
            // read Link next and would find nothing to select.
            if (returnObject == null || returnObject.Link.IsEmpty())
            {
                throw new CIEntityNotFoundException(id);
            }

            return returnObject;
        }

        // Repeating code for handling the CIException to avoid creating an
        // additional private method.
        internal IEnumerable<Entity> GetEntitiesByIds(string[] idFilter)
        {
            // This is a deferred iterator: no lookup runs until enumeration, and each id is
            // resolved in order, one request at a time. A failing id is handed to the error
            // service instead of ending the loop, so later ids are still tried whenever
            // ProcessError returns.
            foreach (string id in idFilter)
            {
                Entity cloudEntity = null;

                try
                {
                    cloudEntity = GetEntityById(id);
                }
                catch (CIException exception)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                }
                catch (Exception exception)
                {
                    // Non-documented exceptions
                    CIException convertedException = ExceptionUtil.ConvertException(
                        exception,
                        "CloudImpl_OrganizationServiceImpl_GetCloudOrganization",
                        Client.ConnectionId);

                    CoreServiceFactory.CoreService.ErrorService.ProcessError(convertedException);
                }

                // cloudEntity stays null after a processed error, so failed ids yield nothing and
                // the output can be shorter than idFilter.
                if (cloudEntity != null)
                {
                    yield return cloudEntity;
                }
            }
        }

        /// <summary>
        /// Resolves the entity first, so not-found and bad-format errors from GetEntityById
        /// propagate unchanged. It then returns the Href of the entity's 'alternate' link whose
        /// type matches the type argument.
        /// </summary>
        internal string GetHrefById(string id, string type)
        {
            Entity entityResult = GetEntityById(id);
            Link result = LinkUtil.GetLink(entityResult.Link, "alternate", type);
            return result.Href;
        }

        /// <summary>
        /// Goes through Client.QueryService rather than calling this instance directly, and is the
        /// default LinkResolverDelegate for the retrieval strategies below. A null from
        /// ResolveLinkByCloudApiType becomes CIEntityNotFoundException, so callers never receive a
        /// null link.
        /// </summary>
        internal Link ResolveLinkById(string id)
        {
            if (id == null) throw new System.ArgumentNullException("id");
            Entity entity = Client.QueryService.GetEntityById(id);
            Link result = EntityUtils.ResolveLinkByCloudApiType(entity, null);
            if (result == null)
            {
                throw new CIEntityNotFoundException(id);
            }

            return result;
        }

        // Mapping View types to Query API types.
        private static QueryType GetQueryType(System.Type objectType, out string defaultSortColumn,
                                              out bool sortAscending)
        {
            // Every branch below keeps ascending order except the two task types, which sort by
            // endDate descending so the latest end date comes first.
            sortAscending = true;

            if (objectType == typeof(QueryResultOrgRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Organization;
            }

            if (objectType == typeof(QueryResultAdminVAppTemplateRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminVAppTemplate;
            }
            if (objectType == typeof(QueryResultVAppTemplateRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.VAppTemplate;
            }

            if (objectType == typeof(QueryResultAdminMediaRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminMedia;
            }
            if (objectType == typeof(QueryResultMediaRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Media;
            }

            if (objectType == typeof(QueryResultAdminVMRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminVM;
            }
            if (objectType == typeof(QueryResultVMRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.VM;
            }

            if (objectType == typeof(QueryResultAdminCatalogRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminCatalog;
            }
            if (objectType == typeof(QueryResultCatalogRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Catalog;
            }

            if (objectType == typeof(QueryResultNetworkRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.ExternalNetwork;
            }

            if (objectType == typeof(QueryResultPortgroupRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Portgroup;
            }

            if (objectType == typeof(QueryResultRoleRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Role;
            }

            if (objectType == typeof(QueryResultAdminOrgNetworkRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminOrgNetwork;
            }
            if (objectType == typeof(QueryResultOrgNetworkRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.OrgNetwork;
            }

            if (objectType == typeof(QueryResultUserRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.User;
            }

            if (objectType == typeof(QueryResultNetworkPoolRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.NetworkPool;
            }

            if (objectType == typeof(QueryResultAdminUserRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminUser;
            }

            if (objectType == typeof(QueryResultOrgVdcRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.OrgVdc;
            }

            if (objectType == typeof(QueryResultAdminVdcRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminVdc;
            }

            if (objectType == typeof(QueryResultAdminVAppRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminVApp;
            }

            if (objectType == typeof(QueryResultVAppRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Vapp;
            }

            if (objectType == typeof(QueryResultVirtualCenterRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Datacenter; // virtual centers are datacenters in cloud
            }

            // Catalog item records sort by entityName rather than name.
            if (objectType == typeof(QueryResultCatalogItemRecord))
            {
                defaultSortColumn = "entityName";
                return QueryType.Catalogitem;
            }
            if (objectType == typeof(QueryResultAdminCatalogItemRecord))
            {
                defaultSortColumn = "entityName";
                return QueryType.AdminCatalogitem;
            }

            if (objectType == typeof (QueryResultAdminTaskRecord))
            {
                defaultSortColumn = "endDate";
                sortAscending = false;
                return QueryType.AdminTask;
            }
            if (objectType == typeof (QueryResultTaskRecord))
            {
                defaultSortColumn = "endDate";
                sortAscending = false;
                return QueryType.Task;
            }

            if (objectType == typeof(QueryResultDatastoreRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.Datastore;
            }
            if (objectType == typeof(QueryResultDatastoreProviderVdcRelationRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.DatastoreProviderVdcRelation;
            }

            if (objectType == typeof(QueryResultAdminVAppNetworkRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.AdminVAppNetwork;
            }
            if (objectType == typeof(QueryResultVAppNetworkRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.VAppNetwork;
            }
            if (objectType == typeof(QueryResultVAppOrgNetworkRelationRecord))
            {
                defaultSortColumn = NAME_FIELD_NAME;
                return QueryType.VAppOrgNetworkRelation;
            }
            
            // Any record class not listed, including the base QueryResultRecord, throws here.
            // GetRecords<T> calls this before sending anything, so an unmapped T fails as soon as
            // the query is built.
            throw new System.ArgumentException(string.Format("Unknown object type - '{0}'", objectType.Name));
        }

        /// <summary>
        /// Looks up records by exact, case-sensitive name, then narrows to the one whose id, parsed
        /// from Href with idPrefix, equals id, since several records can share a name. Returns null
        /// when none matches, and stops enumerating at the first hit, so later pages are not
        /// fetched.
        /// </summary>
        internal T GetHrefRecordByView<T>(string id, string name, string idPrefix)
            where T : QueryResultRecord
        {
            foreach (T record in GetHrefRecordsByExactName<T>(name, false))
            {
                var currId = IdUtil.GetIdFromUrl(record.Href, idPrefix);
                if (currId == id)
                {
                    return record;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like GetHrefRecordByView but uses the idrecords format, so record.Id is compared
        /// directly with no Href parsing. Returns null when no record with that name has the id.
        /// </summary>
        internal T GetIdRecordByView<T>(string id, string name)
            where T : QueryResultRecord
        {
            foreach (T record in GetIdRecordsByExactName<T>(name, false))
            {
                if (record.Id == id)
                {
                    return record;
                }
            }

            return null;
        }

        // The name search is case insensitive by default when querying the cloud server.
        // However PowerShell Core Variable provider returns names with different and sometimes not
        // correct cases. We need to filter the records on the client side also.
        // This can always be forced when calling the function with 'forceCaseInsensitive = true'
        // option.
        internal IEnumerable<T> GetHrefRecordsByExactName<T>(string name,
            string format, bool forceCaseInsensitive)
            where T : QueryResultRecord
        {
            return GetRecordsByExactName<T>(name, format, forceCaseInsensitive, FORMAT_RECORDS);
        }

        /// <summary>
        /// This overload and the ones around it only choose the format and an optional extra
        /// filter; all matching is done in GetRecordsByExactName.
        /// </summary>
        internal IEnumerable<T> GetHrefRecordsByExactName<T>(string name, bool forceCaseInsensitive)
            where T : QueryResultRecord
        {
            return GetRecordsByExactName<T>(name, null, forceCaseInsensitive, FORMAT_RECORDS);
        }

        internal IEnumerable<T> GetIdRecordsByExactName<T>(string name, string filter,
            bool forceCaseInsensitive)
            where T : QueryResultRecord
        {
            return GetRecordsByExactName<T>(name, filter, forceCaseInsensitive, FORMAT_ID_RECORDS);
        }

        internal IEnumerable<T> GetIdRecordsByExactName<T>(string name,
            bool forceCaseInsensitive)
            where T : QueryResultRecord
        {
            return GetRecordsByExactName<T>(name, null, forceCaseInsensitive, FORMAT_ID_RECORDS);
        }

        /// <summary>
        /// This method is not an iterator, so the first query page is requested as soon as it is
        /// called. The name goes through ExpandQueryServiceChars for the server filter, but the
        /// client-side check compares against the raw name.
        /// </summary>
        private IEnumerable<T> GetRecordsByExactName<T>(string name, string filter,
            bool forceCaseInsensitive, string format)
            where T : QueryResultRecord
        {
            var remoteFilterName = FilterUtil.ExpandQueryServiceChars(name);

            // Example: name 'Web' sends name==Web*, so the server can return names that start with
            // Web, such as 'web' and 'WebServer'. The predicate then keeps only names equal to
            // 'Web' ignoring case, here 'web'.
            if (forceCaseInsensitive)
            {
                var remoteFilter = string.Format("{0}=={1}",
                    NAME_FIELD_NAME, remoteFilterName + "*");

                // The extra filter is appended after ';' so both conditions travel in one filter
                // string.
                if (!string.IsNullOrEmpty(filter))
                {
                    remoteFilter += string.Format(";{0}", filter);
                }

                return GetRecords<T>(remoteFilter, format, record =>
                            name.Equals(GetRecordName(record), StringComparison.OrdinalIgnoreCase));
            }

            var remoteEqualsFilter = string.Format("{0}=={1}",
                NAME_FIELD_NAME, remoteFilterName);

            if (!string.IsNullOrEmpty(filter))
            {
                remoteEqualsFilter += string.Format(";{0}", filter);
            }

            // Without forcing, the check uses ==, an ordinal case-sensitive comparison, so a
            // record named 'web' returned for 'Web' is dropped.
            return GetRecords<T>(remoteEqualsFilter, format, record =>
                        name == GetRecordName(record));
        }

        internal IEnumerable<T> GetHrefRecordsByWildcardNames<T>(string[] nameFilter)
            where T : QueryResultRecord
        {
            return GetRecordsByWildcardNames<T>(nameFilter, FORMAT_RECORDS, null);
        }

        internal IEnumerable<T> GetIdRecordsByWildcardNames<T>(string[] nameFilter)
            where T : QueryResultRecord
        {
            return GetRecordsByWildcardNames<T>(nameFilter, FORMAT_ID_RECORDS, null);
        }

        internal IEnumerable<T> GetIdRecordsByWildcardNames<T>(string[] nameFilter, string filter)
            where T : QueryResultRecord
        {
            return GetRecordsByWildcardNames<T>(nameFilter, FORMAT_ID_RECORDS, filter);
        }

        /// <summary>
        /// This is a deferred iterator: each filter string from BuildQueryFilterList, which is
        /// given MAX_FILTER_LENGTH, triggers its own query only when enumeration reaches it. Each
        /// record is checked with MatchAny against the full names array, not just the names in its
        /// own chunk.
        /// </summary>
        private IEnumerable<T> GetRecordsByWildcardNames<T>(string[] names, string format, string filter)
            where T : QueryResultRecord
        {
            foreach (var filteredNames in QueryUtil.BuildQueryFilterList(NAME_FIELD_NAME, new List<string>(names), MAX_FILTER_LENGTH, true))
            {
                var completedFilter = filteredNames;
                if (!string.IsNullOrEmpty(filter))
                {
                    // The caller's filter is placed before the name part and repeated for each
                    // chunk, so every query carries it.
                    completedFilter = string.Format("{0}{1}{2}", filter, ';', filteredNames);
                }

                var records = GetRecords<T>(completedFilter, format, record => names.MatchAny(GetRecordName(record)));
                foreach (var record in records)
                {
                    yield return record;
                }
            }
        }

        /// <summary>
        /// Has no filter, so it returns every record of T, page by page.
        /// </summary>
        internal IEnumerable<T> GetHrefRecords<T>()
            where T : QueryResultRecord
        {
            return GetHrefRecords<T>(null);
        }

        /// <summary>
        /// Turns T into a query type and sort order, issues the first-page request with
        /// MAX_PAGE_SIZE, and wraps the paged stream. Only one of the two sort arguments is
        /// non-null: ascending types pass defaultSortColumn as the ascending column, and task types
        /// pass it as the descending one.
        /// </summary>
        private IEnumerable<T> GetRecords<T>(string filter, string format,
            Predicate<T> clientSideFilter)
            where T : QueryResultRecord
        {
            string defaultSortColumn;
            bool sortAscending;
            var type = GetQueryType(typeof(T), out defaultSortColumn, out sortAscending);
            var sortDescendingPropertyName = sortAscending ? null : defaultSortColumn;
            var sortAscendingPropertyName = sortAscending ? defaultSortColumn : null;
            var queryServer = Client.ConnectivityService.ViewCloudServer;
            var records = queryServer.Query(type, format, null, filter, sortAscendingPropertyName,
                        sortDescendingPropertyName, null, MAX_PAGE_SIZE, null);

            var results = GetQueryResultRecordStream<T>(records);

            // A null predicate returns the stream unfiltered; otherwise the predicate is applied
            // through FilterIterator.
            if (clientSideFilter != null)
            {
                return results.FilterIterator(clientSideFilter);
            }

            return results;
        }

        /// <summary>
        /// Yields the current page, then fetches the next one through its 'nextPage' link, so pages
        /// load lazily as the caller enumerates. The loop ends on an empty page or when no nextPage
        /// link exists, and a caller that stops early never triggers the remaining requests.
        /// </summary>
        private IEnumerable<T> GetQueryResultRecordStream<T>(QueryResultRecords records)
            where T : QueryResultRecord
        {
            while (!records.Record.IsEmpty())
            {
                // The explicit T in foreach casts each record, so a record that is not a T throws
                // InvalidCastException.
                foreach (T record in records.Record)
                {
                    yield return record;
                }

                var nextPageLink = LinkUtil.GetLinkByRelation(records.Link, "nextPage");
                if (nextPageLink == null)
                {
                    break;
                }

                records = Client.ConnectivityService.ViewClient.GetView<QueryResultRecords>(nextPageLink.Href);
            }
        }

        internal IEnumerable<T> GetHrefRecords<T>(string filter, Predicate<T> clientSideFilter)
            where T : QueryResultRecord
        {
            return GetRecords<T>(filter, FORMAT_RECORDS, clientSideFilter);
        }

        internal IEnumerable<T> GetHrefRecords<T>(string filter)
            where T : QueryResultRecord
        {
            return GetRecords<T>(filter, FORMAT_RECORDS, null);
        }

        /// <summary>
        /// Fetches every record of T with no server filter and matches ids from Href locally, so
        /// cost grows with the total record count, not with the number of ids. Example: ids
        /// ['a','b'] and records with ids 'a' and 'c' give {a: record, b: null}. A duplicate entry
        /// in ids makes Dictionary.Add throw ArgumentException.
        /// </summary>
        internal Dictionary<string, T> GetHrefRecordsByIds<T>(string[] ids, string cloudIdPrefix)
            where T : QueryResultRecord
        {
            var records = Client.QueryService.GetHrefRecords<T>();
            var result = new Dictionary<string, T>();
            foreach (var id in ids)
            {
                result.Add(id, null);
            }

            foreach (var record in records)
            {
                var id = IdUtil.GetIdFromUrl(record.Href, cloudIdPrefix);
                if (result.ContainsKey(id))
                {
                    result[id] = record;
                }
            }

            return result;
        }

        /// <summary>
        /// These id-record overloads mirror the href ones but request the idrecords format, which
        /// callers such as GetIdRecordByView use to compare record.Id.
        /// </summary>
        internal IEnumerable<T> GetIdRecords<T>(string filter, Predicate<T> clientSideFilter)
            where T : QueryResultRecord
        {
            return GetRecords<T>(filter, FORMAT_ID_RECORDS, clientSideFilter);
        }

        internal IEnumerable<T> GetIdRecords<T>(string filter)
            where T : QueryResultRecord
        {
            return GetRecords<T>(filter, FORMAT_ID_RECORDS, null);
        }

        internal IEnumerable<T> GetIdRecords<T>()
            where T : QueryResultRecord
        {
            return GetIdRecords<T>(null);
        }

        /// <summary>
        /// This is the untyped entry point: property names and the filter are case-corrected for
        /// the record class mapped to type before querying. Null properties and empty filters are
        /// passed through as they are. No sort column or client-side filter is applied, and pages
        /// after the first are streamed lazily.
        /// </summary>
        public IEnumerable<QueryResultRecord> GetRecords(QueryType type,
            string filter, string[] properties)
        {
            if (properties != null)
            {
                properties = NormalizeQueryRecordProperties(properties, type);
            }

            if (!string.IsNullOrEmpty(filter))
            {
                filter = NormalizeQueryFilter(filter, type);
            }

            var records = Client.ConnectivityService.ViewCloudServer.Query(
                type,
                FORMAT_ID_RECORDS,
                properties,
                filter,
                null,
                null,
                null,
                MAX_PAGE_SIZE,
                null);
            var results = GetQueryResultRecordStream<QueryResultRecord>(records);
            return results;
        }

        /// <summary>
        /// Normalizes an array of query record properties.
        /// <remarks>
        /// Makes sure all properties are strings and have proper names.
        /// </remarks>
        /// </summary>
        private string[] NormalizeQueryRecordProperties(string[] properties, QueryType type)
        {
            var queryResultRecordType = StaticDataHelper.QueryTypeToQueryResultRecordMap[type];
            // Properties declared on the base QueryResultRecord are removed before normalization,
            // so only properties of the specific record class are requested.
            properties = FilterQueryServiceSearchProperties(properties);
            return CommonUtil.NormalizeProperties(properties, queryResultRecordType, Client.ConnectionId);
        }

        /// <summary>
        /// Validates a query filter very conservatively.
        /// Makes sure all properties and values are strings are with proper casing
        /// </summary>
        private string NormalizeQueryFilter(string filter, QueryType type)
        {
            // Assuming these filter patterns are of the same length for all query filters
            // "(namePropertyName[==|!=][value])"
            // We need to parse the first part in order to correct the name casing
            const string filterPattern = @"((?<prop>\w+)((==)|(!=))[\w*]+)";
            // Example: 'name==web*;isDeployed!=true' yields the property captures 'name' and
            // 'isDeployed'. A condition whose value holds characters other than word characters or
            // '*' is not matched, so its property keeps its original casing.
            var filterRegex = new Regex(filterPattern, RegexOptions.Compiled);

            var matches = filterRegex.Matches(filter);
            var strippedFilterProperties = new List<string>();
            foreach (Match match in matches)
            {
                strippedFilterProperties.Add(match.Groups["prop"].Value);
            }

            var queryResultRecordType = StaticDataHelper.QueryTypeToQueryResultRecordMap[type];
            // Looks up the record class's correct spelling for each captured property; each
            // key/value pair used below is a given name and its corrected form.
            var correctPropertyCasing = CommonUtil.GetCorrectCasingProperties(strippedFilterProperties,
                    queryResultRecordType, Client.ConnectionId);

            // Replace whole words only
            const string replacePropPattern = @"\b({0})\b";

            // Replace all property names with correct cased names
            var normalizedFilter = filter;
            foreach (var kvp in correctPropertyCasing)
            {
                // The \b anchors stop a property name from being replaced inside a longer word,
                // for example 'name' inside 'entityName'.
                var replacePropRegex = new Regex(string.Format(replacePropPattern, kvp.Key));
                normalizedFilter = replacePropRegex.Replace(normalizedFilter, kvp.Value);
            }

            return normalizedFilter;
        }

        // The name and status are not really query API properties. The status property is filtered
        // with a different attribute name in the API and the Backendobject name property is the
        // href but not the entity name.
        private static string[] FilterQueryServiceSearchProperties(IEnumerable<string> properties)
        {
            string[] normalizedProperties = null;
            if (properties != null)
            {
                var givenProperties = new List<string>(properties);

                // Walks backwards so RemoveAt does not shift indexes not yet visited. Null input
                // returns null; otherwise a new array is returned and the input is left unchanged.
                for (var i = givenProperties.Count - 1; i >= 0; i--)
                {
                    if (IsBaseQueryRecordProperty(givenProperties[i]))
                    {
                        givenProperties.RemoveAt(i);
                    }
                }

                normalizedProperties = givenProperties.ToArray();
            }

            return normalizedProperties;
        }

        /// <summary>
        /// Compares, ignoring case, against every property reflected from QueryResultRecord, so
        /// 'NAME' and 'name' both count. The property list is read again on each call.
        /// </summary>
        private static bool IsBaseQueryRecordProperty(string propertyName)
        {
            var isBaseQueryRecordProperty = false;
            var queryResultRecordProperties = CommonUtil.GetPropertyList(typeof(QueryResultRecord));
            foreach (var queryResultRecordProperty in queryResultRecordProperties)
            {
                if (string.Equals(queryResultRecordProperty.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                {
                    isBaseQueryRecordProperty = true;
                    break;
                }
            }

            return isBaseQueryRecordProperty;
        }
        
        /// <summary>
        /// Returns null when AnyAttr is empty or holds no attribute whose Name equals attributeName
        /// exactly; otherwise returns the value of the first attribute found.
        /// </summary>
        public static string GetRecordAttribute(QueryResultRecord record, string attributeName)
        {
            if (record.AnyAttr.IsEmpty())
            {
                return null;
            }

            var xmlAttribute = record.AnyAttr.Find(element => element.Name == attributeName);
            if (xmlAttribute != null)
            {
                return xmlAttribute.Value;
            }

            return null;
        }

        /// <summary>
        /// Reads the public string property 'Name' by reflection on the runtime type, so it works
        /// for any record class that declares one. Every client-side name predicate in this class
        /// relies on it.
        /// </summary>
        private static string GetRecordName(QueryResultRecord record)
        {
            var nameProperty = record.GetType().GetProperty("Name", typeof(string));
            return (string)nameProperty.GetValue(record, null);
        }

        #region RecordsRetrieval

        /// <summary>
        /// This default overload resolves links with ResolveLinkById.
        /// </summary>
        public RecordsRetrievalStrategy<TR, TV> CreateRetrievalByNameStrategy<TR, TV>(
            string[] nameFilter,
            Predicate<TR> recordsFilter,
            Converter<TR, string> retrieveRecordName
            ) where TR : QueryResultRecord
              where TV : Entity
        {
            return CreateRetrievalByNameStrategy<TR, TV>(nameFilter, ResolveLinkById, recordsFilter, retrieveRecordName);
        }

        /// <summary>
        /// Builds one 'name==' filter per entry in nameFilter, after ExpandToCloudWildcard and
        /// ExpandQueryServiceChars, instead of batching names by length as
        /// GetRecordsByWildcardNames does. The predicate passed on requires the name from
        /// retrieveRecordName to pass CheckNameFilter against the original nameFilter, and then
        /// recordsFilter if one was given. A null recordsFilter accepts every record.
        /// </summary>
        public RecordsRetrievalStrategy<TR, TV> CreateRetrievalByNameStrategy<TR, TV>(
            string[] nameFilter,
            LinkResolverDelegate linkResolverDelegate,
            Predicate<TR> recordsFilter,
            Converter<TR, string> retrieveRecordName
            ) where TR : QueryResultRecord
              where TV : Entity
        {

            var filterList = new List<string>();
            foreach (var name in nameFilter)
            {
                var expandedName = FilterUtil.ExpandToCloudWildcard(name);
                filterList.Add(String.Format("{0}=={1}", QueryServiceImpl.NAME_FIELD_NAME,
                    FilterUtil.ExpandQueryServiceChars(expandedName)));
            }

            return new QueryServiceRetrievalStrategy<TR, TV>(
                filterList,
                linkResolverDelegate,
                record => 
                    FilterUtil.CheckNameFilter(retrieveRecordName(record), nameFilter)
                    && ( recordsFilter == null || recordsFilter(record) )
                , Client);

        }

        /// <summary>
        /// This default overload resolves links with ResolveLinkById.
        /// </summary>
        public RecordsRetrievalStrategy<TR, TV> CreateAllRecordsRetrievalStrategy<TR, TV>(Predicate<TR> recordsFilter)
            where TR : QueryResultRecord
            where TV : Entity
        {
            return CreateAllRecordsRetrievalStrategy<TR, TV>(ResolveLinkById, recordsFilter);
        }

        public RecordsRetrievalStrategy<TR, TV> CreateAllRecordsRetrievalStrategy<TR, TV>(
            LinkResolverDelegate linkResolverDelegate,
            Predicate<TR> recordsFilter)
            where TR : QueryResultRecord
            where TV : Entity
        {
            // recordsFilter is passed on as given, so a null here means this method adds no
            // client-side restriction.
            return new QueryServiceRetrievalStrategy<TR, TV>(
                new string[] { null }, // Looks like we need at least one - empty - filter 
                linkResolverDelegate,
                recordsFilter,
                Client);

        }

        #endregion

        /// <summary>
        /// A null viewObject is not a Task, so it reaches viewObject.Name and throws
        /// NullReferenceException.
        /// </summary>
        public static string GetRecordNameByView(Entity viewObject)
        {
            // Task uses operation name
            return (viewObject is Task) ? (viewObject as Task).OperationName : viewObject.Name;
        }

    }
}
