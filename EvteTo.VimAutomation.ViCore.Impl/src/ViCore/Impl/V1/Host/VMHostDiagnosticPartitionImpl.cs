/*
 * Holds a read-only snapshot of one diagnostic partition on a host. The constructor copies the
 * given values and the raw HostDiagnosticPartition, builds the host and partition identifiers from
 * the client's connection id, and keeps the client for a later host lookup. VMHost asks the
 * inventory service for the host on its first read and caches the result. The explicit Client
 * member does not use the stored client; it resolves a client by connection id through the global
 * client manager on each read. The lock and unlock members do nothing because the extension data
 * is never refreshed.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.Vim;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   public class VMHostDiagnosticPartitionImpl : VersionedObjectImpl, VMHostDiagnosticPartitionInterop
   {
      #region Private members

      private readonly string _canonicalName;
      private readonly string _connectionId;
      private readonly string _diagnosticType;
      private readonly string _hostId;
      private readonly string _hostUid;
      private readonly int _slotCount;
      private readonly string _storageType;
      // Obsolete properties
      private readonly string _hostDiagnosticSystemId;
      /// <summary>
      /// This value becomes the last part of the Uid, so it tells apart partitions on the same LUN.
      /// </summary>
      private readonly int _partitionNumber;
      private readonly bool _active;
      private readonly string _uid;
      
      /// <summary>
      /// This is null until VMHost is first read, and afterwards it holds the fetched host.
      /// </summary>
      private VMHost _vmHost;
      /// <summary>
      /// The client is kept only so InitializeHost can query inventory; it must not be null,
      /// because the constructor reads its ConnectionId at once.
      /// </summary>
      private VIAutomation _client;

      private readonly HostDiagnosticPartition _extensionData;
      
      #endregion
      
      #region Public properties

      [Obsolete("Use VMHostId instead", false)]
      public String HostId
      {
         [DebuggerStepThrough]
         get
         {
            MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostDiagnosticPartitionImpl_HostId_Obsolete, true);
            return _hostId;
         }
      }

      public String VMHostId
      {
         [DebuggerStepThrough]
         get { return _hostId; }
      }
      
      public VMHost VMHost
      {
          get
          {
              // The check has no lock, so concurrent first reads may each run the inventory query.
              if (_vmHost == null)
              {
                  InitializeHost();
              }
              return _vmHost;
          }
      }

      private void InitializeHost()
      {
          // Only this host id is requested and the first element is indexed, so an empty result
          // throws instead of leaving the host null.
          _vmHost = _client.InventoryService.GetVMHost(new List<string> { _hostId }, null, null, true, null,null, null, null, null)[0];

      }

      public String HostUid
      {
         [DebuggerStepThrough]
         get { return _hostUid; }
      }

      public String CanonicalName
      {
         [DebuggerStepThrough]
         get { return _canonicalName; }
      }

      public String DiagnosticType
      {
         [DebuggerStepThrough]
         get { return _diagnosticType; }
      }

      public int SlotCount
      {
         [DebuggerStepThrough]
         get { return _slotCount; }
      }

      public String StorageType
      {
         [DebuggerStepThrough]
         get { return _storageType; }
      }
      
      VIAutomation VIObjectCoreInterop.Client
      {
         // The client is looked up on every read, so the result follows the client manager's
         // current entry for this connection and not the _client field.
         [DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      internal String HostDiagnosticSystemId
      {
         [DebuggerStepThrough]
         get { return _hostDiagnosticSystemId; }
      }

      internal int PartitionNumber
      {
         [DebuggerStepThrough]
         get { return _partitionNumber; }
      }

      public bool Active
      {
         [DebuggerStepThrough]
         get { return _active; }
      }

      public String Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      #endregion
            
      #region Internal constructor

      internal VMHostDiagnosticPartitionImpl(string canonicalName, VIAutomation client, string diagnosticType, string hostId, 
         int slotCount, string storageType, bool active, string hostDiagnosticSystemId, int partitionNumber, HostDiagnosticPartition extensionData)
      {
         _client = client;
         _canonicalName = canonicalName;
         _connectionId = client.ConnectionId;
         _diagnosticType = diagnosticType;
         _hostId = hostId;
         // The host Uid is nested under the connection id, so the same host id seen through two
         // connections gets two different Uids.
         _hostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", hostId);
         _slotCount = slotCount;
         _storageType = storageType;
         _hostDiagnosticSystemId = hostDiagnosticSystemId;
         _partitionNumber = partitionNumber;
         _active = active;
         _extensionData = extensionData;

         // The Uid nests connection, then VMHost, then ScsiLun by canonical name, then the
         // partition number. Two partitions on one LUN therefore differ only in the last part.
         var scsiLunUid = DistinguishedName.AppendRdn(_hostUid, "ScsiLun", _canonicalName);
         _uid = DistinguishedName.AppendRdn(scsiLunUid, "VMHostDiagnosticPartition", _partitionNumber.ToString());
      }

      #endregion

      #region VIObjectCoreInterop Members

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Nothing needs blocking here, because the extension data was set once in the constructor
      /// and is never reloaded.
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
          // Partitions on the same LUN share a canonical name, so they print identically.
          return CanonicalName;
      }
   }
}
