/*
 * Base for privilege groups and items. It stores description, id and name as read-only values,
 * keeps the raw server object as untyped ExtensionData, and derives identity from the client's
 * connection id. Server and Client are not cached: each read resolves them from the connection id
 * through the client manager.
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
   public class PrivilegeImpl
      : VersionedObjectImpl,
         PrivilegeInterop
   {
      readonly String _connectionId;
      readonly String _description;
      readonly String _id;
      readonly String _name;
      /// <summary>
      /// Set from the same client.ConnectionId as _connectionId, so ServerId always equals the
      /// connection id.
      /// </summary>
      readonly String _serverId;
      readonly String _uid;
      readonly Object _extensionData;

      internal PrivilegeImpl(
         String description,
         String id,
         String name,
         VIAutomation client,
         Object extensionData)
      {
         _description = description;
         _serverId = client.ConnectionId;
         _id = id;
         _connectionId = client.ConnectionId;
         _name = name;
         // The uid depends only on connection and privilege id, and the name plays no part. Two
         // privileges with the same id on one connection therefore share a uid.
         _uid = _connectionId.AppendRdn("Privilege", id);
         _extensionData = extensionData;
      }

      public String Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      public String ServerId
      {
         [DebuggerStepThrough]
         get { return _serverId; }
      }

      public VIServer Server
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId); }
      }

      public String Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      public String Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public override String ToString()
      {
         // Returns the plain name, not the id or uid.
         return _name;
      }

      #region ExtensionData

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
