/*
 * Diagnostic bundle data: a URL, a FileInfo for the file and the related VMHost.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using System.IO;

namespace EvteTo.VimAutomation.Types
{
   public interface DiagnosticBundle
   {
      string Url { get; }
      ViCore.Types.V1.Inventory.VMHost Host { get; }
      FileInfo Data { get; }
   }
}
