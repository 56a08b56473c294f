/*
 * Represents a user account found by a user search: id, description and domain as given, a display
 * name and uid derived from them, and the raw Vim.UserSearchResult. The server is looked up once
 * in the constructor and cached in _server. Client, by contrast, is resolved from the connection
 * id on every read, so the two can reflect the client manager at different moments.
 */
using System;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using Vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement
{
   public class VIUserAccountImpl
      : VersionedObjectImpl,
         VIUserAccountInterop
   {
      readonly String _connectionId;
      readonly String _description;
      readonly String _domain;
      readonly String _id;
      readonly String _uid;
      readonly String _name;

      /// <summary>
      /// Assigned only in the constructor; holds whatever GetServerByConnectionId returned at that
      /// time.
      /// </summary>
      VIServer _server;
      readonly Vim.UserSearchResult _extensionData;

      public String Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public VIServer Server
      {
         [DebuggerStepThrough]
         get { return _server; }
      }

      public String Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      public String Domain
      {
         [DebuggerStepThrough]
         get { return _domain; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public String Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      internal VIUserAccountImpl(
         String id,
         String description,
         String domain,
         VIAutomation client,
         Vim.UserSearchResult extensionData)
      {
         _server = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(client.ConnectionId);
         _connectionId = client.ConnectionId;
         _description = description;
         _domain = domain;
         _id = id;
         // A null or empty domain yields the bare id; otherwise the domain and a backslash prefix
         // it. For example, domain "LAB" and id "svc" give "LAB\svc".
         _name = String.IsNullOrEmpty(_domain) ? _id : string.Format(@"{0}\{1}", _domain, _id);
         // The uid is built from the domain-qualified name, so one id in two domains gives distinct uids.
         _uid = client.ConnectionId.AppendRdn("VIUserAccount", _name);
         _extensionData = extensionData;
      }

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

      public override String ToString()
      {
         // Goes through the Name property, which returns the domain-qualified _name set in the
         // constructor.
         return Name;
      }
   }
}
