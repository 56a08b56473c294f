using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    /// <summary>
    /// Methods a virtual switch can use to choose an uplink for traffic.
    /// </summary>
    public enum LoadBalancingPolicy
    {
        LoadBalanceIP,
        LoadBalanceSrcMac,
        LoadBalanceSrcId,
        ExplicitFailover
    }

    /// <summary>
    /// How a virtual switch detects that an uplink has failed.
    /// </summary>
    public enum NetworkFailoverDetectionPolicy
    {
        LinkStatus,
        BeaconProbing
    }

    /// <summary>
    /// NIC teaming settings shared by virtual switches and their port groups; ActiveNic, StandbyNic
    /// and UnusedNic together give the failover order by NIC name.
    /// </summary>
    public interface NicTeamingPolicy : VIObjectCore, ExtensionData
    {
        /// <summary>
        /// The load balancing policy on the virtual switch.
        /// </summary>
        LoadBalancingPolicy LoadBalancingPolicy { get;}

        /// <summary>
        /// The network failover policy on the virtual switch.
        /// </summary>
        NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy { get;}

        /// <summary>
        /// The notify switches policy on the virtual switch.
        /// </summary>
        bool NotifySwitches { get;}

        /// <summary>
        /// The failback policy on the virtual switch.
        /// </summary>
        bool FailbackEnabled { get;}

        /// <summary>
        /// The active network interface card teaming policy.
        /// </summary>
        string[] ActiveNic { get;}

        /// <summary>
        /// The stand by network interface card teaming policy.
        /// </summary>
        string[] StandbyNic { get;}

        /// <summary>
        /// The not used network interface card teaming policy.
        /// </summary>
        string[] UnusedNic { get;}

        /// <summary>
        /// The check beacon policy on the virtual switch.
        /// </summary>
        bool CheckBeacon { get;}

        /// <summary>
        /// The VMHost id
        /// </summary>
        string VmHostId {get;}
    }

    /// <summary>
    /// Teaming policy for a port group, where each Is...Inherited flag shows whether that setting
    /// is taken from the parent switch rather than overridden on the group.
    /// </summary>
    public interface NicTeamingVirtualPortGroupPolicy : NicTeamingPolicy
    {
        /// <summary>
        /// The virtual PortGroup id.
        /// </summary>
        string VirtualPortGroupId { get; }

        /// <summary>
        /// The virtual PortGroup.
        /// </summary>
        VirtualPortGroup VirtualPortGroup { get; }

        /// <summary>
        /// If inherited from the virtual switch for load balancing policy.
        /// </summary>
        bool IsLoadBalancingInherited { get;}

        /// <summary>
        /// If inherited from the virtual switch for failover detection policy.
        /// </summary>
        bool IsNetworkFailoverDetectionInherited { get;}

        /// <summary>
        /// If inherited from the virtual switch for notify switches policy.
        /// </summary>
        bool IsNotifySwitchesInherited { get;}

        /// <summary>
        /// If inherited from the virtual switch for failback policy.
        /// </summary>
        bool IsFailbackInherited { get;}

        /// <summary>
        /// If inherited from the virtual switch for failover order policy).
        /// </summary>
        bool IsFailoverOrderInherited { get;}

        /// <summary>
        /// If inherited from the virtual switch for check beacon policy.
        /// </summary>
        bool IsCheckBeaconInherited { get;}
    }

    /// <summary>
    /// Teaming policy set on the virtual switch itself; port groups that inherit their settings
    /// take them from here.
    /// </summary>
    public interface NicTeamingVirtualSwitchPolicy : NicTeamingPolicy
    {
        /// <summary>
        /// The virtual switch id
        /// </summary>
        string VirtualSwitchId { get;}

        /// <summary>
        /// The virtual switch.
        /// </summary>
        VirtualSwitch VirtualSwitch { get;}

        /// <summary>
        /// The value of beaconing interval. A negative value means the value is invalid.
        /// </summary>
        int? BeaconInterval { get;}

    }
}
