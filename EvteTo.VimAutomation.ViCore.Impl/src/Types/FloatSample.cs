/*
 * Sample whose value is a single-precision float; compare LongSample.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface FloatSample
   {
      float Value { get; }
   }
}
