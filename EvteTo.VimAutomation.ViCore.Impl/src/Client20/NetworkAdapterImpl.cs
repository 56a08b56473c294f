/*
 * Read-only view of a VM network adapter that adds four members to VirtualDeviceImpl: MAC address,
 * a wake-on-LAN flag, the connected network name and the adapter type.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface NetworkAdapterImpl
      : Types.NetworkAdapter, VirtualDeviceImpl
   {
      string MacAddress { get; }

      bool WakeOnLanEnabled { get; }

      string NetworkName { get; }

      VirtualNetworkAdapterType Type { get; }
   }
}
