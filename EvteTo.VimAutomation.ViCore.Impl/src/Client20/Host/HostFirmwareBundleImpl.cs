/*
 * Read-only view of a host firmware bundle that pairs its URL and a System.IO.FileInfo for the
 * bundle file with the host object to update.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;
   using System.IO;

   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   public interface HostFirmwareBundleImpl : EvteTo.VimAutomation.Types.Host.HostFirmwareBundle
   {
      [Description("URL of the firmware bundle.")]
      string Url { get; }

      [Description("Information about the firmware bundle file.")]
      FileInfo Data { get; }

      [Description("The host on which the firmware would be updated.")]
      VMHost Host { get; }
   }
}
