namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// A Sample with a float value
   /// </summary>
   public interface FloatSampleImpl : Types.FloatSample, SampleImpl
   {
      /// <summary>The float value recorded by the sample</summary>
      float Value { get; }
   }
}
