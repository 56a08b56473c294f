/*
 * Adds Fibre Channel fields to a host bus adapter: the node and port world wide names, the port
 * type and the speed. HbaImpl handles all the common fields and the uid, and receives the
 * HostFibreChannelHba as its extension data.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class FibreChannelHbaImpl : HbaImpl, FibreChannelHbaInterop 
   {
      public long NodeWorldWideName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _nodeWorldWideName; }
      }

      public FibreChannelPortType PortType
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _portType; }
      }

      public long PortWorldWideName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _portWorldWideName; }
      }


      public long Speed
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _speed; }
      }

      /// <summary>
      /// Takes the base adapter arguments first and the four Fibre Channel values after them. The
      /// base constructor runs before these fields are assigned, and none of the values are checked
      /// or converted.
      /// </summary>
      internal FibreChannelHbaImpl(
         int bus,
         string device,
         string driver,
         string key,
         string model,
         string pci,
         string status,
         HbaType type,
         string vmHostId,
         string hostStorageSystemId,
         long nodeWorldWideName,
         FibreChannelPortType portType,
         long portWorldWideName,
         long speed, 
         string[] scsiLunIds,
         VIAutomation client,
         HostFibreChannelHba extensionData)
         : base(bus, device, driver, key, model, pci, status,type, vmHostId, hostStorageSystemId, scsiLunIds, client, extensionData)
      {
         _nodeWorldWideName = nodeWorldWideName;
         _portType = portType;
         _portWorldWideName = portWorldWideName;
         _speed = speed;
      }

      /// <summary>
      /// The world wide names are held as 64-bit numbers, and all four values are fixed once the
      /// object is constructed.
      /// </summary>
      private readonly long _nodeWorldWideName;
      private readonly FibreChannelPortType _portType;
      private readonly long _portWorldWideName;
      private readonly long _speed;
   }
}
