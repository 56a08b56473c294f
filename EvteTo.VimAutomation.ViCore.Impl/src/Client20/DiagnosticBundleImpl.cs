using System.IO;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Public interface for the DiagnosticBundle type
   /// </summary>
   /// <remarks>
   /// Adding these cmdlets support for downloading, saving, and deleting of the Diagnostic Bundle on the ESX(i) host.
   /// </remarks>
   public interface DiagnosticBundleImpl
      : Types.DiagnosticBundle
   {
      /// <summary>
      /// The URL to download the file from
      /// </summary>
      string Url { get; }

      /// <summary>
      /// The host that the bundle was generated from.
      /// </summary>
      VMHost Host { get; }

      /// <summary>
      /// The Bundle file downloaded from the host.
      /// </summary>
      FileInfo Data { get; }
   }
}
