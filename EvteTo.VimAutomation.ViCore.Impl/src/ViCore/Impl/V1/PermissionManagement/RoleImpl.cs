/*
 * Represents a role as fixed values taken at construction: name, description, system flag,
 * privilege id list and numeric id, along with the raw Vim.AuthorizationRole. Identity comes from
 * the client's connection id. Server and Client are resolved from it on every read, while ServerId
 * simply returns the connection id.
 */
using System;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using Vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement
{
   internal class RoleImpl
		: VersionedObjectImpl,
         RoleInterop

   {
      readonly String _connectionId;
      readonly String _description;
      readonly Int32 _id;
      readonly bool _isSystem;
      readonly String _name;
      /// <summary>
      /// Returned as the same array reference passed to the constructor; nothing here copies it.
      /// </summary>
      readonly String[] _privilegeList;
      readonly String _uid;
      private readonly Vim.AuthorizationRole _extensionData;

      internal RoleImpl(
         String name,
         String description,
         bool isSystem,
         String[] privilegeList,
         int id,
         VIAutomation client,
         Vim.AuthorizationRole extensionData)
      {
         _description = description;
         _isSystem = isSystem;
         _privilegeList = privilegeList;
         _id = id;
         _connectionId = client.ConnectionId;
         _name = name;
         // The numeric id is rendered with ToString, so id 3 gives the value "3" under type
         // "Role". Uids therefore differ per role id and per connection, not per name.
         _uid = client.ConnectionId.AppendRdn("Role", id.ToString());
         _extensionData = extensionData;
      }

      public String Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      public bool IsSystem
      {
         [DebuggerStepThrough]
         get { return _isSystem; }
      }

      public String[] PrivilegeList
      {
         [DebuggerStepThrough]
         get { return _privilegeList; }
      }

      public String ServerId
      {
         [DebuggerStepThrough]
         get { return _connectionId; }
      }

      public VIServer Server
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId); }
      }

      public int Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public String Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public String Uid
      {
         get { return _uid; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public override String ToString()
      {
         // Uses the name, so two roles sharing a name print the same even though their uids
         // differ.
         return _name;
      }

      #region ExtensionData

      /// <summary>
      /// Returns the Vim.AuthorizationRole given at construction.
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
