/*
 * Lists cloud media visible to the session. Records are fetched by ID, by wildcard name or in
 * full, then filtered in memory by ID, name, catalog and owner. Each surviving record becomes a
 * media object with its catalog, owner, ISO/floppy type and org VDC. The session's admin flag
 * chooses between admin and non-admin query record types, which follow the same steps. The private
 * workers use yield return, so querying, filtering and object creation run only as the caller
 * enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Impl;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using Media = EvteTo.VimAutomation.Cloud.Views.Media;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Implements the media service on top of the client's query, view and org VDC services, all
   /// reached through the shared Client from the base class.
   /// </summary>
   internal class MediaServiceImpl : BaseServiceImpl, EvteTo.VimAutomation.Cloud.Interop.V1.Service.MediaService
   {
      #region Constructors
      public MediaServiceImpl(CIClientImpl client)
         : base(client)
      { }

      #endregion

      #region Public methods

      /// <summary>
      /// Passes null IDs so the ID branch is skipped. Null or empty names, catalogs and owners each
      /// turn off their filter, so all-null arguments list every media record.
      /// </summary>
      public IEnumerable<MediaInterop> GetCloudMedia(String[] names, List<CatalogInterop> catalogs, List<CIUserInterop> owners)
      {
         try
         {
            // System administrators get admin media records, which are queried separately from the
            // non-admin record type.
            if (IsSysAdmin)
            {
               return GetCloudMediaSysAdmin(null, names, catalogs, owners);
            }
            return GetCloudMediaRegularUser(null, names, catalogs, owners);
         }
         catch (Exception e)
         {
            // Caught exceptions are converted with this operation's message key and the connection
            // ID before being rethrown.
            throw ExceptionUtil.ConvertException(e, "CloudImpl_MediaServiceImpl_GetCloudMediaByName_Error",
                                                 Client.ConnectionId);
         }
      }

      /// <summary>
      /// Passes only IDs, so records come from the view lookup and the name, catalog and owner
      /// filters are all off.
      /// </summary>
      public IEnumerable<MediaInterop> GetCloudMedia(String[] ids)
      {
         try
         {
            if (IsSysAdmin)
            {
               return GetCloudMediaSysAdmin(ids, null, null, null);
            }
            return GetCloudMediaRegularUser(ids, null, null, null);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_MediaServiceImpl_GetCloudMedia_Error",
                                                 Client.ConnectionId);
         }
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Chooses one record source, then applies each filter that was given. A record must pass
      /// every given filter to be yielded.
      /// </summary>
      private IEnumerable<MediaInterop> GetCloudMediaRegularUser(String[] ids, string[] names,
                                                                 List<CatalogInterop> catalogs,
                                                                 List<CIUserInterop> owners)
      {
         IEnumerable<QueryResultMediaRecord> records;
         // IDs take precedence over names, and names over the full listing. For example, passing
         // both IDs and names fetches by ID and then still filters those records by name.
         if (!CommonUtil.IsEmpty(ids))
         {
            records = GetCloudMediaById(ids);
         }
         else if (!CommonUtil.IsEmpty(names))
         {
            records =
               Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultMediaRecord>(names);
         }
         else
         {
            records = Client.QueryService.GetHrefRecords<QueryResultMediaRecord>();
         }

         foreach (QueryResultMediaRecord record in records)
         {
            // Filtering by IDs - if there are ids we shall return only items
            // with those ids
            if (!CommonUtil.IsEmpty(ids))
            {
               // Takes the ID from the record's href using the media ID type name, so it can be
               // compared with the requested IDs.
               string id = IdUtil.GetIdFromUrl(record.Href, MediaImpl.ApiTypeInfo.IdTypeName);
               // Requested IDs are checked again against the record itself, and non-matching
               // records are skipped.
               if (!CommonUtil.MatchAny(ids, id))
               {
                  continue;
               }
            }
            // Filtering by name in memory when is not possible to do it vie out search option
            if (CommonUtil.IsEmpty(names) || CommonUtil.MatchAny(names, record.Name))
            {
               // Filtering by catalog - if there are catalogs return only items
               // from those catalogs
               if (!CommonUtil.IsEmpty(catalogs))
               {
                  // The catalog ID is taken from the record's catalog href. Catalogs are matched
                  // by exact ID equality, not by name.
                  var currentCatalogId = IdUtil.GetIdFromUrl(record.Catalog, CatalogImpl.ApiTypeInfo.IdTypeName);
                  bool exists = catalogs.Exists(cloudCatalog => cloudCatalog.Id == currentCatalogId);
                  if (!exists)
                  {
                     continue;
                  }
               }
               // Filtering by owners - if there are owners return only items with these owners
               if (!CommonUtil.IsEmpty(owners))
               {
                  // Owners are matched the same way, comparing user IDs taken from the owner href.
                  var currentOwnerId = IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName);
                  bool exists = owners.Exists(user => user.Id == currentOwnerId);
                  if (!exists)
                  {
                     continue;
                  }
               }

               // Stays null when the record has no catalog link, and the media object is then
               // built without a catalog.
               Catalog catalog = null;
               if (record.Catalog != null)
               {
                  catalog = new CatalogImpl(
                     IdUtil.GetIdFromUrl(record.Catalog, CatalogImpl.ApiTypeInfo.IdTypeName),
                     record.Catalog, record.CatalogName, Client);

               }

               // Defaults to ISO when the record carries no isiso attribute. The attribute name is
               // matched case-insensitively through ToLower.
               MediaType mediaType = MediaType.Iso;
               foreach (System.Xml.XmlAttribute attr in record.AnyAttr)
               {
                  if (attr.Name.ToLower() == "isiso")
                  {
                     // Boolean.Parse accepts only true or false, in any case, so isiso="false"
                     // gives Floppy and any other text throws a FormatException.
                     mediaType = Boolean.Parse(attr.Value) ? MediaType.Iso : MediaType.Floppy;
                     break;
                  }
               }

               // Builds the org VDC from the record's VDC href and name, without fetching the VDC
               // itself.
               OrgVdc organizationVdc = GetOrganizationVdc(record.Vdc, record.VdcName);

               // The description is empty and IsPublished defaults to false when missing. Size is
               // converted from bytes to MB, or -1 when StorageB is absent. The owner object holds
               // only the owner ID, name and client.
               MediaInterop media = new MediaImpl(
                  IdUtil.GetIdFromUrl(record.Href,
                                      MediaImpl.ApiTypeInfo.IdTypeName), record.Name, String.Empty, "Media",
                  record.Href, record.Type, Client, record.Status, record.IsPublished.HasValue ? record.IsPublished.Value : false,
                  record.StorageB.HasValue ? UnitConverter.ConvertByteToMB(record.StorageB.Value) : -1,
                  catalog, new CIUserImpl(IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName),
                                                             record.OwnerName, null, Client), mediaType, organizationVdc);

               yield return media;
            }
         }
      }

      /// <summary>
      /// Returns the same results as the non-admin path, including the same record type and
      /// filters.
      /// </summary>
      private IEnumerable<MediaInterop> GetCloudMediaOrgAdmin(String[] ids, string[] names,
                                                                List<CatalogInterop> catalogs,
                                                                List<CIUserInterop> owners)
      {
         return GetCloudMediaRegularUser(ids, names, catalogs, owners);
      }

      /// <summary>
      /// Follows the same steps as the non-admin method but reads QueryResultAdminMediaRecord, the
      /// record type used for system administrators.
      /// </summary>
      private IEnumerable<MediaInterop> GetCloudMediaSysAdmin(String[] ids, string[] names,
                                                              List<CatalogInterop> catalogs,
                                                              List<CIUserInterop> owners)
      {
         IEnumerable<QueryResultAdminMediaRecord> records;
         if (!CommonUtil.IsEmpty(ids))
         {
            // IDs are resolved through views and then admin records, keeping the same precedence
            // of IDs over names over the full listing.
            records = GetCloudMediaSysAdminById(ids);
         }
         else if (!CommonUtil.IsEmpty(names))
         {
            records =
               Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultAdminMediaRecord>(names);
         }
         else
         {
            records = Client.QueryService.GetHrefRecords<QueryResultAdminMediaRecord>();
         }

         foreach (QueryResultAdminMediaRecord record in records)
         {
            // Filtering by IDs - if there are ids we shall return only items
            // with those ids
            if (!CommonUtil.IsEmpty(ids))
            {
               string id = IdUtil.GetIdFromUrl(record.Href,
                                               MediaImpl.ApiTypeInfo.IdTypeName);
               // As in the non-admin path, only records whose href ID is among the requested IDs
               // are kept.
               if (!CommonUtil.MatchAny(ids, id))
               {
                  continue;
               }
            }
            // Filtering by name in memory when is not possible to do it vie out search option
            if (CommonUtil.IsEmpty(names) || CommonUtil.MatchAny(names, record.Name))
            {
               // Filtering by catalog - if there are catalogs return only items
               // from those catalogs
               if (!CommonUtil.IsEmpty(catalogs))
               {
                  // Catalog and owner filtering compare IDs taken from hrefs, exactly as the
                  // non-admin path does.
                  var currentCatalogId = IdUtil.GetIdFromUrl(record.Catalog,
                                                             CatalogImpl.ApiTypeInfo.IdTypeName);
                  bool exists = catalogs.Exists(cloudCatalog => cloudCatalog.Id == currentCatalogId);
                  if (!exists)
                  {
                     continue;
                  }
               }
               // Filtering by owners - if there are owners return only items with these owners
               if (!CommonUtil.IsEmpty(owners))
               {
                  var currentOwnerId = IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName);
                  bool exists = owners.Exists(user => user.Id == currentOwnerId);
                  if (!exists)
                  {
                     continue;
                  }
               }

               Catalog catalog = null;
               if (record.Catalog != null)
               {
                  catalog = new CatalogImpl(
                     IdUtil.GetIdFromUrl(record.Catalog, CatalogImpl.ApiTypeInfo.IdTypeName),
                     record.Catalog, record.CatalogName, Client);

               }

               MediaType mediaType = MediaType.Iso;
               foreach (System.Xml.XmlAttribute attr in record.AnyAttr)
               {
                  if (attr.Name.ToLower() == "isiso")
                  {
                     // Same ISO/floppy rule as the non-admin path: a missing attribute means ISO,
                     // and text other than true or false throws.
                     mediaType = Boolean.Parse(attr.Value) ? MediaType.Iso : MediaType.Floppy;
                     break;
                  }
               }
               OrgVdc organizationVdc = GetOrganizationVdc(record.Vdc, record.VdcName);

               // Built with the same defaults: empty description, unpublished when the flag is
               // missing, and -1 MB when the size is absent.
               MediaInterop media = new MediaImpl(
                  IdUtil.GetIdFromUrl(record.Href,
                                      MediaImpl.ApiTypeInfo.IdTypeName), record.Name, String.Empty, "Media",
                  record.Href, record.Type, Client, record.Status, record.IsPublished.HasValue ? record.IsPublished.Value : false,
                  record.StorageB.HasValue ? UnitConverter.ConvertByteToMB(record.StorageB.Value) : -1,
                  catalog, new CIUserImpl(IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName),
                                                             record.OwnerName, null, Client), mediaType, organizationVdc);

               yield return media;
            }
         }
      }

      /// <summary>
      /// Resolves each ID to a view, then looks up the matching admin query record by the view's ID
      /// and name. An ID for a different entity type makes the cast to Media throw.
      /// </summary>
      private IEnumerable<QueryResultAdminMediaRecord> GetCloudMediaSysAdminById(String[] ids)
      {
         var mediaViews = Client.ViewService.GetCiView(ids);

         foreach (SchemaConvertable view in mediaViews)
         {
            var mediaView = (Media)view;
            // The record is found by view ID and name under the media ID type, so the yielded
            // record comes from the query service rather than from the view.
            var mediaRecord = Client.QueryService.GetHrefRecordByView<QueryResultAdminMediaRecord>(mediaView.Id,
                                                                                                   mediaView.Name,
                                                                                                   MediaImpl.ApiTypeInfo
                                                                                                            .
                                                                                                            IdTypeName);
            yield return mediaRecord;
         }
      }

      /// <summary>
      /// Does the same as the admin lookup but returns non-admin query records. One query runs per
      /// resolved view, lazily as the caller enumerates.
      /// </summary>
      private IEnumerable<QueryResultMediaRecord> GetCloudMediaById(String[] ids)
      {
         var mediaViews = Client.ViewService.GetCiView(ids);

         foreach (SchemaConvertable view in mediaViews)
         {
            var mediaView = (Media)view;
            var mediaRecord = Client.QueryService.GetHrefRecordByView<QueryResultMediaRecord>(mediaView.Id,
                                                                                              mediaView.Name,
                                                                                              MediaImpl.ApiTypeInfo.
                                                                                                       IdTypeName);
            yield return mediaRecord;
         }
      }

      /// <summary>
      /// Turns a VDC href into an ID using the org VDC ID type name, then asks the org VDC service
      /// to create an object from that ID and name.
      /// </summary>
      private EvteTo.VimAutomation.Cloud.Types.V1.OrgVdc GetOrganizationVdc(String vdcHref, String vdcName)
      {
         string id = IdUtil.GetIdFromUrl(vdcHref,
                                         OrgVdcImpl.ApiTypeInfo.IdTypeName);
         return Client.OrganizationVdcService.CreateOrganizationVdc(id, vdcName);
      }

      #endregion
   }
}
