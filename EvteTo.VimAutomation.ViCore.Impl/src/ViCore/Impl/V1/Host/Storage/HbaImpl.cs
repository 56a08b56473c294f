/*
 * Describes one host bus adapter on a host as a fixed snapshot. It holds the bus, device, driver,
 * key, model, PCI location, status and type, the host and storage system ids, and the SCSI LUN
 * ids. Its uid comes from the connection, the host id and the adapter key, and the raw server
 * object is kept as extension data that is never refreshed. Only the VMHost property reaches the
 * server. FibreChannelHbaImpl extends this class through its constructor.
 */
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class HbaImpl : EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl, HbaInterop, ExtensionData
   {
      public string Device
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _device; }
      }

      public string Key
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _key; }
      }

      public string Model
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _model; }
      }

      public string Pci
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _pci; }
      }

      public string Driver
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _driver; }
      }

      public int Bus
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _bus; }
      }

      public string VMHostId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostId; }
      }

      public VMHost VMHost
      {
         get
         {
            // Cached after the first lookup, so the host is fetched once per adapter object unless
            // the lookup yields null.
            if (_vmHost == null)
            {
               InitializeHost();
            }

            return _vmHost;
         }
      }

      private void InitializeHost()
      {
         // Requests exactly one host by id from the inventory service and keeps the first result.
         _vmHost = _client.InventoryService.GetVMHost(new List<String>(new string[] { _vmHostId}), null, null, true, null, null, null, null, null)[0];
      }

      public string Status
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _status; }
      }

      public HbaType Type
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _type; }
      }

      /// <summary>
      /// Returns the ids given to the constructor without any conversion.
      /// </summary>
      public string[] ScsiLunUids
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _scsiLunIds; }
      }
      internal string HostStorageSystemId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _hostStorageSystemId; }
      }

      /// <summary>
      /// Returns the client stored at construction, not one looked up by connection id.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _client; }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      /// <summary>
      /// Name and Device return the same field.
      /// </summary>
      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get 
         {
            return _device;
         }
      }

      internal HbaImpl(int bus, string device, string driver, string key, string model, string pci, string status, HbaType type, string vmHostId, string hostStorageSystemId, string[] scsiLunIds, VIAutomation client, HostHostBusAdapter extensionData)
      {
         _bus = bus;
         _client = client;
         _device = device;
         _driver = driver;
         _key = key;
         _model = model;
         _pci = pci;
         _status = status;
         _type = type;
         _vmHostId = vmHostId;
         _hostStorageSystemId = hostStorageSystemId;
         _scsiLunIds = scsiLunIds;
         // The uid is built in two steps: the connection id is extended by a VMHost part holding
         // the host id, then by an Hba part holding the key. The key therefore only needs to be
         // distinct within one host for the uid to be distinct on that connection.
         _uid = DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", vmHostId);
         _uid = DistinguishedName.AppendRdn(_uid, "Hba", key);
         _extensionData = extensionData;
      }

      public object ExtensionData
      {
         get
         {
            return _extensionData;
         }
      }

      void ExtensionData.LockUpdates()
      {
         //noop since we don't need lock in this impl since there is no way to update ExtensionData
      }

      void ExtensionData.UnlockUpdates()
      {
         //noop since we don't need lock in this impl since there is no way to update ExtensionData
      }
      public override string ToString()
      {
         // Formats as Device:Type:Status, with Type written as its enum name.
         return String.Format("{0}:{1}:{2}", Device, Type, Status);
      }
      private readonly int _bus;
      private readonly string _device;
      private readonly string _driver;
      private readonly string _key;
      private readonly string _model;
      private readonly string _pci;
      private readonly string _status;
      private readonly HbaType _type;
      private readonly string _vmHostId;
      private readonly string _hostStorageSystemId;
      private readonly VIAutomation _client;
      private readonly string _uid;
      private VMHost _vmHost;
      private readonly string[] _scsiLunIds;
      private readonly HostHostBusAdapter _extensionData;
   }
}
