using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Backing is given by one of IsoPath, HostDevice or RemoteDevice.
   /// </summary>
   public interface CDDrive : VirtualDevice
   {
      // The path of the ISO file
      string IsoPath { get; }

      // The device name of the physical device on the host
      string HostDevice { get; }

      // Represents the network file path
      string RemoteDevice { get; }
   }
}
