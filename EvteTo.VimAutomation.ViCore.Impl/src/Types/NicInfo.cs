using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// IPAddress may list several addresses for one adapter.
   /// </summary>
   public interface NicInfo
   {
      // Represents if the network adapter is connected or not
      bool Connected { get; }
      ViCore.Types.V1.VirtualDevice.NetworkAdapter Device { get; }
      string[] IPAddress { get; }
      string MacAddress { get; }
      string NetworkName { get; }
   }
}
