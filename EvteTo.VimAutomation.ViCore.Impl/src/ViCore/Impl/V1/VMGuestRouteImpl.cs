using System;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Read-only guest route whose uid is computed once when it is built, and whose VM is resolved
   /// on first access.
   /// </summary>
   public class VMGuestRouteImpl : VersionedObjectImpl, VMGuestRouteInterop
   {
      #region Constructors

      internal VMGuestRouteImpl(string destination, string gateway, string @interface, string netmask,
         string vmUid, bool? persistent, VIAutomation client)
      {
         this._destination = destination;
         this._gateway = gateway;
         this._interface = @interface;
         this._netmask = netmask;

         // Only the last relative part of the VM's distinguished name is kept, as the id used for
         // the inventory lookup.
         this._vmId = Sdk.Types.V1.DistinguishedName.GetRdnValue(vmUid);
         this._vmUid = vmUid;

         this._persistent = persistent;

         this._client = client;

         // The uid combines destination, gateway, netmask and interface under the VM uid. A null
         // part formats as empty, so routes that differ only by a null versus an empty field share
         // a uid.
         this._uid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(
               _vmUid,
               "VMGuestRoute",
               string.Format("{0}-{1}-{2}-{3}", _destination, _gateway, _netmask, _interface));
      }

      #endregion

      #region VMGuestRoute members

      /// <summary>
      /// Gets a destination IP address of a route.
      /// </summary>
      public string Destination
      {
         get
         {
            return _destination;
         }
      }

      /// <summary>
      /// Gets a gateway IP address for a route.
      /// </summary>
      public string Gateway
      {
         get
         {
            return _gateway;
         }
      }

      /// <summary>
      /// Gets an interface for a route.
      /// </summary>
      /// <remarks>
      /// The interface value is the name of a Microsoft Windows network adapter
      /// connection or Linux network interface.
      /// If the value is null, you are viewing routing information for a single
      /// NetworkAdapter object.
      /// </remarks>
      public string Interface
      {
         get
         {
            return _interface;
         }
      }

      /// <summary>
      /// Gets a network mask for a route.
      /// </summary>
      public string Netmask
      {
         get
         {
            return _netmask;
         }
      }

      /// <summary>
      /// Gets the reference the virtual machine the guest route belongs to.
      /// </summary>
      public string VMId
      {
         get
         {
            return _vmId;
         }
      }

      /// <summary>
      /// Gets the virtual machine the guest route belongs to.
      /// </summary>
      public Types.V1.Inventory.VirtualMachine VM
      {
         get
         {
            if (_vm == null)
            {
               // A null result is not cached, so the lookup runs again on the next read.
               InitializeVM();
            }

            return _vm;
         }
      }

      /// <summary>
      /// Initializes the VM property if that hasn't been initialized.
      /// </summary>
      private void InitializeVM()
      {
         // Indexing element 0 assumes the lookup found the VM; an empty result throws.
         _vm = _client.InventoryService.GetVM(new string[] { _vmId }, null, null, null, false, null)[0];
      }

      /// <summary>
      /// Gets a flag that indicates whether the entry is persistent or volatile. 
      /// </summary>
      /// <remarks>
      /// A persistent entry will remain in the routing table across boot cycles
      /// and a volatile one won't. This flag is only defined for Windows operating systems.
      /// </remarks>
      public bool? Persistent
      {
         get
         {
            return _persistent;
         }
      }
      #endregion

      #region VIObjectCore members

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            return _client;
         }
      }

      public string Uid
      {
         get
         {
            return _uid;
         }
      }
      #endregion

      #region Object members

      /// <summary>
      /// Returns a string that represents the current VMGuestRoute.
      /// </summary>
      public override string ToString()
      {
         // The field order here (interface, destination, netmask, gateway) differs from the uid's
         // order, so this string cannot be used to rebuild a uid.
         return string.Format("i:{0}-d:{1}-n:{2}-g:{3}",
            Interface, Destination, Netmask, Gateway);
      }

      #endregion

      #region Private members      
      private readonly VIAutomation _client;

      private readonly string _destination;
      private readonly string _gateway;      
      private readonly string _interface;      
      private readonly string _netmask;      
      private readonly bool? _persistent;

      private readonly string _vmId;
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine _vm;

      private readonly string _vmUid;

      private readonly string _uid;
      #endregion
   }
}
