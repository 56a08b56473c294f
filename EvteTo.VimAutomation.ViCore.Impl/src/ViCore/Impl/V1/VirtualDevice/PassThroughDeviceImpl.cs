/*
 * Represents a passthrough device attached to a virtual machine on a host, identified by host id,
 * VM id, name and an optional key. The VM and host objects are fetched lazily from the client's
 * inventory service on first access and then cached in fields, while the ids, key and extension
 * data are plain stored values. Uid combines those same stored values into a distinguished name
 * under the connection id.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   using System.Collections.Generic;
   using EvteTo.VimAutomation.Client20;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   public class PassThroughDeviceImpl : VersionedObjectImpl, PassThroughDeviceInterop
   {
      private readonly VIAutomation _client;

      private readonly string _name;

      private readonly string _vendorName;

      private string _vmHostId;

      private string _vmId;

      private int? _key;

      private VirtualMachine _vm;

      private VMHost _vmHost;

      private readonly object _extensionData;

      public string VendorName
      {
         get { return _vendorName; }
      }

      public string Name
      {
         get
         {
            return _name;
         }
      }

      public string VMId
      {
         get { return _vmId; }
         internal set { _vmId = value; }
      }

      public VirtualMachine VM
      {
         get
         {
            // Fetched once by VM id, keeping the first result; later reads return the cached
            // object.
            if (_vm == null)
            {
               InitializeVM();
            }

            return _vm;
         }
      }

      private void InitializeVM()
      {
         _vm = _client.InventoryService.GetVM(new[] { _vmId }, null, null, null, true, null, null)[0];
      }

      public string VMHostId
      {
         get { return _vmHostId; }
         internal set { _vmHostId = value; }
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
         var hostIds = new[] { _vmHostId };
         var vmHosts = _client.InventoryService.GetVMHost(new List<string>(hostIds), null, null, true, null, null, null, null, null);
         // Only a single result is kept. If the query returns zero or several hosts, _vmHost stays
         // null, VMHost returns null, and the query runs again on the next access.
         if (vmHosts.Count == 1)
         {
            _vmHost = vmHosts[0];
         }
      }


      VIAutomation VIObjectCoreInterop.Client
      {
         get { return _client; }
      }

      public int? Key
      {
         get { return _key; }
         internal set { _key = value; }
      }

      public virtual string Uid
      {
         get
         {
            string serverUid = _client.ConnectionId;
            string aClassKeyRdn = "PassthroughDevice";
            // The RDN joins host id, VM id, name and key with dashes; '/' in the name becomes '.'
            // and a null key is written as 0. Host "h1", VM "vm2", name "a/b" and no key give
            // "h1-vm2-a.b-0".
            string rdn = string.Format("{0}-{1}-{2}-{3}",
               _vmHostId,
               _vmId,
               _name.Replace("/", "."),
               (_key ?? 0).ToString()
              );
            return DistinguishedName.AppendRdn(serverUid, aClassKeyRdn, rdn);
         }
      }

      internal PassThroughDeviceImpl(
         string name,
         string vendorName,
         string vmId,
         string vmHostId,
         int? key,
         VIAutomation client,
         object extensionData)
      {
         _vmId = vmId;
         _vmHostId = vmHostId;
         _name = name;
         _vendorName = vendorName;
         _key = key;
         _client = client;
         _extensionData = extensionData;
      }

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Both update hooks are empty, so locking or unlocking has no effect on this object.
      /// </summary>
      void ExtensionData.LockUpdates()
      {

      }

      void ExtensionData.UnlockUpdates()
      {
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
