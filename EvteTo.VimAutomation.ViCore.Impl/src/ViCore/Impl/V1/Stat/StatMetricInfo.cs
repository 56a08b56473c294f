/*
 * Value type that pairs a performance metric id with its unit, user-facing counter name and
 * description.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Client20;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Stat
{
   public struct StatMetricInfo : EvteTo.VimAutomation.Client20.StatMetricInfo
   {
      public PerfMetricId Id;
      public string Unit;
      public string UserCounter;
      public string Description;


      public StatMetricInfo(PerfMetricId id, string unit, string userCounter, string description)
      {
         Id = id;
         Unit = unit;
         UserCounter = userCounter;
         Description = description;
      }

   }
}
