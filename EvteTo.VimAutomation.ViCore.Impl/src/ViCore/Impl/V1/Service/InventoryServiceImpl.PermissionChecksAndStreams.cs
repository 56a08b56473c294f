/*
 * Provides the private permission and role helpers and the lazy streams behind this part of the
 * inventory service. GetPermission reads raw permissions from the authorization manager and maps
 * each role id to a role name through GetRole. It also reports compute resources that hold exactly
 * one host as that host, and wraps each result in a PermissionImpl. RefreshPermission and
 * ApplyPrincipalFilter work on that output. Server failures go to the error service, so partial
 * results are still returned. The stream methods use yield, so their server reads and filters run
 * only as the caller enumerates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement;
   using AnnotationManagement = EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
   using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using ErrorHandling = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
   using Types = EvteTo.Vim;
   using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

   public partial class InventoryServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.InventoryService
   {
      #region Private methods

      //this method will throw if there are any duplicate role names
      //name is the new name and it's existing roleId
      private void TryValidateUniqueRoleName(string name, int? roleId)
      {
         //if no new name, there's no change. don't try to validate
         if (!string.IsNullOrEmpty(name))
         {
            RoleInterop[] roles = GetRole(null, null);
            //look trough the existing roles to see if this role exists
            //we want an exact match ignoring upper/lower case
            foreach (RoleInterop r in roles)
            {
               // The check is case-insensitive under the current culture, so "Admin" and "admin"
               // count as the same name.
               if (r.Name.ToLower() == name.ToLower())
               {
                  // A match on another role always throws, and any match throws when roleId is
                  // null, as for a new role. A role keeping its own name passes: renaming role 5
                  // to "Reader" while role 5 is already "reader" is allowed.
                  if (r.Id != roleId || !roleId.HasValue)
                  {
                     throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_TryValidateUniqueRoleName_DuplicateName",
                                                    ErrorCategory.InvalidArgument,
                                                    name,
                                                    null,
                                                    typeof(ErrorHandling.DuplicateName),
                                                    ResourceHelper.ResourceService,
                                                    _client.ConnectionId,
                                                    name,
                                                    _client.ServerUri);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Builds permissions for the given entity ids, or for the whole server when the list is
      /// null, and swaps each single-host compute resource for its host.
      /// </summary>
      private List<PermissionInterop> GetPermission(Types.AuthorizationManager authorizationManager, IEnumerable<string> entityIdList)
      {
         // get permission objects from server
         List<Types.Permission> rawpermissionlist = new List<Types.Permission>();
         if (entityIdList != null)
         {
            foreach (var entityId in entityIdList)
            {
               try
               {
                  // A failure for one entity is reported through ProcessError and the loop goes
                  // on, so one bad id does not stop the rest. The entity's permissions are read
                  // where they are written: the last reference, e.g. a standalone host's parent.
                  var entityRefs = TryValidatePermissionEntityId(entityId);
                  // The true argument asks for inherited permissions as well, so permissions set
                  // on ancestors of the entity are also returned.
                  rawpermissionlist.AddRange(authorizationManager.RetrieveEntityPermissions(entityRefs[entityRefs.Count - 1], true));
               }
               catch (Exception ex)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetPermission_VIError",
                                                                                                   ex));
               }
            }
         }
         else
         {
            try
            {
               // If this call fails, the error is processed and the method returns an empty list
               // instead of throwing.
               rawpermissionlist.AddRange(authorizationManager.RetrieveAllPermissions());
            }
            catch (Exception ex)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetPermission_VIError",
                                                                                                   ex));
            }
         }
         var permissionlist = new List<PermissionInterop>();
         // With nothing read, the role lookup and the view fetch are skipped.
         if (rawpermissionlist.Count > 0)
         {
            var rolelist = GetRole(null, null);
            var roleidname = new Dictionary<int, string>();
            foreach (var r in rolelist)
            {
               // Dictionary.Add throws if GetRole returns two roles with the same id.
               roleidname.Add(r.Id, r.Name);
            }

            var computereslist = new List<Types.ManagedObjectReference>();
            foreach (var p in rawpermissionlist)
            {
               // Compute-resource references are gathered first so that their host lists come back
               // in one GetViews call instead of one call per permission.
               if (p.Entity.Type.Equals(ComputeResourceImpl.ClassInfo.TypeName))
               {
                  computereslist.Add(p.Entity);
               }
            }
            var computeview = new List<Types.ViewBase>();
            if (computereslist.Count > 0)
            {
               try
               {
                  // Only the "host" property is fetched. If this fails, computeview stays empty
                  // and those permissions keep the compute resource as their entity.
                  computeview = authorizationManager.Client.GetViews(computereslist.ToArray(),
                                                                     new[] { "host" });
               }
               catch (Exception ex)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetPermission_VIError",
                                                                                                      ex));
               }
            }

            foreach (var p in rawpermissionlist)
            {
               var entity = p.Entity;
               if (entity.Type.Equals(ComputeResourceImpl.ClassInfo.TypeName))
               {
                  foreach (Types.ComputeResource c in computeview)
                  {
                     if (c.MoRef.Value.Equals(entity.Value))
                     {
                        // A compute resource with exactly one host has its permission reported on
                        // that host. With zero hosts or several hosts, the compute resource stays
                        // the entity. The break stops at the first view whose id matches.
                        if (c.Host != null && c.Host.Length == 1)
                        {
                           entity = c.Host[0];
                        }
                        break;
                     }
                  }
               }

               string uid;
               try
               {
                  // When no uid can be resolved for the reference, a uid is built from the raw
                  // reference typed as "VIObject".
                  uid = _client.MoService.GetUid(entity);
               }
               catch (Exception)
               {
                  uid = _client.MoService.MoRefToUid(entity, "VIObject");
               }
               // The role name comes from the map built above. The lookup needs every permission's
               // RoleId to be among the roles GetRole returned.
               permissionlist.Add(new PermissionImpl(InteropHelper.ConvertToStringId(entity), uid, roleidname[p.RoleId],
                                                     p.RoleId, p.Principal, p.Propagate, p.Group, _client, p));
            }
         }
         return permissionlist;
      }

      /// <summary>
      /// Keeps each permission whose principal equals an account name, ignoring case, and whose
      /// group flag matches the account kind. A group account "Admins" keeps a group permission for
      /// "admins" but not a user permission with that name. A permission matching two accounts is
      /// added twice.
      /// </summary>
      private static List<PermissionInterop> ApplyPrincipalFilter(IEnumerable<PermissionInterop> permissionList, IEnumerable<ViCore.Interop.V1.PermissionManagement.VIAccountInterop> principal)
      {
         var filteredpermissionlist = new List<PermissionInterop>();
         foreach (PermissionInterop vip in permissionList)
         {
            foreach (var vi in principal)
            {
               bool isgroup = vi is VIGroupAccountInterop;
               if (vip.IsGroup == isgroup && vip.Principal.Equals(vi.Name, StringComparison.OrdinalIgnoreCase))
               {
                  filteredpermissionlist.Add(vip);
               }
            }
         }
         return filteredpermissionlist;
      }

      /// <summary>
      /// Re-reads the entity's permissions and returns the first one with the same entity id,
      /// principal (ignoring case) and group flag. It returns null when none is left, for example
      /// after removal.
      /// </summary>
      private PermissionInterop RefreshPermission(Types.AuthorizationManager authorizationManager, ViCore.Interop.V1.PermissionManagement.PermissionInterop permission)
      {
         PermissionInterop refreshed = null;
         var permissionList = GetPermission(authorizationManager, new[] { permission.EntityId });
         foreach (var p in permissionList)
         {
            // The EntityId test drops permissions that GetPermission returned only because they
            // were inherited from ancestor entities.
            if (p.EntityId == permission.EntityId && p.Principal.Equals(permission.Principal, StringComparison.OrdinalIgnoreCase) && p.IsGroup == permission.IsGroup)
            {
               refreshed = p;
               break;
            }
         }
         return refreshed;
      }

      private void TryValidatePermissionEntityType(VIObjectInterop entity)
      {
         // Inventory items, distributed switches and port groups, and datastore clusters are
         // always accepted. Plain datastores are accepted only when the connection supports API
         // version 4.0.
         if (!(entity is InventoryItemInterop ||
               entity is DistributedSwitchInterop ||
               entity is DistributedPortGroupInterop ||
               entity is DatastoreClusterInterop ||
               (entity is DatastoreInterop && _client.ConnectivityService.IsApiVersionSupported(4, 0))))
         {
            throw ExceptionHelper.CreateClientSideException("Client20_InventoryService_TryValidatePermissionEntityType_InvalidEntityType",
                                                              ErrorCategory.InvalidArgument,
                                                              entity,
                                                              null,
                                                              typeof(ViError),
                                                              ResourceHelper.ResourceService,
                                                              _client.ConnectionId,
                                                              entity.GetType().Name);
         }
      }
      #endregion


      public IEnumerable<Inventory.VMHost> GetHAPrimaryVMHostStream(Interop.V1.Inventory.ClusterInterop[] clusters)
      {
         // A null array yields nothing, and a cluster whose stream is null is skipped, so the
         // caller always gets an enumerable.
         if (clusters == null) yield break;
         foreach (Interop.V1.Inventory.ClusterInterop cl in clusters)
         {
            IEnumerable<Inventory.VMHost> stream = GetHAPrimaryVMHostStream(cl);
            if (stream == null) continue;
            foreach (Inventory.VMHost host in stream)
            {
               yield return host;
            }
         }
      }

      public Inventory.VMHost[] GetHAPrimaryVMHost(Inventory.Cluster cluster)
      {
         // The cast throws InvalidCastException if the cluster is not a ClusterInterop. The lazy
         // stream is collected into an array here.
         return CommonUtil.CollectStreamToArray(GetHAPrimaryVMHostStream((Interop.V1.Inventory.ClusterInterop)cluster));
      }

      /// <summary>
      /// Yields each template that sits on one of the given datastores or that matches one of their
      /// storage pods through MatchVM.
      /// </summary>
      internal IEnumerable<TemplateInterop> GetTemplateStream(IEnumerable<TemplateInterop> templateStream,
                                                              List<StorageResourceInterop> datastores)
      {
         // Because this is an iterator, the pod views are read on the first enumeration, not when
         // the method is called.
         List<Types.StoragePod> pods = GetStoragePodViews(datastores);

         foreach (TemplateInterop template in templateStream)
         {
            var included = false;
            // A template is kept when any id in its DatastoreIdList equals the Id of a given
            // datastore.
            included = included || datastores.Exists(datastore => Array.Exists(template.DatastoreIdList, datastoreId => datastoreId == datastore.Id));
            // The pod check runs only when no datastore matched, because the || short-circuits.
            included = included || pods.Exists(pod => StorageServiceImpl.MatchVM(pod, template.Id));

            if (included)
            {
               yield return template;
            }
         }
      }

      //method returns CustomField IEnumerable
      private IEnumerable<CustomAttributeInterop> GetCustomAttributeStream(
         string[] name,
         string[] idFilter,
         AnnotationManagement.CustomAttributeTargetType[] targetType,
         bool global)
      {
         //won't work on ESX
         if (_client.ConnectivityService.IsEsxSession())
         {
            // Right now we are only enabling this command for vCenter Connections.
            throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_GetAnnotation_VCServerOnly",
                                                            ErrorCategory.InvalidOperation,
                                                            null,
                                                            null,
                                                            typeof(ViError),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId);
         }

         // All definitions are read before any filter is applied, and filtering happens on the
         // client side.
         IEnumerable<CustomFieldDefinition> customFields = _client.MoService.GetCustomFieldDefinitions();

         //first check for filtering parameters

         //if name filter was defined
         List<WildcardPattern> nameFilterMatchers = null;
         // The wildcard patterns are built once and reused for every definition.
         if (name != null) nameFilterMatchers = Sdk.Util10Ps.CommonUtil.CreateMatcher(name);

         //if target type filter was defined
         var targetFilter = new List<AnnotationManagement.CustomAttributeTargetType?>();
         if (targetType != null)
         {
            foreach (var t in targetType)
            {
               targetFilter.Add(t);
            }
         }
         // The null entry lets definitions whose converted target type is null pass the target
         // filter when global is set.
         if (@global) targetFilter.Add(null);

         foreach (var def in customFields)
         {
            var toolkitTargetType = ApiToToolkitTypeName(def.MoType);

            bool idFilterMatch = true;
            if (idFilter != null)
            {
               // Ids are compared as the key's string form, so the filter "101" matches key 101
               // exactly.
               idFilterMatch = Array.Exists(idFilter, id => id == def.Key.ToString());
            }

            bool nameFilterMatch = true;
            if (name != null)
            {
               nameFilterMatch = Sdk.Util10Ps.CommonUtil.MatchAny(nameFilterMatchers, def.Name);
            }

            //Second check input filter parameters
            bool targetTypeMatch = true;
            // The target filter applies only when global or targetType is given. With global
            // alone, only definitions whose converted type is null pass. With targetType [VMHost]
            // and no global, only definitions converting to VMHost pass.
            if (@global || targetType != null)
            {
               if (!targetFilter.Contains(toolkitTargetType))
               {
                  targetTypeMatch = false;
               }
            }

            //this is a CustomField that matches the filtering criteria
            if (nameFilterMatch && idFilterMatch && targetTypeMatch)
            {
               // Each match is wrapped with the same client, and the three filters combine with
               // AND.
               yield return new CustomAttributeImpl(
                  def.Key,
                  def.Name,
                  toolkitTargetType,
                  _client);
            }
         }
      }
   }
}
