namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Key is null when the device is not bound to a VM device.
   /// </summary>
   public interface PassThroughDevice : VIObjectCore 
   {
      /// <summary>
      /// VirtualMachine device key.
      /// </summary>
      int? Key { get; }

      /// <summary>
      /// Display name of the device.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Name of device provider
      /// </summary>
      string VendorName { get; }

      /// <summary>
      /// VirtualMachine unique identifier.
      /// </summary>
      string VMId { get; }

      /// <summary>
      /// VMHost unique identifier.
      /// </summary>
      string VMHostId { get; }
   }
}
