/*
 * Virtual switch variant of NicTeamingPolicy that adds the switch ID and an optional beacon
 * interval.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   public interface NicTeamingVirtualSwitchPolicy : NicTeamingPolicy
   {
      string VirtualSwitchId { get; }

      int? BeaconInterval { get; }
   }
}
