/*
 * Holds a read-only snapshot of one host group account: its id, member user names, description,
 * domain and the raw user search result it came from. The constructor reads the client's
 * connection id once, resolves the server from it and builds the Uid. After that, every getter
 * returns a stored field, except the explicit Client property, which looks the client up by
 * connection id on each read. ToString puts the domain before the id when a domain is set.
 */
using System.Diagnostics;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Account
{
   using System;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using VimType = EvteTo.Vim;
   using VersionedObjectImpl = EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl;
   using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
   using MessageHelper = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper;
   using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;

   [Obsolete("The type will be renamed to VMHostHostGroupAccount in a future release.")]
   public class HostGroupAccountImpl : 
      VersionedObjectImpl,
      HostGroupAccountInterop
   {
      #region properties
      readonly string _id;
      private readonly string[] _users;
      readonly string _uid;
      readonly string _connectionId;
      readonly string _domain;
      readonly string _description;
      VIServer _server;
      readonly VimType.UserSearchResult _extensionData;


      public string[] Users
      {
         [DebuggerStepThrough]
         get { return _users; }
      }

      public string Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public string Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      public string Domain
      {
         [DebuggerStepThrough]
         get { return _domain; }
      }

      [Obsolete("Use VIAccount.Server instead")]
      public string ServerId 
      {
         [DebuggerStepThrough]
         get
         {
             // The obsolete warning is written on every read, not only the first, before the
             // stored connection id is returned.
             MessageHelper.WriteObsoleteWarning(Strings.Client20_HostAccountImpl_ServerId_Obsolete, true);
             return _connectionId;
         }
      }

      public VIServer Server
      {
          get
          {
              return _server;
          }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            // The client is looked up through the client manager on each access; no client
            // reference is kept on this object.
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get
         {
            // Name has no field of its own and always returns the same value as Id.
            return _id;
         }
      }

      public string Uid 
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      #endregion properties

      #region constructors

      internal HostGroupAccountImpl(string id, string[] users, string description, string domain, VIAutomation client, VimType.UserSearchResult extensionData)
      {
          // The client must not be null, because its ConnectionId is read here; the server is
          // resolved once and then kept for the life of the object.
          _server = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(client.ConnectionId);
         _connectionId = client.ConnectionId;   
         _id = id;
         _users = users;
         _description = description;
         _domain = domain;
         // The Uid appends a relative distinguished name of type "HostGroupAccount" with the
         // account id to the connection id, so the same group on another connection gets a
         // different Uid.
         _uid = DistinguishedName.AppendRdn(_connectionId, "HostGroupAccount", id);
         _extensionData = extensionData;
      }

      #endregion constructors

      #region ExtenstionData

      public object ExtensionData 
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Both lock methods are empty because this extension data is set once in the constructor and
      /// never refreshed, so there are no updates to hold back.
      /// </summary>
      void Types.V1.ExtensionData.LockUpdates() 
      {
      }

      void Types.V1.ExtensionData.UnlockUpdates() 
      {
      }
      #endregion ExtensionData

      #region override methods
         public override string ToString()
      {
         // For example, domain "CORP" and id "admins" give "CORP\admins", while a null or empty
         // domain gives just "admins".
         if (string.IsNullOrEmpty(_domain))
         {
            return _id;
         }

         return string.Format("{0}\\{1}", _domain, _id);
      }
      #endregion override methods
   }
}
