/*
 * Looks up cloud roles by id, by name or by the users that hold them, and wraps each role record
 * as a role object that carries its rights. The public GetRole overloads feed one private filter
 * step. User lookups are turned into role ids. Records are then fetched by id if any ids remain,
 * otherwise by name, otherwise all roles, and each record gets its Id filled in from its Href.
 * Each record is checked again against both filters and built by CreateRole, which fetches the
 * role view and each right view. Right views are cached by href for the life of the service.
 * Record fetching and role building run lazily, while the result is enumerated.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class RoleServiceImpl : BaseServiceImpl, RoleService
   {
      /// <summary>
      /// Right views keyed by href, filled only by GetRightView; entries are kept for as long as
      /// this service instance lives, so a right shared by many roles is fetched once.
      /// </summary>
      private readonly IDictionary<string, Right> _rights = new Dictionary<string, Right>();

      public RoleServiceImpl(CIClientImpl client) : base(client)
      {
      }

      public IEnumerable<CIRoleInterop> GetRole(string[] nameFilter, CIUser[] cloudUser)
      {
         return GetRole(null, nameFilter, cloudUser);
      }

      public IEnumerable<CIRoleInterop> GetRole(string[] idFilter)
      {
         return GetRole(idFilter, null, null);
      }

      /// <summary>
      /// When users are given, their role ids are merged with any id filter, so the roles are
      /// fetched by id and the name filter only narrows them. For example, users holding roles r1
      /// and r2 with idFilter ["r3"] give [r1, r2, r3]. With no users, both filters pass through
      /// unchanged.
      /// </summary>
      private IEnumerable<CIRoleInterop> GetRole(string[] idFilter, string[] nameFilter, CIUser[] userInterops)
      {
         if (!CommonUtil.IsEmpty(userInterops))
         {
            var ids = GetRoleIdByUser(userInterops);

            if (!CommonUtil.IsEmpty(idFilter))
            {
               ids.AddRange(idFilter);
            }

            idFilter = ids.ToArray();
         }

         return GetRole(idFilter, nameFilter);
      }

      /// <summary>
      /// When a user's IsGroupRole is explicitly false, the user's own role id is taken. When it is
      /// true or unset, one role id is added for each group the user belongs to. Ids are not
      /// deduplicated, so two users in the same group add that group's role id twice. Each user and
      /// each group costs one view request.
      /// </summary>
      public List<string> GetRoleIdByUser(CIUser[] userInterops)
      {
         var ids = new List<string>();
         foreach (var cloudUser in userInterops)
         {
            var user = (CIUserInterop)cloudUser;
            var userView = Client.ConnectivityService.ViewClient.GetView<User>(((CIObject)user).Href);
            if (userView.IsGroupRole.HasValue && !userView.IsGroupRole.Value)
            {
               ids.Add(IdUtil.GetIdFromUrl(userView.Role.Href, CIRoleImpl.ApiTypeInfo.IdTypeName));
            }
            else
            {
               foreach (var groupReference in userView.GroupReferences.GroupReference)
               {
                  var group = Client.ConnectivityService.ViewClient.GetView<Group>(groupReference.Href);
                  ids.Add(IdUtil.GetIdFromUrl(group.Role.Href, CIRoleImpl.ApiTypeInfo.IdTypeName));
               }
            }
         }
         return ids;
      }

      /// <summary>
      /// Ids take precedence over names, and names over all roles. The name source matches
      /// wildcards, and the id source can return roles the name filter rejects, so each record is
      /// checked again against every non-empty filter.
      /// </summary>
      private IEnumerable<CIRoleInterop> GetRole(string[] idFilter, string[] nameFilter)
      {
         var roleRecordViews = !CommonUtil.IsEmpty(idFilter) ? GetRolesById(idFilter)
                               : !CommonUtil.IsEmpty(nameFilter) ? GetRolesByName(nameFilter)
                               : GetAllRoles();

         if (roleRecordViews != null)
         {
            foreach (var roleRecord in roleRecordViews)
            {
               if ((!CommonUtil.IsEmpty(nameFilter) && !PsCommonUtil.MatchAny(nameFilter, roleRecord.Name))
                     || (!CommonUtil.IsEmpty(idFilter) && !PsCommonUtil.MatchAny(idFilter, roleRecord.Id)))
               {
                  continue;
               }

               CIRoleImpl role = null;
               try
               {
                  role = CreateRole(roleRecord, Client);
               }
               catch (CIEntityNotFoundException)
               {
                  // The role disappeared between the query and the view fetch, so it is skipped
                  // without reporting.
                  continue;
               }
               catch (Exception ex)
               {
                  // Only convert generic exceptions; proactively thrown CIExceptions are left untouched.
                  if (!(ex is CIException))
                  {
                     ex = ExceptionUtil.ConvertException(ex, "CloudImpl_RoleService_CreateProviderVdc", Client.ConnectionId);
                  }
                  // If ProcessError returns, role is still null and the check below skips this
                  // record.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException) (CIException)ex);
               }


               if (role == null)
               {
                  continue;
               }
               yield return role;
            }
         }
      }

      /// <summary>
      /// A role with no right references gets an empty rights array. An unset IsReadOnly on the
      /// record counts as false.
      /// </summary>
      public CIRoleImpl CreateRole(QueryResultRoleRecord roleRecord, CIClientImpl client)
      {
         Role roleView = client.ConnectivityService.ViewClient.GetView<Role>(roleRecord.Href);

         var rights = new List<CIRightInterop>();
         if (roleView.RightReferences != null && roleView.RightReferences.RightReference != null)
         {
            foreach (Reference reference in roleView.RightReferences.RightReference)
            {
               Right rightView = GetRightView(reference.Href);

               rights.Add(
                  new CIRightImpl(
                     rightView.Id,
                     rightView.Name,
                     rightView.Description,
                     rightView.Href,
                     rightView.Type,
                     client,
                     rightView.Category,
                     rightView)
               );
            }
         }

         return new CIRoleImpl(
            roleView.Id,
            roleView.Name,
            roleView.Description,
            roleView.Href,
            roleView.Type,
            client,
            roleView,
            roleRecord.IsReadOnly.HasValue
               ? roleRecord.IsReadOnly.Value
               : false,
               rights.ToArray()
            );
      }

      /// <summary>
      /// The view is stored under the href the view reports, but the lookup after it uses the
      /// requested href, so the two must match for the cached value to be found.
      /// </summary>
      private Right GetRightView(string href)
      {
         Right rightView;
         if (!_rights.ContainsKey(href))
         {
            var view = Client.ConnectivityService.ViewClient.GetView<Right>(href);
            _rights.Add(view.Href, view);
         }
         _rights.TryGetValue(href, out rightView);
         return rightView;
      }

      private IEnumerable<QueryResultRoleRecord> GetAllRoles()
      {
         IEnumerable<QueryResultRoleRecord> roleRecords = null;
         try
         {
            roleRecords = Client.QueryService.GetHrefRecords<QueryResultRoleRecord>();
         }
         catch (Exception ex)
         {
            // Only convert generic exceptions; proactively thrown CIExceptions are left untouched.
            if (!(ex is CIException))
            {
               ex = ExceptionUtil.ConvertException(ex, "CloudImpl_RoleServiceImpl_GetAllRoles", Client.ConnectionId);
            }
            // If ProcessError returns, roleRecords stays null and no records are yielded.
            CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException)(CIException)ex);
         }
         if (roleRecords != null)
         {
            foreach (QueryResultRoleRecord roleRecord in roleRecords)
            {
               yield return FillRoleRecordId(roleRecord);
            }
         }
      }

      /// <summary>
      /// Each view returned for the ids is cast to Role. It is then queried again as a record by
      /// its id and name, so that it flows through the same path as queried records.
      /// </summary>
      private IEnumerable<QueryResultRoleRecord> GetRolesById(string[] ids)
      {
         IEnumerable<SchemaConvertable> views = Client.ViewService.GetCiView(ids, null);
         foreach (var view in views)
         {
            var roleView = (Role)view;
            var roleRecord = Client.QueryService.GetHrefRecordByView<QueryResultRoleRecord>(roleView.Id, roleView.Name, CIRoleImpl.ApiTypeInfo.IdTypeName);
            yield return FillRoleRecordId(roleRecord);
         }
      }

      private IEnumerable<QueryResultRoleRecord> GetRolesByName(string[] names)
      {
         var records = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultRoleRecord>(names);
         foreach (var record in records)
         {
            yield return FillRoleRecordId(record);
         }
      }

      /// <summary>
      /// Changes the record in place and returns it. It derives Id from Href using the role id type
      /// name, so the id filter can be matched against records.
      /// </summary>
      private static QueryResultRoleRecord FillRoleRecordId(QueryResultRoleRecord record)
      {
         record.Id = IdUtil.GetIdFromUrl(record.Href, CIRoleImpl.ApiTypeInfo.IdTypeName);
         return record;
      }
   }
}
