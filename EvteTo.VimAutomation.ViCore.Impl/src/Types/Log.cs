/*
 * Log chunk: its key, source entity ID, first and last line numbers, the entry lines, and the
 * related server and host.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.Types
{
   public interface Log
   {
      string Key { get; }
      string SourceEntityId { get; }
      int StartLineNum { get; }
      int LastLineNum { get; }
      string[] Entries { get; }

      ViCore.Types.V1.VIServer Server { get; }
      ViCore.Types.V1.Inventory.VMHost Host { get; }
   }
}
