using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Basic metric sample
   /// </summary>
   public interface SampleImpl
      : Types.Sample
   {
      /// <summary>The time at which the sample was recorded</summary>
      System.DateTime Timestamp { get; }

      /// <summary>The numeric id of the metric, as a string</summary>
      string MetricId { get; }

      /// <summary>The unit of the metric the sample recorded</summary>
      string Unit { get; }

      /// <summary>
      /// The human-readable description of the metric
      /// </summary>
      string Description { get; }

      /// <summary>The entity the sample relates to</summary>
      VIObject Entity { get; }

      /// <summary>The id of the entity the sample relates to</summary>
      string EntityId { get; }

      /// <summary>The time interval at which this sample repeats</summary>
      int IntervalSecs { get; }

      /// <summary>The instance id for the sample</summary>
      string Instance { get; }
   }
}
