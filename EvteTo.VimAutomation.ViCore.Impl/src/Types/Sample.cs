/*
 * Performance sample: timestamp, metric ID, description, unit, interval in seconds, instance, and
 * the entity together with its ID.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   public interface Sample
   {
      DateTime Timestamp { get; }
      string MetricId { get; }
      string Description { get; }
      string Unit { get; }
      Sdk.Types.V1.VIObject Entity { get; }
      string EntityId { get; }
      int IntervalSecs { get; }
      string Instance { get; }
   }
}
