/*
 * Finds cloud catalogs visible to the current connection and turns each into a CatalogInterop,
 * either by id or by name patterns, optionally limited to given organizations or to the connected
 * org. Each path first branches on IsSysAdmin, which picks between admin query records
 * (QueryResultAdminCatalogRecord) and ordinary ones (QueryResultCatalogRecord). For each record
 * the catalog entity is resolved, its full view is fetched through an "alternate" link, and a
 * CatalogImpl is built from the view and the record together. Every query method is an iterator,
 * so no query runs until the caller enumerates the result. Per-catalog failures go to the core
 * ErrorService and that catalog is skipped; access-violation failures fall back to a catalog built
 * from the query record alone.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using SdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using PsSdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using CoreService = EvteTo.VimAutomation.Sdk.Interop.V1.CoreService;
using ErrorService = EvteTo.VimAutomation.Sdk.Interop.V1.ErrorService;
using Catalog = EvteTo.VimAutomation.Cloud.Views.Catalog;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class CatalogServiceImpl : BaseServiceImpl, CatalogService
   {
      /// <summary>
      /// Passes the client to the base class; every query, view fetch and organization lookup below
      /// goes through its Client.
      /// </summary>
      public CatalogServiceImpl(CIClientImpl client) : base(client)
      {
      }

      /// <summary>
      /// Id lookup ignores names and organizations; admins and org users take different paths
      /// inside GetCloudCatalogById.
      /// </summary>
      public IEnumerable<CatalogInterop> GetCloudCatalog(string[] idFilter)
      {
         return GetCloudCatalogById(idFilter);
      }

      /// <summary>
      /// Filters the name/organization results lazily, one catalog at a time, as the caller
      /// enumerates.
      /// </summary>
      public IEnumerable<CatalogInterop> GetCloudCatalog(string[] name,
                                                         Org[] organizations,
                                                         bool myOrgOnly)
      {
         IEnumerable<CatalogInterop> filteredCatalogs = GetCloudCatalog(name, organizations);
         foreach (CatalogInterop catalog in filteredCatalogs)
         {
            // With myOrgOnly false every catalog passes; with it true a catalog passes only if its
            // parent org name equals the connection's Org ignoring case, e.g. "Sales" matches
            // "SALES". The cast to the Types.V1 Catalog interface is needed to reach Org.
            if (!myOrgOnly || ((EvteTo.VimAutomation.Cloud.Types.V1.Catalog) catalog).Org.Name.Equals(Client.ConnectivityService.Org,
                                                                  StringComparison.OrdinalIgnoreCase))
            {
               yield return catalog;
            }
         }
      }

      /// <summary>
      /// A non-empty organization list switches to per-organization queries; an empty or null one
      /// falls back to a plain name query across everything the user can see.
      /// </summary>
      private IEnumerable<CatalogInterop> GetCloudCatalog(string[] nameFilter, Org[] organizations)
      {
         if (!SdkCommonUtil.IsEmpty(organizations))
         {
            return GetCloudCatalogByParentOrganization(nameFilter, organizations);
         }
         return GetCatalogByNameFilter(nameFilter);
      }

      private IEnumerable<CatalogInterop> GetCloudCatalogById(string[] idFilter)
      {
         // System administrators can fetch entities directly by id; org users instead list every
         // catalog they can see and keep the matching ids.
         if (IsSysAdmin)
         {
            return GetCloudCatalogByIdForAdmin(idFilter);
         }
         return GetCloudCatalogByIdForOrgUser(idFilter);
      }

      private IEnumerable<CatalogInterop> GetCloudCatalogByIdForOrgUser(string[] idFilter)
      {
         // Passing null lists all visible catalogs, so the id filter is applied entirely on the
         // client side.
         foreach(var element in GetCatalogByNameFilter(null))
         {
            // Ids must match exactly and with case; a catalog is yielded once even if its id
            // appears several times in idFilter.
            if (Array.Exists(idFilter, id => id == element.Id))
            {
               yield return element;
            }
         }
      }

      private IEnumerable<CatalogInterop> GetCloudCatalogByIdForAdmin(string[] idFilter)
      {
         // Each returned entity is converted on its own, so one bad entity does not stop the
         // others from being yielded.
         IEnumerable<Entity> unfilteredObjects = Client.QueryService.GetEntitiesByIds(idFilter);

         foreach (Entity entity in unfilteredObjects)
         {
            CatalogInterop catalog;
            try
            {
               // Returns null when the view fetch failed in a way that is not rethrown, and throws
               // CIEntityNotFoundException when the entity has no catalog link.
               catalog = CreateCatalog(entity);
            }
            catch (CIEntityNotFoundException ex)
            {
               CoreService core = CoreServiceFactory.CoreService;
               core.ErrorService.ProcessError(ex);
               // Not-found entities are reported and then skipped rather than ending the
               // enumeration.
               continue;
            }
            catch (Exception ex)
            {
               // Any other failure is wrapped in a CIException with a message key and the
               // connection id before being reported; enumeration then goes on to the next entity.
               CIException connFrameworkEx = ExceptionUtil.ConvertException(ex,
                                                                "CloudImpl_OrganizationServiceImpl_GetCloudOrganization_FilterById",
                                                                Client.ConnectionId);
               CoreService core = CoreServiceFactory.CoreService;
               core.ErrorService.ProcessError(connFrameworkEx);
               continue;
            }

            // A null here means the view could not be loaded; such entities are silently left out.
            if (catalog != null)
            {
               yield return catalog;
            }
         }
      }

      /// <summary>
      /// Results come out grouped by organization in the order given, e.g. orgs [A, B] yield all of
      /// A's catalogs and then all of B's; an org listed twice yields its catalogs twice.
      /// </summary>
      private IEnumerable<CatalogInterop> GetCloudCatalogByParentOrganization(
                                                                        string[] nameFilter,
                                                                        IEnumerable<Org> organizations)
      {
         if (IsSysAdmin)
         {
            foreach (Org parentOrg in organizations)
            {
               string parentOrgName = parentOrg.Name;
               // The server-side filter "orgName==<escaped name>" narrows the query, and the
               // predicate then keeps only records whose OrgName equals the org name exactly,
               // including case.
               var records = Client.QueryService.GetHrefRecords<QueryResultAdminCatalogRecord>(
                                                   "orgName==" + FilterUtil.ExpandQueryServiceChars(parentOrgName),
                                                   record => record.OrgName == parentOrgName);
               // The name patterns are applied to this org's records afterwards, so an empty
               // nameFilter returns every catalog in the org.
               IEnumerable<CatalogInterop> elements = GetCatalogByNameFilter(nameFilter, records);
               foreach (CatalogInterop element in elements)
               {
                       yield return element;
               }
            }
         }
         else
         {
            foreach (Org parentOrg in organizations)
            {
               string parentOrgName = parentOrg.Name;
               // Same as the admin branch, but with the non-admin record type that org users are
               // allowed to query.
               var records = Client.QueryService.GetHrefRecords<QueryResultCatalogRecord>(
                                                   "orgName==" + FilterUtil.ExpandQueryServiceChars(parentOrgName),
                                                   record => record.OrgName == parentOrgName);

               IEnumerable<CatalogInterop> elements = GetCatalogByNameFilter(nameFilter, records);
               foreach (CatalogInterop element in elements)
               {
                       yield return element;
               }
            }
         }
      }

      /// <summary>
      /// Because this is an iterator, IsSysAdmin is read only when enumeration starts, not when the
      /// method is called.
      /// </summary>
      private IEnumerable<CatalogInterop> GetCatalogByNameFilter(string[] nameFilter)
      {
         IEnumerable<CatalogInterop> catalogs;
         if (IsSysAdmin)
         {
            catalogs = GetSysAdminCatalogsByName(nameFilter);
         }
         else
         {
            catalogs = GetCatalogsByName(nameFilter);
         }
         
         foreach (CatalogInterop catalog in catalogs)
         {
            yield return catalog;
         }         
      }
      
      private IEnumerable<CatalogInterop> GetCatalogsByName(string[] nameFilter)
      {
         IEnumerable<QueryResultCatalogRecord> records;
         // An empty filter fetches every catalog record; otherwise the query service does the
         // wildcard lookup.
         if (SdkCommonUtil.IsEmpty(nameFilter))
         {
            records = Client.QueryService.GetHrefRecords<QueryResultCatalogRecord>();
         }
         else
         {
            records = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultCatalogRecord>(nameFilter);
         }
         // The records are checked against nameFilter once more with MatchAny before any catalog
         // is built.
         return GetCatalogByNameFilter(nameFilter, records);
      }

      /// <summary>
      /// Admin counterpart of GetCatalogsByName, using admin query records.
      /// </summary>
      private IEnumerable<CatalogInterop> GetSysAdminCatalogsByName(string[] nameFilter)
      {
         IEnumerable<QueryResultAdminCatalogRecord> records;
         if (SdkCommonUtil.IsEmpty(nameFilter))
         {
            records = Client.QueryService.GetHrefRecords<QueryResultAdminCatalogRecord>();
         }
         else
         {
            records = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultAdminCatalogRecord>(
                                                                                                  nameFilter);
         }
         return GetCatalogByNameFilter(nameFilter, records);
      }

      /// <summary>
      /// Builds catalogs from admin records, keeping only names that match one of the patterns, or
      /// all of them when the filter is empty.
      /// </summary>
      private IEnumerable<CatalogInterop> GetCatalogByNameFilter(string[] nameFilter,
                                                                 IEnumerable<QueryResultAdminCatalogRecord> records)
      {
         foreach (var record in records)
         {
            if (SdkCommonUtil.IsEmpty(nameFilter) || PsSdkCommonUtil.MatchAny(nameFilter, record.Name))
            {
               CatalogInterop catalog;
               try
               {
                  // A full build needs the entity and its view; it yields null when either cannot
                  // be fetched and the error is not rethrown.
                  catalog = CreateCatalog(record);
               }
               catch (CIEntityNotFoundException ex)
               {
                  CoreService core = CoreServiceFactory.CoreService;
                  core.ErrorService.ProcessError(ex);
                  // A catalog whose entity vanished is reported and skipped, and the loop carries
                  // on.
                  continue;
               }
               catch (Exception ex)
               {
                  CIException connFrameworkEx = ExceptionUtil.ConvertException(
                                                   ex,
                                                  "CloudImpl_CatalogServiceImpl_GetCatalog", 
                                                  Client.ConnectionId);
                  // An access violation means the record is listed but its full view cannot be
                  // read; the catalog is then built from the record alone, with no description and
                  // no view object.
                  if(ExceptionUtil.IsAccessViolationException(connFrameworkEx))
                  {
                     catalog = CreateCatalogFromRecordOnly(record);
                  }
                  else
                  {
                     // Any other failure is reported and the record skipped, so a single bad
                     // catalog does not end the enumeration.
                     CoreService core = CoreServiceFactory.CoreService;
                     core.ErrorService.ProcessError(connFrameworkEx);
                     continue;
                  }
               }
               // Null results, such as a record-only build that failed, are dropped rather than
               // yielded.
               if (catalog != null)
               {
                  yield return catalog;
               }
            }
         }
      }

      /// <summary>
      /// Same flow as the admin-record overload, for ordinary query records; the record-only
      /// fallback here also has to look up the parent org through the org list.
      /// </summary>
      private IEnumerable<CatalogInterop> GetCatalogByNameFilter(string[] nameFilter,
                                              IEnumerable<QueryResultCatalogRecord> records)
      {
         foreach (var record in records)
         {
            if (SdkCommonUtil.IsEmpty(nameFilter) || PsSdkCommonUtil.MatchAny(nameFilter, record.Name))
            {
               CatalogInterop catalog;
               try
               {
                  catalog = CreateCatalog(record);
               }
               catch (CIEntityNotFoundException ex)
               {
                  CoreService core = CoreServiceFactory.CoreService;
                  core.ErrorService.ProcessError(ex);
                  continue;
               }
               catch (Exception ex)
               {
                  CIException connFrameworkEx = ExceptionUtil.ConvertException(
                                                   ex,
                                                  "CloudImpl_CatalogServiceImpl_GetCatalog",
                                                  Client.ConnectionId);
                  if(ExceptionUtil.IsAccessViolationException(connFrameworkEx))
                  {
                     catalog = CreateCatalogFromRecordOnly(record);
                  }
                  else
                  {
                     CoreService core = CoreServiceFactory.CoreService;
                     core.ErrorService.ProcessError(connFrameworkEx);
                     continue;
                  }
                  
               }
               if (catalog != null)
               {
                  yield return catalog;
               }
            }
         }
      }

      /// <summary>
      /// The catalog id is taken from the record's href; a null view gives a null result instead of
      /// an exception.
      /// </summary>
      private CatalogInterop CreateCatalog(QueryResultCatalogRecord record)
      {
         CatalogInterop result = null;
         string catalogId = IdUtil.GetIdFromUrl(record.Href, CatalogImpl.ApiTypeInfo.IdTypeName);
         Catalog catalog = GetCatalogViewById(catalogId);
         if (catalog != null)
         {
            result = CreateCatalog(catalog, record);
         }
         return result;
      }

      private CatalogInterop CreateCatalog(QueryResultAdminCatalogRecord record)
      {
         CatalogInterop result = null;
         string catalogId = IdUtil.GetIdFromUrl(record.Href, CatalogImpl.ApiTypeInfo.IdTypeName);
         Catalog catalog = GetCatalogViewById(catalogId);
         if (catalog != null)
         {
            result = CreateCatalog(catalog, record);
         }
         return result;
      }

      /// <summary>
      /// The admin catalog link is tried first and the ordinary catalog link second. Since
      /// AdminCatalog is assigned to a Catalog, the admin view can stand in for the plain one.
      /// </summary>
      private Catalog GetCatalogViewById(string catalogId)
      {
         Catalog result = null;
         Entity entity = null;
         try
         {
            // When the exception is not rethrown, entity stays null and the method returns null
            // below.
            entity = Client.QueryService.GetEntityById(catalogId);
         }
         catch (CIException ex)
         {
            // continue unless it's an access violation exception
            ExceptionUtil.SkipAccessViolationException(ex);
         }
         if (entity == null)
         {
            return null;
         }
         // The admin representation is chosen whenever the entity offers it, even if its fetch
         // then fails and leaves the result null.
         Link link = LinkUtil.GetLink(entity.Link,
                                       "alternate",
                                       "application/vnd.evteto.admin.catalog+xml");
         if (link != null)
         {
            AdminCatalog adminCatalog = null;
            try
            {
               adminCatalog = Client.ConnectivityService.ViewClient.GetView<AdminCatalog>(link.Href);
            }
            catch (CIException ex)
            {
               // continue unless it's an access violation exception
               ExceptionUtil.SkipAccessViolationException(ex);
            }
            result = adminCatalog;
         }
         else
         {
            link = LinkUtil.GetLink(entity.Link,
                                    "alternate",
                                    "application/vnd.evteto.vcloud.catalog+xml");
            // An entity with neither kind of catalog link cannot be resolved, so it is reported as
            // not found and not returned as null.
            if (link == null)
            {
               throw new CIEntityNotFoundException(entity.Id);
            }
            Catalog tempCatalog = null;
            try
            {
               tempCatalog = Client.ConnectivityService.ViewClient.GetView<Catalog>(link.Href);
            }
            catch (CIException ex)
            {
               // continue unless it's an access violation exception
               ExceptionUtil.SkipAccessViolationException(ex);
            }
            result = tempCatalog;
         }
         return result;
      }

      /// <summary>
      /// Fallback for non-admin records: the parent org is found by name in the connection's org
      /// list, because this record type carries only an org name.
      /// </summary>
      private CatalogInterop CreateCatalogFromRecordOnly(QueryResultCatalogRecord record)
      {
         CatalogImpl result = null;
         string catalogId = IdUtil.GetIdFromUrl(record.Href, CatalogImpl.ApiTypeInfo.IdTypeName);
         try
         {
            var orgList = Client.ConnectivityService.ViewClient.GetView<OrgList>(
                                                 Client.ConnectivityService.OrgListLink.Href);
             // The record.OrgName and link.Name attributes may differ in cases
             // where the user accessing the catalog does not have permissions to see that org name.
            Reference matchingOrgListLink = null;
            // A null org list means no match, so the parent falls back to an OrgImpl built from
            // the name alone.
            if (orgList.Org != null)
            {
               matchingOrgListLink = Array.Find<Reference>(orgList.Org,
                                                              reference =>
                                                              record.OrgName.Equals(reference.Name,
                                                              StringComparison.OrdinalIgnoreCase));
            }
            OrgImpl parentOrganization;
            // A matching reference gives an org id, so the full organization object can be
            // fetched; otherwise only the name is known.
            if (matchingOrgListLink != null)
            {
               string orgId = IdUtil.GetIdFromUrl(matchingOrgListLink.Href,
                                                   OrgImpl.ApiTypeInfo.IdTypeName);
               parentOrganization = Client.OrganizationService.GetOrganization(orgId, record.OrgName);
            }
            else
            {
               parentOrganization = new OrgImpl(record.OrgName, Client);
            }
            // Missing counts become -1 and a missing creation date becomes DateTime.MinValue. The
            // type is fixed to the ordinary catalog media type, and the description and view are
            // null.
            result = new CatalogImpl(
                            catalogId,
                            record.Name,
                            null,
                            record.IsPublished ?? false,
                            record.IsShared ?? false,
                            record.CreationDate ?? DateTime.MinValue,
                            new CIUserImpl(IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName),
                                             record.OwnerName,
                                             parentOrganization,
                                             Client),
                            record.NumberOfVAppTemplates ?? -1,
                            record.NumberOfMedia ?? -1,
                            record.Href,
                            "application/vnd.evteto.vcloud.catalog+xml",
                            parentOrganization,
                            Client,
                            null);
         }
         catch (CIException exception)
         {
            // continue unless it's an access violation exception
            ExceptionUtil.SkipAccessViolationException(exception);
         }
         // Stays null if a CIException was raised and not rethrown; callers drop null catalogs.
         return result;
      }

      /// <summary>
      /// Admin records carry the parent org href, so the org is fetched by id directly. There is no
      /// catch here, so an exception from GetOrganization leaves this method.
      /// </summary>
      private CatalogInterop CreateCatalogFromRecordOnly(QueryResultAdminCatalogRecord record)
      {
         string catalogId = IdUtil.GetIdFromUrl(record.Href, CatalogImpl.ApiTypeInfo.IdTypeName);
         string orgId = IdUtil.GetIdFromUrl(record.Org, OrgImpl.ApiTypeInfo.IdTypeName);
         OrgImpl parentOrganization = Client.OrganizationService.GetOrganization(orgId, record.OrgName);
         // Same defaults as the non-admin fallback, except that the template count comes from the
         // admin record's NumberOfTemplates.
         CatalogImpl result = new CatalogImpl(
                                   catalogId,
                                   record.Name,
                                   null,
                                   record.IsPublished ?? false,
                                   record.IsShared ?? false,
                                   record.CreationDate ?? DateTime.MinValue,
                                         new CIUserImpl(
                                             IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName),
                                             record.OwnerName,
                                             parentOrganization,
                                             Client),
                                   record.NumberOfTemplates ?? -1,
                                   record.NumberOfMedia ?? -1,
                                   record.Href,
                                   "application/vnd.evteto.vcloud.catalog+xml",
                                   parentOrganization,
                                   Client,
                                   null);
         return result;
      }

      /// <summary>
      /// Used by the admin id lookup: it picks the admin view if an admin link exists, otherwise
      /// the ordinary view, then finds the matching query record.
      /// </summary>
      private CatalogInterop CreateCatalog(Entity entity)
      {
         CatalogInterop result = null;
         Link link = LinkUtil.GetLink(entity.Link,
                                       "alternate",
                                       "application/vnd.evteto.admin.catalog+xml");
         if (link != null)
         {
            try
            {
               AdminCatalog catalog = Client.ConnectivityService.ViewClient.GetView<AdminCatalog>(link.Href);
               result = CreateCatalog(catalog);
            }
            catch (CIException ex)
            {
               // continue unless it's an access violation exception
               ExceptionUtil.SkipAccessViolationException(ex);
            }
            // Once an admin link is found, the ordinary link is never tried, even if the admin
            // fetch left the result null.
            return result;
         }
         link = LinkUtil.GetLink(entity.Link, "alternate", "application/vnd.evteto.vcloud.catalog+xml");
         if (link == null)
         {
            // An entity with no catalog link at all is reported as not found; the id-lookup caller
            // catches this and skips the entity.
            throw new CIEntityNotFoundException(entity.Id);
         }
         try
         {
            Catalog catalog = Client.ConnectivityService.ViewClient.GetView<Catalog>(link.Href);
            result = CreateCatalog(catalog);            
         }
         catch (CIException ex)
         {
            // continue unless it's an access violation exception
            ExceptionUtil.SkipAccessViolationException(ex);
         }         
         return result;
      }

      /// <summary>
      /// The matching query record is looked up by the view's id and name; a missing record throws
      /// CIEntityNotFoundException, which callers report and skip.
      /// </summary>
      private CatalogInterop CreateCatalog(Catalog catalog)
      {
         if (IsSysAdmin)
         {
            QueryResultAdminCatalogRecord record =
                  Client.QueryService.GetHrefRecordByView<QueryResultAdminCatalogRecord>(
                        catalog.Id,
                        catalog.Name,
                        CatalogImpl.ApiTypeInfo.IdTypeName);
            if (record == null)
            {
               throw new CIEntityNotFoundException(catalog.Id);
            }
            return CreateCatalog(catalog, record);
         }
         else
         {
            QueryResultCatalogRecord record =
                  Client.QueryService.GetHrefRecordByView<QueryResultCatalogRecord>(
                        catalog.Id,
                        catalog.Name,
                        CatalogImpl.ApiTypeInfo.IdTypeName);
            if (record == null)
            {
               throw new CIEntityNotFoundException(catalog.Id);
            }
            return CreateCatalog(catalog, record);
         }
      }

      /// <summary>
      /// The parent org comes from the view's "up" link when present; otherwise a bare OrgImpl is
      /// built from the record's org name.
      /// </summary>
      private CatalogInterop CreateCatalog(Catalog catalog, QueryResultCatalogRecord matchingRecord)
      {
         Link parentLink = GetLinkToParentOrganization(catalog);
         OrgImpl parentOrganization;
         if (parentLink != null)
         {
            string id = IdUtil.GetIdFromUrl(parentLink.Href, OrgImpl.ApiTypeInfo.IdTypeName);
            parentOrganization = Client.OrganizationService.GetOrganization(id, matchingRecord.OrgName);
         }
         else
         {
            parentOrganization = new OrgImpl(matchingRecord.OrgName, Client);
         }

         // Id, description, href, type and published flag come from the view; name, shared flag,
         // dates, owner and counts come from the record. A missing creation date gives
         // default(DateTime), which equals DateTime.MinValue.
         return new CatalogImpl(catalog.Id,
                                 matchingRecord.Name,
                                 catalog.Description,
                                 catalog.IsPublished ?? false,
                                 matchingRecord.IsShared ?? false,
                                 matchingRecord.CreationDate ?? default(DateTime),
                                 new CIUserImpl(
                                    IdUtil.GetIdFromUrl(matchingRecord.Owner, CIUserImpl.ApiTypeInfo.IdTypeName),
                                     matchingRecord.OwnerName,
                                     parentOrganization,
                                     Client),
                                 matchingRecord.NumberOfVAppTemplates ?? -1,
                                 matchingRecord.NumberOfMedia ?? -1,
                                 catalog.Href,
                                 catalog.Type,
                                 parentOrganization,
                                 Client,
                                 catalog);
      }

      /// <summary>
      /// Unlike the non-admin overload, the parent org is always fetched using the org href on the
      /// admin record, and the published flag is taken from the record.
      /// </summary>
      private CatalogInterop CreateCatalog(Catalog catalog, QueryResultAdminCatalogRecord matchingRecord)
      {
         OrgImpl parentOrganization = Client.OrganizationService.GetOrganization(
                                          IdUtil.GetIdFromUrl(matchingRecord.Org, OrgImpl.ApiTypeInfo.IdTypeName),
                                          matchingRecord.OrgName);

         return new CatalogImpl(catalog.Id,
                                 matchingRecord.Name,
                                 catalog.Description,
                                 matchingRecord.IsPublished ?? false,
                                 matchingRecord.IsShared ?? false,
                                 matchingRecord.CreationDate ?? default(DateTime),
                                 new CIUserImpl(
                                        IdUtil.GetIdFromUrl(matchingRecord.Owner,
                                                                CIUserImpl.ApiTypeInfo.IdTypeName),
                                        matchingRecord.OwnerName,
                                        parentOrganization,
                                        Client),
                                 matchingRecord.NumberOfTemplates ?? -1,
                                 matchingRecord.NumberOfMedia ?? -1,
                                 catalog.Href,
                                 catalog.Type,
                                 parentOrganization,
                                 Client,
                                 catalog);
      }

      /// <summary>
      /// The admin organization link is preferred, then the ordinary org link; the result is null
      /// when the view has neither, which sends callers to the name-only OrgImpl.
      /// </summary>
      private Link GetLinkToParentOrganization(Catalog catalog)
      {
         Link parenLink = LinkUtil.GetLink(catalog.Link,
                                           "up",
                                           "application/vnd.evteto.admin.organization+xml")
                          ?? LinkUtil.GetLink(catalog.Link, "up", "application/vnd.evteto.vcloud.org+xml");
         return parenLink;
      }
   }
}
