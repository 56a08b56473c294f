/*
 * Host NIC teaming policy: load balancing and failover detection modes, switch notification,
 * failback and beacon flags, separate active, standby and unused NIC arrays, and the host ID.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   using V1 = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

   public interface NicTeamingPolicy : VIObjectCore
   {
      V1.LoadBalancingPolicy LoadBalancingPolicy { get; }

      V1.NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy { get; }

      bool NotifySwitches { get; }

      bool FailbackEnabled { get; }

      string[] ActiveNic { get; }

      string[] StandbyNic { get; }

      string[] UnusedNic { get; }

      bool CheckBeacon { get; }

      string VmHostId { get; }
   }
}
