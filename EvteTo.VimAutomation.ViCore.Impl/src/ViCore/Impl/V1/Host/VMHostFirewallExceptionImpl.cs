/*
 * Holds a snapshot of one firewall ruleset on a host. It carries the ruleset's name, enabled flag,
 * incoming and outgoing port strings, protocols, a nullable service-running state and the raw
 * HostFirewallRuleset. Its Uid places the ruleset name under the host Uid. Unlike the inventory
 * query used by the neighbouring classes, VMHost resolves the host by managed-object id through
 * MoService on first read. The explicit Client member resolves by connection id instead of using
 * the stored client.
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
   internal class VMHostFirewallExceptionImpl : VersionedObjectImpl, VMHostFirewallExceptionInterop
   {
      #region Private members

      private readonly string _connectionId;
      private readonly string _hostId;
      private readonly string _vmHostUid;
      private readonly string _incomingPorts;
      private readonly string _name;
      private readonly bool _enabled;
      private readonly string _outgoingPorts;
      private readonly string _protocols;
      /// <summary>
      /// This is nullable and a null is kept as given, so callers must handle a missing value.
      /// </summary>
      private readonly bool? _serviceRunning;
      private readonly string _uid;
      
      private VMHost _vmHost;
      private VIAutomation _client;

      private readonly HostFirewallRuleset _extensionData;
      
      #endregion
      
      #region Internal constructor

      #region VMHostFirewallExceptionImpl

      /// <summary>
      /// The client must not be null, because its ConnectionId is read at once. The other arguments
      /// are stored without any checks.
      /// </summary>
      internal VMHostFirewallExceptionImpl(VIAutomation client, string hostId, string name,bool enabled ,string incomingPorts, string outgoingPorts, string protocols , bool? serviceRunning, HostFirewallRuleset extensionData)
      {
         _client = client;
         _connectionId = client.ConnectionId;
         _hostId = hostId;
         _vmHostUid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(client.ConnectionId,"VMHost", hostId);
         _name = name;
         _enabled = enabled;
         _incomingPorts = incomingPorts;
         _outgoingPorts = outgoingPorts;
         _protocols = protocols;
         _serviceRunning = serviceRunning;
         // The ruleset name is the last part of the Uid, so two rulesets with the same name on one
         // host would share a Uid.
         _uid =  EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(_vmHostUid, "VMHostFirewallException", _name);
         _extensionData = extensionData;
      }

      #endregion
      
      #endregion
      
      #region Public properties

      public string VMHostId
      {
         [DebuggerStepThrough]
         get { return _hostId; }
      }

      public VMHost VMHost
      {
          get
          {
              // If the lookup returns null, the field stays null and the next read tries again.
              if (_vmHost == null)
              {
                  InitializeHost();
              }
              return _vmHost;
          }
      }

      private void InitializeHost()
      {
          // The lookup goes by host id through MoService, and the VMHostInterop result is stored
          // as the VMHost.
          _vmHost = _client.MoService.GetMoById<VMHostInterop>(_hostId);
      }

      internal String VMHostUid
      {
         [DebuggerStepThrough]
         get { return _vmHostUid; }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public bool Enabled
      {
         get { return _enabled; }
      }

      public string IncomingPorts
      {
         [DebuggerStepThrough]
         get { return _incomingPorts; }
      }

      public string OutgoingPorts
      {
         [DebuggerStepThrough]
         get { return _outgoingPorts; }
      }

      public string Protocols
      {
         [DebuggerStepThrough]
         get { return _protocols; }
      }

      /// <summary>
      /// This returns the nullable value exactly as it was passed to the constructor.
      /// </summary>
      public bool? ServiceRunning
      {
         [DebuggerStepThrough]
         get { return _serviceRunning; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         // The client is resolved by connection id from the global manager on each read, not taken
         // from _client.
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
      /// This is a no-op because the extension data is fixed at construction.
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
         // The ruleset name is used as the display text.
         return Name;
      }
   }
}
