namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// ControllerKey and UnitNumber locate the device on its SCSI controller.
   /// </summary>
   public interface ScsiPassthroughDevice : PassThroughDevice
   {
      /// <summary>
      /// The key of the controller to which the device is attached.
      /// </summary>
      int ControllerKey { get; }

      /// <summary>
      /// The unit number of the device on the SCSI controller.
      /// </summary>
      int UnitNumber { get; }

      /// <summary>
      /// ScsiPassthrough device class
      /// </summary>
      string Class { get; }
   }
}
