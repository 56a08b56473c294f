/*
 * Read-only view of host firmware that exposes the upload URL of its bundle and names the target
 * host twice, as the Host object and as the VMHostId string.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   // HostFirmware implementation
   public interface HostFirmwareImpl : EvteTo.VimAutomation.Types.Host.HostFirmware
   {
      [Description("URL to which the firmware bundle has been uploaded.")]
      string UploadUrl { get; }

      [Description("The host on which the firmware would be updated.")]
      VMHost Host { get; }

      string VMHostId { get; }
   }
}
