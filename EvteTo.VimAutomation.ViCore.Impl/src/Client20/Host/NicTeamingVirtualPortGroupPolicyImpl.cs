namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

   /// <summary>
   /// Port group teaming policy; each Is...Inherited flag says whether the matching value comes
   /// from the switch.
   /// </summary>
   public interface NicTeamingVirtualPortGroupPolicyImpl : EvteTo.VimAutomation.Types.Host.NicTeamingVirtualPortGroupPolicy
   {
      [Description("The identifier of the virtual port group for which the teaming policy is set.")]
      string VirtualPortGroupId { get; }

      /// <summary>
      /// Whether load balancing is inherited from vSwitch.
      /// </summary>
      bool IsLoadBalancingInherited { get; }

      /// <summary>
      /// Whether network failover is inherited from vSwitch.
      /// </summary>
      bool IsNetworkFailoverDetectionInherited { get; }

      /// <summary>
      /// Whether notify switches is inherited from vSwitch.
      /// </summary>
      bool IsNotifySwitchesInherited { get; }

      /// <summary>
      /// Whether failback is inherited from vSwitch.
      /// </summary>
      bool IsFailbackInherited { get; }

      /// <summary>
      /// Whether failover order is inherited from vSwitch.
      /// </summary>
      bool IsFailoverOrderInherited { get; }

      /// <summary>
      /// Check beacon is inherited from vSwitch.
      /// </summary>
      bool IsCheckBeaconInherited { get; }

      /// <summary>
      /// When IsLoadBalancingInherited is true this value comes from the virtual switch rather than
      /// being set here.
      /// </summary>
      LoadBalancingPolicy LoadBalancingPolicy { get;}

      NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy { get;}
      
      bool NotifySwitches { get;}
      
      bool FailbackEnabled { get;}
     
      /// <summary>
      /// ActiveNic, StandbyNic and UnusedNic together give the failover order by NIC name.
      /// </summary>
      string[]  ActiveNic { get;}

      string[]  StandbyNic { get;}

      string[]  UnusedNic { get;}

      bool CheckBeacon { get;}

      string VmHostId { get; }
   }
}
