/*
 * Holds a host's SNMP settings, made of an enabled flag, a port, read-only communities and trap
 * targets, all captured at construction. On the first read of ExtensionData, unless updates are
 * locked, it builds a HostSnmpSystem from the stored managed object reference and calls
 * UpdateViewData. It then replaces the object passed to the constructor and marks the data as
 * updated, so later reads return the fetched view. LockUpdates and UnlockUpdates toggle a flag
 * under the same lock, and while it is set, reads return whatever object is currently stored.
 * VMHost comes from an inventory query on first read and is then cached.
 */
using System;
using System.Collections.Generic;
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
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   public class VmHostSnmpImpl : VersionedObjectImpl, VmHostSnmpInterop
   {
      #region Private members

      private readonly bool _enabled;
      private readonly int _port;
      private readonly string[] _readOnlyCommunities;
      private readonly string _connectionId;
      private readonly string _vmHostId;
      private readonly string _vmHostUid;
      private TrapTarget[] _trapTargets;
      private readonly string _uid;
      private VMHost _vmHost;
      private VIAutomation _client;
      /// <summary>
      /// This reference is needed to rebuild the server view in UpdateExtensionData.
      /// </summary>
      private readonly ManagedObjectReference _hostSnmpSystemMoRef;

      private object _extensionData;
      /// <summary>
      /// This is set only after a successful refresh, which limits reloading to once per instance.
      /// </summary>
      private bool _extensionDataUpdated = false;
      #endregion
      
      #region Public properties

      public bool Enabled
      {
         [DebuggerStepThrough]
         get { return _enabled; }
      }

      public int Port
      {
         [DebuggerStepThrough]
         get { return _port; }
      }

      public string[] ReadOnlyCommunities
      {
         [DebuggerStepThrough]
         get { return _readOnlyCommunities; }
      }
      
      public string VmHostId
      {
         [DebuggerStepThrough]
         get { return _vmHostId; }
      }

      public VMHost VMHost
      {
          get
          {
              if (_vmHost == null)
              {
                  InitializeHost();
              }
              return _vmHost;
          }
      }

      private void InitializeHost()
      {
          // Only this host id is requested and element [0] is indexed, so an empty result throws
          // instead of returning null.
          _vmHost = _client.InventoryService.GetVMHost(new List<string> { _vmHostId }, null, null, true, null,null, null, null, null)[0];

      }

      public string VmHostUid
      {
         [DebuggerStepThrough]
         get { return _vmHostUid; }
      }
      public TrapTarget[] TrapTargets
      {
         [DebuggerStepThrough]
         get { return _trapTargets; }
      }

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
      #endregion

      #region Internal constructor

      /// <summary>
      /// The client must not be null, because its ConnectionId is read here.
      /// </summary>
      internal VmHostSnmpImpl(bool enabled, int port, string[] readOnlyCommunity,
         VIAutomation client, string vmHostId, TrapTarget[] trapTargetList, 
         ManagedObjectReference hostSnmpSystemMoRef,
         HostSnmpSystem extensionData)
      {
         _client = client;
         _enabled = enabled;
         _vmHostId = vmHostId;
         _vmHostUid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);
         _port = port;
         // A null array becomes an empty one, so ReadOnlyCommunities is never null.
         _readOnlyCommunities = readOnlyCommunity ?? new string[0];
         _connectionId = client.ConnectionId;
         // A null array becomes an empty one here as well, so TrapTargets is never null.
         _trapTargets = trapTargetList ?? new TrapTarget[0];
         // An empty RDN value is used, so the Uid depends only on the host Uid.
         _uid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(_vmHostUid, "VMHostSnmp", "");
         _hostSnmpSystemMoRef = hostSnmpSystemMoRef;
         _extensionData = extensionData;
      }

      #endregion

      #region VIObjectCoreImpl abstract member implementation

      public object ExtensionData
      {
         get
         {
             // Locking on this instance makes the refresh and the lock flag changes exclusive of
             // each other.
             lock (this)
             {
                 // If updates are locked at first read, the constructor's object is returned and
                 // the refresh waits for a later unlocked read. If UpdateExtensionData throws, the
                 // flag stays false and the next read tries again.
                 if ((!_extensionDataUpdated) && (!_lock))
                 {
                     _extensionData = UpdateExtensionData();
                     _extensionDataUpdated = true;
                 }

                 return _extensionData;
             }
         }
      }

      private bool _lock = false;
      void ExtensionData.LockUpdates()
      {
         lock (this)
         {
            _lock = true;
         }
      }

      void ExtensionData.UnlockUpdates()
      {
         lock (this)
         {
            _lock = false;
         }
      }

      private object UpdateExtensionData()
      {
         // The client is resolved by connection id, and its connectivity service is cast to
         // ConnectivityServiceImpl to reach the VimClient. A different implementation would fail
         // this cast.
         EvteTo.Vim.VimClient svc = ((ConnectivityServiceImpl) ((VIObjectCoreInterop) this).Client.ConnectivityService).ViNetClient;
         HostSnmpSystem snmpSystem = new HostSnmpSystem(svc, _hostSnmpSystemMoRef);
         try
         {
             // Any server error is turned by ErrorService into the exception that is thrown, and
             // _extensionData is left unchanged.
             snmpSystem.UpdateViewData();
         }
         catch (Exception e)
         {
             throw ((VIObjectCoreInterop) this).Client.ErrorService.ConvertRawServerException("Client20_FolderImpl_UpdateExtensionData_ViError", e);
         }

         return snmpSystem;
      }
      #endregion

      public override string ToString()
      {
         // Reading VMHost.Name can run the inventory query the first time, so printing this object
         // may reach the server.
         return String.Format("Snmp - VMHost:{0}, Enabled:{1}", VMHost.Name, Enabled);
      }
   }
}
