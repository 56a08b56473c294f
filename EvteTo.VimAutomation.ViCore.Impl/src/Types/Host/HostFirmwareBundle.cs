/*
 * Host firmware bundle: its URL, a FileInfo for the bundle file and the related VMHost.
 */
using System.IO;
using TYPES = EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types.Host
{
   public interface HostFirmwareBundle
   {
      string Url { get; }

      FileInfo Data { get; }

      TYPES.Inventory.VMHost Host { get; }
   }
}
