/*
 * Read-only NIC teaming policy of one virtual switch on one host. It holds the load balancing and
 * failover detection policies, the notify, failback and beacon flags, and the host's NIC names
 * split into active, standby and unused lists. It declares the same teaming members as the port
 * group teaming policy. Unlike that policy, it has no Is...Inherited flags, and it adds a nullable
 * BeaconInterval.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

   public interface NicTeamingVirtualSwitchPolicyImpl : EvteTo.VimAutomation.Types.Host.NicTeamingVirtualSwitchPolicy
   {
      [Description("The virtual switch's identifier.")]
      string VirtualSwitchId { get; }

      /// <summary>
      /// Nullable, so a switch may report no beacon interval.
      /// </summary>
      [Description("The value this bridge sends and expects to receive in status beacons.")]
      Nullable<int> BeaconInterval { get;}

      [Description("The network adapter teaming load balancing policy.")]
      LoadBalancingPolicy LoadBalancingPolicy { get;}

      [Description("The network adapter teaming network failover policy.")]
      NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy { get;}

      [Description("The notify switches flag. If it is 'true', notify switches whenever a physical NIC establishes connectivity with the network.")]
      bool NotifySwitches { get;}

      [Description("The failback flag. If it is 'true', the teaming policy may restore network traffic to a recovering physical NIC adapter.")]
      bool FailbackEnabled { get;}

      /// <summary>
      /// Each of the three NIC arrays holds adapter names as strings, not NIC objects.
      /// </summary>
      [Description("Active NIC.")]
      string[] ActiveNic { get;}

      [Description("Standby NIC.")]
      string[] StandbyNic { get;}

      [Description("Unused NIC.")]
      string[] UnusedNic { get;}

      [Description("The check beacon flag. If it is 'true', probe for a beacon.")]
      bool CheckBeacon { get;}

      [Description("The VMHost identifier.")]
      string VmHostId { get; }
   }
}
