/*
 * Pairs a short label with a longer summary text.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface Description
   {
      string Label { get; }
      string Summary { get; }
   }
}
