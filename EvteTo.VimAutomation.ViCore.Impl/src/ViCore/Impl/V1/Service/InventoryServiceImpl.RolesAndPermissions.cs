/*
 * Runs privilege, role and permission operations against the server's authorization manager and
 * turns each raw server failure into a client error. Every public method gets a new authorization
 * manager view from GetAuthorizationManager and calls it directly. All privilege lookups start
 * from the full list built by the first GetPrivilege overload; the group and role overloads and
 * GetPrivilegeIdList filter or expand that list. Role writes read the role back through
 * GetRoleById. Permission writes first pass the entity id through TryValidatePermissionEntityId,
 * which picks the objects the permission is actually stored on.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class InventoryServiceImpl : InventoryService
   {
      #region Privileges

      /// <summary>
      /// Builds item objects, group objects or both from one refresh of the authorization manager,
      /// then narrows them by name and id. With both flags false the result is empty, because
      /// nothing is collected before filtering.
      /// </summary>
      public PrivilegeInterop[] GetPrivilege(bool collectGroups, bool collectItems, string[] name, string[] id)
      {
         var authMgr = GetAuthorizationManager();
         try
         {
            // Only these two properties are loaded. Description and PrivilegeList read below
            // depend on this refresh.
            authMgr.UpdateViewData(new string[] { "description", "privilegeList" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetPrivilege_VIError", e);
         }

         // Maps privilege key to its description. If a key appears more than once, the first entry
         // is kept and later ones are ignored.
         var descMap = new Dictionary<string, EvteTo.Vim.ElementDescription>();
         foreach (var desc in authMgr.Description.Privilege)
         {
            if (!descMap.ContainsKey(desc.Key))
            {
               descMap[desc.Key] = desc;
            }
         }

         var collected = new List<PrivilegeInterop>();

         var groupMap = new Dictionary<string, List<string>>();
         foreach (var privImpl in authMgr.PrivilegeList)
         {
            if (collectItems)
            {
               // Expects every privilege id to have a description entry. A missing key makes the
               // dictionary indexer throw KeyNotFoundException.
               collected.Add(new PrivilegeItemImpl(
                  descMap[privImpl.PrivId].Summary, privImpl.PrivId, descMap[privImpl.PrivId].Label,
                  privImpl.OnParent, privImpl.PrivGroupName, _client, privImpl));
            }

            // Group membership is gathered even when collectItems is false, because group objects
            // need their member ids. Example: items A.x and A.y in group "A" give groupMap["A"] =
            // ["A.x", "A.y"].
            if (!groupMap.ContainsKey(privImpl.PrivGroupName))
            {
               groupMap[privImpl.PrivGroupName] = new List<string>();
            }
            groupMap[privImpl.PrivGroupName].Add(privImpl.PrivId);
         }
         if (collectGroups)
         {
            foreach (var groupImpl in authMgr.Description.PrivilegeGroup)
            {
               collected.Add(new PrivilegeGroupImpl(
                  groupImpl.Summary, groupImpl.Key, groupImpl.Label,
                  (groupMap.ContainsKey(groupImpl.Key) ? groupMap[groupImpl.Key].ToArray() : null),
                  _client, groupImpl));
            }
         }

         if (name != null)
         {
            collected = new List<PrivilegeInterop>(
                        CommonUtil.FilterStream<PrivilegeInterop>(collected, "Name", name));
         }
         // An id matches if the matcher accepts either Id or Uid. A null or empty id array skips
         // this filter.
         if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(id))
         {
            var matcher = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(id);
            var filtered = new List<PrivilegeInterop>();
            foreach (var privInterop in collected)
            {
               if (EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(matcher, privInterop.Id) ||
                  EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(matcher, privInterop.Uid))
               {
                  filtered.Add(privInterop);
               }
            }
            // The filtered items replace the contents of collected instead of creating a new list.
            collected.Clear();
            collected.AddRange(filtered);
         }
         return collected.ToArray();
      }

      /// <summary>
      /// Returns the items whose ParentGroupId equals the group's Id. The cast cannot fail because
      /// the call below collects items only, with no groups.
      /// </summary>
      public PrivilegeInterop[] GetPrivilege(PrivilegeGroupInterop group, string[] name, string[] id)
      {
         var privs = GetPrivilege(false, true, null, null);
         var collected = new List<PrivilegeInterop>();
         PrivilegeItemInterop tmpPriv;
         foreach (var priv in privs)
         {
            tmpPriv = (PrivilegeItemInterop)priv;
            if (tmpPriv.ParentGroupId == group.Id)
            {
               collected.Add(tmpPriv);
            }
         }

         if (name != null)
         {
            collected = new List<PrivilegeInterop>(
                        CommonUtil.FilterStream<PrivilegeInterop>(collected, "Name", name));
         }
         // Unlike the first overload, this id filter compares the "Id" property alone and does not
         // check Uid.
         if (id != null)
         {
            collected = new List<PrivilegeInterop>(
                        CommonUtil.FilterStream<PrivilegeInterop>(collected, "Id", id));
         }

         return collected.ToArray();
      }

      /// <summary>
      /// Returns the items the role grants. The role is found again by Id in the current role list,
      /// so a role deleted since it was fetched is reported as an invalid argument.
      /// </summary>
      public PrivilegeInterop[] GetPrivilege(RoleInterop role, string[] name, string[] id)
      {
         var roles = GetRole(null, null);
         var targetRole = Array.Find(roles, obj => obj.Id == role.Id);
         if (targetRole == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_InventortServiceImpl_GetPrivilege_ByRole_RoleDoesNotExist", ErrorCategory.InvalidArgument,
               role, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[] { role.Name });
         }

         var privs = GetPrivilege(false, true, null, null);
         var collected = new List<PrivilegeInterop>();
         // PrivilegeList holds privilege ids, so each item is kept when its Id appears there.
         // Contains is a linear scan for each item.
         var privIds = new List<string>(targetRole.PrivilegeList);
         PrivilegeItemInterop tmpPriv;
         foreach (var priv in privs)
         {
            tmpPriv = (PrivilegeItemInterop)priv;
            if (privIds.Contains(tmpPriv.Id))
            {
               collected.Add(tmpPriv);
            }
         }

         if (name != null)
         {
            collected = new List<PrivilegeInterop>(
                        CommonUtil.FilterStream<PrivilegeInterop>(collected, "Name", name));
         }
         if (id != null)
         {
            collected = new List<PrivilegeInterop>(
                        CommonUtil.FilterStream<PrivilegeInterop>(collected, "Id", id));
         }

         return collected.ToArray();
      }
      #endregion

      #region Role
      /// <summary>
      /// Checks the name before any server call. GetPrivilegeIdList expands group entries into
      /// their member ids. The role is then re-read by the id the server returns, so the caller
      /// gets the role as the server stored it.
      /// </summary>
      public RoleInterop NewRole(string name, IList<PrivilegeInterop> privilegeList)
      {
         TryValidateUniqueRoleName(name, null);

         var authMgr = GetAuthorizationManager();
         var privIds = GetPrivilegeIdList(privilegeList);
         int newRoleId;
         try
         {
            newRoleId = authMgr.AddAuthorizationRole(name, privIds);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_NewRole_VIError", e);
         }

         return GetRoleById(newRoleId);
      }

      public RoleInterop SetRole(RoleInterop role, string name,
                                 IList<PrivilegeInterop> addPrivilege, IList<PrivilegeInterop> removePrivilege)
      {
         // Passing role.Id presumably lets the role keep its own name without clashing with
         // itself.
         TryValidateUniqueRoleName(name, role.Id);

         var authMgr = GetAuthorizationManager();
         var roleImpl = GetRoleById(role.Id);
         // Only one list takes effect. When addPrivilege is non-null, removePrivilege is ignored.
         var privIds = GetPrivilegeIdList(addPrivilege ?? removePrivilege);
         var modifiedPrivList = new List<string>();
         modifiedPrivList.AddRange(roleImpl.PrivilegeList);
         if (addPrivilege != null)
         {
            // Ids already on the role are appended again here, because no duplicate check is made.
            modifiedPrivList.AddRange(privIds);
         }
         else if (removePrivilege != null)
         {
            // List.Remove drops only the first occurrence of each id. Example: role [A,B] with
            // remove [B] gives [A].
            foreach (var privId in privIds)
            {
               modifiedPrivList.Remove(privId);
            }
         }

         try
         {
            // A null name keeps the role's current name.
            authMgr.UpdateAuthorizationRole(role.Id, (name ?? roleImpl.Name), modifiedPrivList.ToArray());
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_SetRole_VIError", e);
         }
         return GetRoleById(role.Id);
      }

      public void RemoveRole(RoleInterop role, bool force)
      {
         var authMgr = GetAuthorizationManager();
         try
         {
            // The server call receives the negation of force.
            authMgr.RemoveAuthorizationRole(role.Id, !force);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_RemoveRole_VIError", e);
         }
      }
      #endregion

      #region Permission
      /// <summary>
      /// Entities of an unsupported type are passed to ProcessError and skipped, so the lookup
      /// continues for the rest. A null entity list passes null to the other overload. An empty
      /// list passes an empty id list.
      /// </summary>
      public List<PermissionInterop> GetPermission(IList<VIObjectInterop> entity, IEnumerable<VIAccountInterop> principal)
      {
         var authMgr = GetAuthorizationManager();
         List<string> perEntities = null;
         if (entity != null)
         {
            perEntities = new List<string>();
            foreach (var perEntity in entity)
            {
               try
               {
                  TryValidatePermissionEntityType(perEntity);
                  perEntities.Add(perEntity.Id);
               }
               catch (VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }
         var collected = GetPermission(authMgr, perEntities);
         if (principal != null)
         {
            // The principal filter runs after the server lookup and only when principal is
            // non-null.
            collected = ApplyPrincipalFilter(collected, principal);
         }
         return collected;
      }

      /// <summary>
      /// The same permission is written to every reference TryValidatePermissionEntityId returns.
      /// For an ESX host session that can be the root folder plus the host's compute resource. The
      /// result is read back, filtered to this entity and principal.
      /// </summary>
      public PermissionInterop NewPermission(VIObjectInterop entity, VIAccountInterop principal, RoleInterop role, bool propagate)
      {
         TryValidatePermissionEntityType(entity);

         var authMgr = GetAuthorizationManager();

         var perm = new EvteTo.Vim.Permission();
         perm.Principal = principal.Name;
         perm.RoleId = role.Id;
         perm.Propagate = propagate;
         // The group flag comes from the runtime type of the account, not from any value on the
         // account.
         perm.Group = principal is VIGroupAccountInterop;

         var entityIds = TryValidatePermissionEntityId(entity.Id);
         foreach (var reference in entityIds)
         {
            try
            {
               authMgr.SetEntityPermissions(reference, new EvteTo.Vim.Permission[] { perm });
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_NewPermission_VIError", e);
            }
         }

         var perEntities = new List<VIObjectInterop>(new VIObjectInterop[] { entity });
         var collected = GetPermission(perEntities, new VIAccountInterop[] { principal });
         // Returns the first match only. An empty read-back would make this index throw.
         return collected[0];
      }

      /// <summary>
      /// Works on the server's current copy of the permission, not on the caller's copy, which may
      /// be out of date. Example: role null and propagate null rewrite the permission with its
      /// current role and propagate values.
      /// </summary>
      public PermissionInterop SetPermission(PermissionInterop permission, RoleInterop role, bool? propagate)
      {
         var authMgr = GetAuthorizationManager();
         var refreshedPerm = RefreshPermission(authMgr, permission);
         if (refreshedPerm == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_InventoryServiceImpl_SetPermission_PermissionNotFound", ErrorCategory.InvalidArgument,
               permission, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[] { permission.EntityId, (permission.IsGroup ? "group" : "user"),
                              permission.Principal});
         }

         var perm = new EvteTo.Vim.Permission();
         perm.Principal = refreshedPerm.Principal;
         // The role id is read through PermissionImpl. That cast assumes the refreshed object is
         // of that type.
         perm.RoleId = (role == null ? ((PermissionImpl)refreshedPerm).RoleId : role.Id);
         perm.Propagate = propagate ?? refreshedPerm.Propagate;
         perm.Group = refreshedPerm.IsGroup;

         var entityIds = TryValidatePermissionEntityId(refreshedPerm.EntityId);
         foreach (var reference in entityIds)
         {
            try
            {
               authMgr.SetEntityPermissions(reference, new EvteTo.Vim.Permission[] { perm });
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_SetPermission_VIError", e);
            }
         }

         // Refreshes again so the returned object shows the values the server stored.
         return RefreshPermission(authMgr, refreshedPerm);
      }

      /// <summary>
      /// Removes the permission by principal name and group flag from each target reference. The
      /// first server failure stops the loop, and earlier removals are not undone.
      /// </summary>
      public void RemovePermission(PermissionInterop permission)
      {
         var authMgr = GetAuthorizationManager();
         var entityIds = TryValidatePermissionEntityId(permission.EntityId);
         foreach (var reference in entityIds)
         {
            try
            {
               authMgr.RemoveEntityPermission(reference, permission.Principal, permission.IsGroup);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_RemovePermission_VIError", e);
            }
         }

      }
      #endregion

      #region HelperMethods

      /// <summary>
      /// Turns an entity id into the references its permissions are read and written on. Usually
      /// that is the entity itself. Hosts may be moved to another object, and some resource pools
      /// and folders are rejected.
      /// </summary>
      private List<EvteTo.Vim.ManagedObjectReference> TryValidatePermissionEntityId(string entityId)
      {
         var directEntityRef = InteropHelper.ConvertToMoRef(entityId);
         var resultRefs = new List<EvteTo.Vim.ManagedObjectReference>();

         resultRefs.Add(directEntityRef);
         // Only these three types need the parent lookup. Any other type returns the entity's own
         // reference unchanged.
         if (directEntityRef.Type == VMHostImpl.ClassInfo.TypeName ||
             directEntityRef.Type == ResourcePoolImpl.ClassInfo.TypeName ||
             directEntityRef.Type == FolderImpl.ClassInfo.TypeName)
         {
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var entity = new EvteTo.Vim.ManagedEntity(viNetClient, directEntityRef);
            try
            {
               // Loads parent and name only. Parent decides the case below, and name goes into the
               // error messages.
               entity.UpdateViewData("parent", "name");
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_InventoryServiceImpl_TryValidatePermissionEntityId_VIError", e);
            }
            if (directEntityRef.Type == VMHostImpl.ClassInfo.TypeName)
            {
               if (_client.ConnectivityService.IsEsxSession())
               {
                  // ESX Hosts permissions are managed not on host but on Root Folder.
                  resultRefs.Clear();
                  // The root folder replaces the host. The parent compute resource is added too
                  // when it is the host's parent, so one write can affect two objects.
                  resultRefs.Add(_client.ConnectivityService.ViNetClient.ServiceContent.RootFolder);
                  if (entity.Parent != null && entity.Parent.Type == ComputeResourceImpl.ClassInfo.TypeName)
                  {
                     resultRefs.Add(entity.Parent);
                  }
               }
               else
               {
                  // Here entity.Parent is read without a null check. A host whose parent is a
                  // plain compute resource is treated as standalone. A host in a cluster keeps its
                  // own reference.
                  bool isStandalone = (entity.Parent.Type == ComputeResourceImpl.ClassInfo.TypeName);
                  if (isStandalone) // Standalone host permissions are managed not on STANDALONE HOST but on HOST'S PARENT.
                  {
                     resultRefs.Clear();
                     resultRefs.Add(entity.Parent);
                  }
               }
            }
            else if (directEntityRef.Type == ResourcePoolImpl.ClassInfo.TypeName && (
                      entity.Parent != null && (entity.Parent.Type == ComputeResourceImpl.ClassInfo.TypeName ||
                                                entity.Parent.Type == ClusterImpl.ClassInfo.TypeName)))
            {
               // A pool whose parent is a compute resource or cluster is the root resource pool,
               // so it cannot carry permissions through this path.
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_InventoryServiceImpl_TryGetEntityId_RootResourcePool", ErrorCategory.InvalidArgument,
                  entity, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  new object[] { entity.Name });
            }
            else if (directEntityRef.Type == FolderImpl.ClassInfo.TypeName && (
                      entity.Parent != null && entity.Parent.Type == DatacenterImpl.ClassInfo.TypeName))
            {
               // A folder directly under a datacenter is rejected the same way.
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_InventoryServiceImpl_TryGetEntityId_DatacenterFolder", ErrorCategory.InvalidArgument,
                  entity, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  new object[] { entity.Name });
            }
         }

         return resultRefs;
      }

      /// <summary>
      /// Gives the authorizationManagerImpl object.
      /// </summary>
      /// <returns>An EvteTo.Vim.AuthorizationManager object.</returns>
      private EvteTo.Vim.AuthorizationManager GetAuthorizationManager()
      {
         // A new view object is built on every call, so no state carries over between operations.
         var viNetClient = _client.ConnectivityService.ViNetClient;
         var moref = _client.ConnectivityService.ViNetClient.ServiceContent.AuthorizationManager;
         return new EvteTo.Vim.AuthorizationManager(viNetClient, moref);
      }

      /// <summary>
      /// Gives a string array of privilege IDs from a list of PrivilegeInterop objects.
      /// </summary>
      /// <param name="privilegeList">List of PrivilegeInterop objects.</param>
      /// <returns>String array of privilege IDs.</returns>
      private string[] GetPrivilegeIdList(IList<PrivilegeInterop> privilegeList)
      {
         // Expands each requested privilege into the ids sent to the server. A group becomes its
         // member ids and an item becomes its own id. A null or empty list returns an empty array
         // without loading privileges.
         var privilegeIdList = new List<string>();
         if (privilegeList != null && privilegeList.Count > 0)
         {
            PrivilegeInterop[] allExpandedPrivs = GetPrivilege(true, true, null, null);

            // Keyed by Id, despite its name. Example: group "G" with items G.a and G.b maps to
            // [G.a, G.b], and item G.a maps to [G.a].
            var privNameIdMap = new Dictionary<string, List<string>>();
            foreach (PrivilegeInterop privInterop in allExpandedPrivs)
            {
               if (!privNameIdMap.ContainsKey(privInterop.Id))
               {
                  privNameIdMap[privInterop.Id] = new List<string>();
               }

               // If it is a PrivilegeGroupInterop object, then get the list of privlege IDs.
               var groupObj = privInterop as PrivilegeGroupInterop;
               if (groupObj != null)
               {
                  // Groups with a null member list map to an empty list, so they add nothing.
                  if (groupObj.PrivilegeList != null)
                  {
                     privNameIdMap[privInterop.Id].AddRange(groupObj.PrivilegeList);
                  }
               }
               else
               {
                  privNameIdMap[privInterop.Id].Add(privInterop.Id);
               }
            }

            // Add all privlege IDs for the specified privlege.
            foreach (var privInterop in privilegeList)
            {
               if (privNameIdMap.ContainsKey(privInterop.Id))
               {
                  privilegeIdList.AddRange(privNameIdMap[privInterop.Id]);
               }
               else
               {
                  // Unknown privileges are reported through ProcessError and skipped, so the other
                  // ids are still returned.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(
                     ExceptionHelper.CreateClientSideException(
                        "Client20_InventoryServiceImpl_GetPrivilegeIdList_PrivilegeNotFound", ErrorCategory.InvalidArgument,
                        privInterop, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId,
                        new object[] { privInterop.Name }));
               }
            }
         }
         return privilegeIdList.ToArray();
      }

      ///<summary>
      ///Gives the RoleInterop object for the specified role ID.
      ///</summary>
      ///<param name="roleId">Role ID</param>
      ///<returns>RoleInterop object corresponding to ID.</returns>
      private RoleInterop GetRoleById(int roleId)
      {
         // Scans all roles for the first one with a matching id, and throws ObjectNotFound if none
         // matches.
         var roles = GetRole(null, null);
         RoleInterop roleImpl = null;
         foreach (var role in roles)
         {
            if (role.Id == roleId)
            {
               roleImpl = role;
               break;
            }
         }

         if (roleImpl == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_InventoryServiceImpl_GetRoleById_RoleNotFound", ErrorCategory.ObjectNotFound,
               roleId, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[] { roleId });
         }

         return roleImpl;
      }
      #endregion
   }
}
