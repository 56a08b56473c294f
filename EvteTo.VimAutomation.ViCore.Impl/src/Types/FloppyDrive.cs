namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Backing is given by one of FloppyImagePath, HostDevice or RemoteDevice.
   /// </summary>
   public interface FloppyDrive : VirtualDevice
   {
      // The path of the disk image file
      string FloppyImagePath { get; }

      // The device name of the host floppy drive.
      string HostDevice { get; }

      // Represents the network file path
      string RemoteDevice { get; }
   }
}
