namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// A Sample with a long value
   /// </summary>
   public interface LongSampleImpl
      : Types.LongSample, SampleImpl
   {
      /// <summary>The long value recorded by the sample</summary>
      long Value { get; }
   }
}
