/*
 * Port-group variant of NicTeamingPolicy that adds the port group ID and inherited flags for load
 * balancing, failover detection, notification, failback, failover order and beacon.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   public interface NicTeamingVirtualPortGroupPolicy : NicTeamingPolicy
   {
      string VirtualPortGroupId { get; }

      bool IsLoadBalancingInherited { get; }

      bool IsNetworkFailoverDetectionInherited { get; }

      bool IsNotifySwitchesInherited { get; }

      bool IsFailbackInherited { get; }

      bool IsFailoverOrderInherited { get; }

      bool IsCheckBeaconInherited { get; }
   }
}
