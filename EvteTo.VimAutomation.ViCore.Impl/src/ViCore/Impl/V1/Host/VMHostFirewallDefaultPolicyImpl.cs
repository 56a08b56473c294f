/*
 * Holds a snapshot of a host's firewall default policy, made of the incoming and outgoing flags
 * plus the raw HostFirewallDefaultPolicy, all fixed at construction. The identifiers come from the
 * client's connection id and the host id. The policy's own Uid adds an empty value under the host
 * Uid, so only its host tells it apart. VMHost is fetched through an inventory query on first read
 * and then cached, while Client is resolved by connection id on each read.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using System;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.Vim;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   internal class VMHostFirewallDefaultPolicyImpl : VersionedObjectImpl, VMHostFirewallDefaultPolicyInterop
   {
      #region Private members

      private readonly string _connectionId;
      private readonly bool _incomingEnabled;
      private readonly bool _outgoingEnabled;
      
      private readonly string _vmHostId;
      private readonly string _vmHostUid;
      private readonly string _uid;
      
      private VMHost _vmHost;
      private VIAutomation _client;

      private readonly HostFirewallDefaultPolicy _extensionData;
      
      #endregion
      
      #region Internal constructor

      #region VMHostFirewallDefaultPolicyImpl

      /// <summary>
      /// The client must not be null, because its ConnectionId is read during construction.
      /// </summary>
      internal VMHostFirewallDefaultPolicyImpl(VIAutomation client,
         string vmHostId, bool incomingEnabled,bool outgoingEnabled, HostFirewallDefaultPolicy extensionData)
      {
         _client = client;
         _vmHostId = vmHostId;
         // The host Uid nests the host id under the connection id.
         _vmHostUid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(client.ConnectionId,"VMHost", vmHostId);
         _incomingEnabled = incomingEnabled;
         _outgoingEnabled = outgoingEnabled;
         _connectionId = client.ConnectionId;
         // An empty RDN value is used here, so two policy objects for the same host and connection
         // get the same Uid.
         _uid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(_vmHostUid, "VMHostFirewallDefaultPolicy", "");
         _extensionData = extensionData;
      }

      #endregion
      
      #endregion
      
      #region Public properties

      public string VMHostId
      {
         [DebuggerStepThrough]
         get { return _vmHostId; }
      }

      public VMHost VMHost
      {
          get
          {
              // The check has no lock, so concurrent first reads may each run the query.
              if (_vmHost == null)
              {
                  InitializeHost();
              }
              return _vmHost;
          }
      }

      private void InitializeHost()
      {
          // The query asks only for this host id and takes element [0], so an empty result throws
          // instead of returning null.
          _vmHost = _client.InventoryService.GetVMHost(new List<string> { _vmHostId }, null, null, true, null,null, null, null, null)[0];

      }

      internal String VMHostUid
      {
         [DebuggerStepThrough]
         get { return _vmHostUid; }
      }

      public bool IncomingEnabled
      {
         [DebuggerStepThrough]
         get { return _incomingEnabled; }
      }

      public bool OutgoingEnabled
      {
         [DebuggerStepThrough]
         get { return _outgoingEnabled; }
      }
      
      VIAutomation VIObjectCoreInterop.Client
      {
         // The stored _client is not used here; the client is resolved by connection id from the
         // global manager on each read.
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }
      #endregion

      #region VIObjectCoreInterop Members

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// This is a no-op because the extension data is set once and never reloaded.
      /// </summary>
      void ExtensionData.LockUpdates()
      {
      }

      void ExtensionData.UnlockUpdates()
      {
      }

      #endregion

      public override string ToString()
      {
         // For example, host id "host-12" prints as "VMHostFirewallDefaultPolicy:host-12".
         return String.Format("VMHostFirewallDefaultPolicy:{0}", VMHostId);
      }
   }
}
