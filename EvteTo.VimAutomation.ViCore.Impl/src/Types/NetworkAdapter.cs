using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// WakeOnLanEnabled and NetworkName come from the adapter's configuration.
   /// </summary>
   public interface NetworkAdapter : VirtualDevice
   {
      // The MAC address of this network adapter
      string MacAddress { get; }

      // Indicates whether wake-on-LAN is enabled on this network adapter.
      bool WakeOnLanEnabled { get; }

      // The name of the network the device is connected to
      string NetworkName { get; }

      // The type of this network adapter
      VirtualNetworkAdapterType Type { get; }
   }
}
