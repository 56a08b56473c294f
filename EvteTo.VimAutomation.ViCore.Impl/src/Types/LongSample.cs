/*
 * Sample whose value is a 64-bit long; compare FloatSample.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface LongSample
   {
      long Value { get; }
   }
}
