/*
 * Holds a read-only snapshot of one host user account: its id, description, group names, domain,
 * shell access flag and the raw user search result. The constructor reads the client's connection
 * id, resolves and keeps the server, and derives the Uid from the connection id and the account
 * id. Every getter then returns stored data, except the explicit Client property, which looks up
 * the client by connection id on each call. Description is exposed twice, once through the
 * obsolete interface member and once publicly, and both read the same field.
 */
using System.Diagnostics;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Account
{
   using System;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using VimType = EvteTo.Vim;
   using VersionedObjectImpl = EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl;
   using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
   using MessageHelper = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper;
   using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;

   [Obsolete("The type will be renamed to VMHostUserAccount in a future release.")]
   public class HostUserAccountImpl :
      VersionedObjectImpl,
      HostUserAccountInterop      
   {

      #region properties
      readonly string _connectionId;
      readonly string _description;
      readonly string[] _groups;
      readonly string _id;
      readonly string _uid;
      readonly bool _shellAccessEnabled;
      readonly string _domain;
      VIServer _server;
      readonly VimType.UserSearchResult _extensionData;

      public string[] Groups
      {
         [DebuggerStepThrough]
         get { return _groups; }
      }

      public string Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      [Obsolete("Use VIAccount.Server instead")]
      public string ServerId
      {
         [DebuggerStepThrough]
         get
         {
            // The obsolete warning is emitted on every read of this property, and then the
            // connection id is returned.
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


      /// <summary>
      /// This explicit implementation only answers calls made through the HostUserAccount interface
      /// type; it returns the same field as the public Description below.
      /// </summary>
      [Obsolete("Use VIAccount.Description instead")]
      string HostUserAccount.Description
      {
         [DebuggerStepThrough]
         get { return _description; }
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

      public bool ShellAccessEnabled
      {
         [DebuggerStepThrough]
         get { return _shellAccessEnabled; }
      }
      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get
         {
               // The client is resolved on each access instead of being kept, so only the
               // connection id is needed to reach it.
               return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get
         {
            // No separate name is stored; Name and Id always return the same string.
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

      internal HostUserAccountImpl(string id, string description, string[] groups, string domain, bool shellAccessEnabled, VIAutomation client, VimType.UserSearchResult extensionData)
      {
          // The client must not be null, because its ConnectionId is read both here and on the
          // next line.
          _server = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(client.ConnectionId);
         _connectionId = client.ConnectionId;   
         _description = description;
         _groups = groups;
         _id = id;
         _shellAccessEnabled = shellAccessEnabled;
         _domain = domain;
         // The RDN type is "HostUserAccount", so a user and a group with the same id on one
         // connection still get different Uids.
         _uid = DistinguishedName.AppendRdn(_connectionId, "HostUserAccount", _id);
         _extensionData = extensionData;
      }

      #endregion constructors

      #region ExtenstionData

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Both lock methods are empty because the extension data is the search result passed in and
      /// is never re-fetched.
      /// </summary>
      void Types.V1.ExtensionData.LockUpdates() 
      {
      }

      void Types.V1.ExtensionData.UnlockUpdates()
      {
      }

      #endregion ExtenstionData
 
      #region override methods

         public override string ToString()
      {
         // For example, domain "CORP" and id "jdoe" give "CORP\jdoe", while a null or empty domain
         // returns "jdoe" alone.
         if (string.IsNullOrEmpty(_domain))
         {
            return _id;
         }

         return string.Format("{0}\\{1}", _domain, _id);
      }
      #endregion override methods
   }
}
