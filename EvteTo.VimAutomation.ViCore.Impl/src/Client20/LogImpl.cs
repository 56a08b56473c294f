/*
 * Read-only view of one log's content: the log key, source entity id, the first and last line
 * numbers, the entry lines as a string array, and the server and host the log belongs to.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// A representation of a single log.
   /// </summary>
   public interface LogImpl
      : Types.Log
   {
      string Key { get; }

      string SourceEntityId { get; }

      int StartLineNum { get; }

      int LastLineNum { get; }

      string[] Entries { get; }

      VIServer Server { get; }

      VMHost Host { get; }
   }
}
