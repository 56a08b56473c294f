/*
 * Start policy: integer start and stop delays, a stop action and a flag for waiting on the
 * heartbeat.
 */
using TYPES = EvteTo.VimAutomation.ViCore.Types.V1;
namespace EvteTo.VimAutomation.Types.Host
{
   public interface StartPolicy
   {
      int StartDelay { get; }
      TYPES.Host.VMStartPolicy.VmStopAction StopAction { get; }
      int StopDelay { get; }
      bool WaitForHeartbeat { get; }
   }
}
