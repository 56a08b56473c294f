using System.IO;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a diagnostic bundle.
   /// </summary>
   public interface DiagnosticBundle
   {
      /// <summary>
      /// Gets the URL of the diagnostic bundle.
      /// </summary>
      string Url { get; }

      /// <summary>
      /// Gets the host to which the diagnostic bundle belongs.
      /// </summary>
      VMHost Host { get; }

      /// <summary>
      /// Gets the file holding the diagnostic bundle data.
      /// </summary>
      FileInfo Data { get; }
   }
}
