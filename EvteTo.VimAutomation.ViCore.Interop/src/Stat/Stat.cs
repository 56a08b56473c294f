/*
 * Interop interfaces joining the stat sample and interval types with extension data; they add no
 * members.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Stat
{
   public interface SampleInterop : Sample
   {
   }

   public interface StatIntervalInterop : StatInterval, ExtensionData, NamedObjectInterop
   {
   }
}
