/*
 * Host-wide automatic start and stop defaults: an enabled flag, the start and stop delays, the
 * stop action and whether power-on waits for the tools heartbeat.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface VMHostStartPolicyImpl : EvteTo.VimAutomation.Types.Host.VMHostStartPolicy
   {
      string VMHostId { get;}

      [Description("Relative order in which this vm starts in host autostart")]
      bool Enabled { get; }

      [Description("Time to delay in seconds before starting next VM")]
      int StartDelay { get; }

      /// <summary>
      /// The per-VM start policy uses this same stop action type.
      /// </summary>
      [Description("Action taken when host is shut down while VM is running")]
      ViCore.Types.V1.Host.VMStartPolicy.VmStopAction StopAction { get; }

      [Description("Time to wait to shut down the virtual machine if it has not already powered off")]
      int StopDelay { get; }

      [Description("Set if power-on of this virtual machine blocks until EvteTo Tools start to run")]
      bool WaitForHeartbeat { get; }
   }
}
