/*
 * Wraps each esxtop type in an interop interface that adds no members. This gives the interop
 * layer its own names for counters, counter values, topology and dynamic data.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop
{
   public interface CounterInfoFieldInterop : CounterInfoField
   {
   }

   public interface CounterInterop : Counter
   {
   }

   public interface CounterValueInterop : CounterValue
   {
   }

   public interface DynamicDataInterop : DynamicData
   {
   }

   public interface TopologyInfoInterop : TopologyInfo
   {
   }
}
