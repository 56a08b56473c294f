/*
 * Represents one permission (a role granted to a user or group principal on an inventory entity)
 * as read-only values captured at construction, plus the raw Vim.Permission. The identity fields
 * never change. The entity object is looked up lazily through the stored client the first time
 * Entity is read, and is then cached in _entity. The Client property, by contrast, resolves the
 * client again from the connection id on every read.
 */
using System;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using Vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement
{
   internal class PermissionImpl
      : VersionedObjectImpl,
         PermissionInterop
   {
      readonly String _connectionId;
      readonly String _entityId;
      readonly String _entityUid;
      readonly Boolean _isGroup;
      readonly String _principal;
      readonly Boolean _propagate;
      readonly String _role;
      readonly Int32 _roleId;
      readonly String _uid;

      /// <summary>
      /// Holds the resolved entity once a lookup succeeds. Null means not yet resolved or not
      /// found, so Entity repeats the lookup on each read until one succeeds.
      /// </summary>
      VIObject _entity;
      VIAutomation _client;

      private readonly Vim.Permission _extensionData;

      internal PermissionImpl(
         String entityId,
         String entityUid,
         String roleName,
         Int32 roleId,
         String principal,
         Boolean propagate,
         Boolean isGroup,
         VIAutomation client,
         Vim.Permission extensionData)
      {
         _client = client;

         _entityId = entityId;
         _entityUid = entityUid;
         _role = roleName;
         _roleId = roleId;
         _principal = principal;
         _propagate = propagate;
         _isGroup = isGroup;
         _connectionId = client.ConnectionId;
         // The value joins role name, principal and a group/user marker. For example, role
         // "ReadOnly", principal "svc" and isGroup false give "ReadOnly-svc-user", appended with
         // type "Permission" to entityUid. The same principal with different roles on one entity
         // therefore gets distinct uids.
         _uid = entityUid.AppendRdn("Permission", roleName + '-' + principal + '-' + (isGroup ? "group" : "user"));
         _extensionData = extensionData;
      }

      public String EntityId
      {
         [DebuggerStepThrough]
         get { return _entityId; }
      }

      public VIObject Entity
      {
         get
         {
            if (_entity == null)
               InitializeEntity();

            return _entity;
         }
      }

      /// <summary>
      /// Chooses a lookup by the managed object type parsed from _entityId. Datastores and
      /// datastore clusters go through the storage service. Distributed switches (matched by type
      /// name or by a view type deriving from Vim.DistributedVirtualSwitch) and distributed port
      /// groups go through the virtual network service. Everything else goes through the inventory
      /// service.
      /// </summary>
      private void InitializeEntity()
      {
         Vim.ManagedObjectReference entityMoRef = new Vim.ManagedObjectReference(_entityId);
         Type viewType = Vim.ViewBase.GetViewType(entityMoRef.Type);

         if (entityMoRef.Type == DatastoreManagement.DatastoreImpl.ClassInfo.TypeName)
         {
            // Fetches every datastore with all filters null and scans for a matching Id. If none
            // matches, control falls out of the method with _entity still null.
            DatastoreInterop[] datastores = _client.StorageService.GetDatastore(null, null, null, false);

            foreach (DatastoreInterop datastore in datastores)
            {
               if (((VIObject) datastore).Id == _entityId)
               {
                  _entity = datastore;
                  return;
               }
            }
         }
         else if (entityMoRef.Type == DatastoreManagement.DatastoreClusterImpl.ClassInfo.TypeName)
         {
            // Only the first returned cluster is taken, and an empty result leaves _entity null.
            DatastoreClusterInterop[] datastoreClusters =
               _client.StorageService.GetDatastoreClusterStream(new String[] { _entityId }, null).CollectStreamToArray();

            if (datastoreClusters.Length > 0)
            {
               _entity = datastoreClusters[0];
               return;
            }
         }
         else if (entityMoRef.Type == Host.Networking.DistributedSwitchImpl.ClassInfo.TypeName ||
            (viewType != null && viewType.IsSubclassOf(typeof(Vim.DistributedVirtualSwitch))))
         {
            // This branch and the two after it cast _client to VimClient, so a client of another
            // type throws InvalidCastException here.
            _entity = ((VimClient) _client).VirtualNetworkService.GetDistributedSwitchById(_entityId);
            return;
         }
         else if (entityMoRef.Type == Host.Networking.DistributedPortGroupImpl.ClassInfo.TypeName)
         {
            _entity = ((VimClient) _client).VirtualNetworkService.GetDistributedPortgroupById(_entityId);
            return;
         }
         else
         {
            _entity = ((VimClient) _client).InventoryService.GetInventory(_entityId);
            return;
         }
      }

      public String Role
      {
         [DebuggerStepThrough]
         get { return _role; }
      }

      internal Int32 RoleId
      {
         [DebuggerStepThrough]
         get { return _roleId; }
      }

      public String Principal
      {
         [DebuggerStepThrough]
         get { return _principal; }
      }

      public Boolean Propagate
      {
         [DebuggerStepThrough]
         get { return _propagate; }
      }

      public Boolean IsGroup
      {
         [DebuggerStepThrough]
         get { return _isGroup; }
      }

      /// <summary>
      /// Looks the client up by connection id on every read rather than returning _client.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      public override String ToString()
      {
         // The display text is derived from _uid through GetRdnValue, not from Role or Principal
         // directly.
         return DistinguishedName.GetRdnValue(_uid);
      }

      #region ExtensionData

      /// <summary>
      /// Returns the Vim.Permission passed to the constructor.
      /// </summary>
      public object ExtensionData
      {
         get { return _extensionData; }
      }

      void ExtensionData.LockUpdates()
      {
      }

      void ExtensionData.UnlockUpdates()
      {
      }

      #endregion
   }
}
