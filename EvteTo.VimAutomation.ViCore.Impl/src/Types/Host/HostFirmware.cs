using TYPES = EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types.Host
{
   /// <summary>
   /// Firmware endpoint of one host, sent by PUT to UploadUrl.
   /// </summary>
   public interface HostFirmware
   {
      /// <summary>
      /// Gets the Url to which firmware updates should be sent. Typically this url should be used to PUT firmware updates.
      /// </summary>
      string UploadUrl { get; }

      TYPES.Inventory.VMHost Host { get; }

      string VMHostId { get; }
   }
}
