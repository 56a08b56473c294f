namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// DeviceName applies in physical mode.
   /// </summary>
   public interface RawHardDisk : HardDisk
   {
      // In physical mode it contains the name of raw disk volume
      string DeviceName { get; }

      // The SCSI canonical name of the raw disk device.
      string ScsiCanonicalName { get; }
   }
}
