/*
 * Represents a snapshot of a virtual machine's guest operating system. The constructor copies the
 * supplied values into fields and derives the screen size and an identifier, and the getters
 * return them unchanged. Uid is the VM's identifier with a VMGuest component appended, and VmId,
 * VmUid and VM all work back from it to the owning virtual machine. VM is fetched from the
 * inventory service on first access and then cached. The interop Client is looked up again by
 * connection id on every access.
 */
using System;
using System.Drawing;

using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   public class VMGuestImpl : Util10.VersionedObjectImpl,
                              Types.V1.VM.Guest.VMGuest,
                              Interop.V1.VM.Guest.VMGuestInterop,
                              EvteTo.VimAutomation.Client20.VMGuestImpl,
                              EvteTo.VimAutomation.Types.VMGuest
   {
      #region Private fields

      private readonly Types.V1.VM.Guest.DiskInfo[] _disks;
      private readonly string _hostName;
      private readonly string[] _ipAddress;
      private readonly Types.V1.VM.Guest.NicInfo[] _nics;
      private readonly string _osFullName;
      private readonly Size? _screenDimensions;
      private readonly Types.V1.VM.Guest.GuestState _state;
      private readonly string _vmName;
      private readonly string _uid;
      private readonly string _guestFamily;
      private readonly string _guestId;
      private readonly string _connectionId;
      private Types.V1.Inventory.VirtualMachine _vm;
      private VIAutomation _client;
      private readonly GuestInfo _extensionData;
      
      #endregion

      #region Constructors
      
      internal VMGuestImpl(string osFullName,
         string[] ipAddress,
         Types.V1.VM.Guest.GuestState state,
         Types.V1.VM.Guest.DiskInfo[] disks,
         string hostName,
         Types.V1.VM.Guest.NicInfo[] nics,
         int? screenHeight,
         int? screenWidth,
         string vmUid,
         string vmName,
         string guestFamily,
         string guestId,
         VIAutomation client,
         GuestInfo extensionData)
      {
         _client = client;
         _osFullName = osFullName;
         _ipAddress = ipAddress;
         _state = state;
         _disks = disks;
         _hostName = hostName;
         _nics = nics;
         // Dimensions exist only when both values are known: width 1024 and height 768 give
         // Size(1024, 768), while a missing height gives null even if a width is set.
         _screenDimensions = (screenWidth == null || screenHeight == null) ? (Size?)null : new Size((int)screenWidth, (int)screenHeight);
         _vmName = vmName;
         _guestFamily = guestFamily;
         _guestId = guestId;
         // ConnectionId is read here, so client must not be null; the id is kept so that the
         // interop Client getter can resolve the connection later.
         _connectionId = client.ConnectionId;
         // Appends a VMGuest component with an empty value to the VM's identifier; VmId, VmUid and
         // InitializeVM read the VirtualMachine component back out of this string.
         _uid = DistinguishedName.AppendRdn(vmUid, "VMGuest", "");
         _extensionData = extensionData;
      }

      #endregion

      #region Public properties

      public string OSFullName
      {
         get
         {
            return _osFullName;
         }
      }

      public string[] IPAddress
      {
         get
         {
            return _ipAddress;
         }
      }

      public Types.V1.VM.Guest.GuestState State
      {
         get { return _state; }
      }

      public Types.V1.VM.Guest.DiskInfo[] Disks
      {
         get { return _disks; }
      }

      public string HostName
      {
         get { return _hostName; }
      }

      public Types.V1.VM.Guest.NicInfo[] Nics
      {
         get { return _nics; }
      }

      public Size? ScreenDimensions
      {
         get { return _screenDimensions; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            // Resolves the client through the client manager on each access instead of returning
            // the stored _client, so the result follows whatever client is registered for this
            // connection id.
            return EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

      [Obsolete("Use Uid instead.")]
      public string VmId
      {
         get
         {
            return DistinguishedName.GetRdnValue(Uid, "VirtualMachine");
         }
      }
   
      public Types.V1.Inventory.VirtualMachine VM 
      { 
         get 
         {
            // A null _vm means the VM has not been loaded yet; InitializeVM fills it, and later
            // calls return the cached object without another query.
            if (_vm == null)
            {
               InitializeVM();
            }
            return _vm;
         }
      }

      private void InitializeVM()
      {
         string vmId = DistinguishedName.GetRdnValue(Uid, "VirtualMachine");
         // Queries the inventory by the id taken from Uid and keeps the first element of the
         // returned array.
         _vm = _client.InventoryService.GetVM(new[] {vmId} ,null, null, null, true, null, null)[0];
      }

      public string VmUid
      {
         get
         {
            return DistinguishedName.GetParentDn(_uid, "VirtualMachine");
         }
      }

      public string VmName
      {
         get
         {
            return _vmName;
         }
      }

      public string Uid
      {
         get
         {
            return _uid;
         }
      }

      /// <summary>
      /// GuestFamily is implemented explicitly for both guest interfaces, so it is reachable only
      /// through an interface reference; both return the same stored value.
      /// </summary>
      string Types.V1.VM.Guest.VMGuest.GuestFamily
      {
         get
         {
            return _guestFamily;
         }
      }

      string EvteTo.VimAutomation.Types.VMGuest.GuestFamily
      {
         get
         {
            return _guestFamily;
         }
      }

      public string GuestId
      {
         get
         {
            return _guestId;
         }
      }
      #endregion



      public object ExtensionData
      {
         get
         {
            return _extensionData;
         }
      }

      void Types.V1.ExtensionData.LockUpdates()
      {
      }

      void Types.V1.ExtensionData.UnlockUpdates()
      {
      }

      #region Overriden methods.
      public override string ToString()
      {
          return String.Format("{0}:{1}", _vmName, OSFullName);
      }

      #endregion
   }
}
