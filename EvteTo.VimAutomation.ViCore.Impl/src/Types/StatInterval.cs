namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Both period and storage time are in seconds, so a day is 86400.
   /// </summary>
   public interface StatInterval : VIObjectCore,
                                   NamedObject
   {
      // The ID of the virtual infrastructure management server (VIServer) where this statistics interval is defined.
      string ServerId { get; }

      // Sampling period of the statistics interval. The sampling period specifies how frequently the statistics
      // are gathered in seconds.
      int SamplingPeriodSecs { get; }

      // Storage time of the statistics interval.
      // The storage time specifies how long the statistics is stored in the VI Server database in seconds.
      int StorageTimeSecs { get; }
   }
}
