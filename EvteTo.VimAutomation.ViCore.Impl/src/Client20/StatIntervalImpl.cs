/*
 * Read-only view of a statistics interval on a server: its name, sampling period and storage time,
 * both in seconds.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface StatIntervalImpl
      : Types.StatInterval
   {
      string ServerId { get; }

      string Name { get; }

      int SamplingPeriodSecs { get; }

      int StorageTimeSecs { get; }
   }
}
