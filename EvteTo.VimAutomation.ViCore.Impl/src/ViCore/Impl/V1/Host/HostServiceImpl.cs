/*
 * Holds a snapshot of one service on a host: its key, label, policy, required, running and
 * uninstallable flags, and ruleset names, all copied in the constructor. The owning host object is
 * not loaded up front. VMHost fetches it on first read through the client's managed object
 * service, using the host id, and keeps the result. The Uid nests the service key under a VMHost
 * Uid built from the connection id and host id. Extension data is fixed at construction, so the
 * lock methods do nothing.
 */
using System;
using System.Diagnostics;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using vimTypes = EvteTo.Vim;
   using VersionedObjectImpl = EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl;
   using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;

   [Obsolete("The type will be renamed to VMHostService in a future release.")]
   public class HostServiceImpl :
      VersionedObjectImpl,
      HostServiceInterop
   {
      #region properties
      readonly string _key;
      readonly string _label;
      readonly string _policy;
      readonly bool _required;
      readonly string[] _ruleset;
      readonly bool _running;
      readonly bool _uninstallable;
      readonly string _vmHostId;
      readonly string _vmHostUid;
      readonly string _uid;
      readonly string _connectionId;

      /// <summary>
      /// The stored client is used only for the lazy VMHost lookup; the explicit Client property
      /// instead resolves a client from the connection id.
      /// </summary>
      VIAutomation _client;
      VMHost _vmHost;
      readonly vimTypes.HostService _extensionData;

      public string Key
      {
         [DebuggerStepThrough]
         get { return _key; }
      }

      public string Label
      {
         [DebuggerStepThrough]
         get { return _label; }
      }

      public string Policy
      {
         [DebuggerStepThrough]
         get { return _policy; }
      }

      public bool Required
      {
         [DebuggerStepThrough]
         get { return _required; }
      }

      public string[] Ruleset
      {
         [DebuggerStepThrough]
         get { return _ruleset; }
      }

      public bool Running
      {
         [DebuggerStepThrough]
         get { return _running; }
      }

      public bool Uninstallable
      {
         [DebuggerStepThrough]
         get { return _uninstallable; }
      }

      public string VMHostId
      {
         [DebuggerStepThrough]
         get { return _vmHostId; }
      }

      public VMHost VMHost
      {
          get
          {
              // The result is cached only when non-null, so if the lookup returns null, every
              // later read repeats it.
              if (_vmHost == null) InitializeVMHost();
              return _vmHost;
          }
      }

      private void InitializeVMHost()
      {
          // The lookup uses the client passed to the constructor and the stored host id.
          _vmHost = _client.MoService.GetMoById<VMHostInterop>(_vmHostId);
      }
      
      public string VMHostUid
      {
         [DebuggerStepThrough]
         get { return _vmHostUid; }
      }

      public string Uid
      {
          [DebuggerStepThrough]
         get { return _uid; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
             return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }
      #endregion properties
 
      #region constructors
      internal HostServiceImpl(string key, string label, string policy,
         bool required, string[] ruleset, bool running, bool uninstallable,
         VIAutomation client, string vmHostId, vimTypes.HostService extensionData)
      {
         _client = client;
         _key = key;
         _label = label;
         _policy = policy;
         _required = required;
         _ruleset = ruleset;
         _running = running;
         _uninstallable = uninstallable;
         _connectionId = client.ConnectionId;

         _vmHostId = vmHostId;
         // This rebuilds the host's Uid from the connection id and host id instead of reading it
         // from a host object, so no host lookup is needed at construction.
         _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);

         // For example, key "ntpd" becomes a "HostService" RDN appended to the VMHost Uid, so
         // services with the same key on different hosts get distinct Uids.
         _uid = DistinguishedName.AppendRdn(_vmHostUid, "HostService", _key);

         _extensionData = extensionData;
      }
      #endregion constructors

      #region ExtenstionData

      public object ExtensionData 
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Both lock methods are empty because the HostService data passed in is never refreshed.
      /// </summary>
      void Types.V1.ExtensionData.LockUpdates() 
      {
      }

      void Types.V1.ExtensionData.UnlockUpdates() 
      {
      }
      #endregion ExtenstionData

      #region Override methods

      public override string ToString()
      {
         // Only the key is returned, not the label, so two services with the same key print
         // identically even on different hosts.
         return Key;
      }
      #endregion Override methods
   }
}
