// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class DVSConfigInfo : DynamicData
   {
      public string Description { get; set; }
      public string Name { get; set; }
      public int NumPorts { get; set; }
      public string Uuid { get; set; }
   }
   public class DVSManagerDvsConfigTarget : DynamicData
   {
      public DistributedVirtualPortgroupInfo[] DistributedVirtualPortgroup { get; set; }
      public DistributedVirtualSwitchInfo[] DistributedVirtualSwitch { get; set; }
   }
   public class DistributedVirtualPort : DynamicData
   {
      public string DvsUuid { get; set; }
      public string Key { get; set; }
      public string PortgroupKey { get; set; }
   }
   public class DistributedVirtualPortgroupInfo : DynamicData
   {
      public string PortgroupKey { get; set; }
      public string PortgroupName { get; set; }
      public string PortgroupType { get; set; }
      public string SwitchUuid { get; set; }
      public bool UplinkPortgroup { get; set; }
   }
   public class DistributedVirtualSwitchInfo : DynamicData
   {
      public ManagedObjectReference DistributedVirtualSwitch { get; set; }
      public string SwitchName { get; set; }
      public string SwitchUuid { get; set; }
   }
   public class DistributedVirtualSwitchPortConnection : DynamicData
   {
      public string PortKey { get; set; }
      public string PortgroupKey { get; set; }
      public string SwitchUuid { get; set; }
   }
   public class DistributedVirtualSwitchPortCriteria : DynamicData
   {
      public bool Connected { get; set; }
      public string[] PortKey { get; set; }
      public bool UplinkPort { get; set; }
   }
   public class EvteToDVSConfigInfo : DVSConfigInfo
   {
      public int MaxMtu { get; set; }
   }
   public class HostDateTimeConfig : DynamicData
   {
      public HostNtpConfig NtpConfig { get; set; }
      public string TimeZone { get; set; }
   }
   public class HostDateTimeInfo : DynamicData
   {
      public HostNtpConfig NtpConfig { get; set; }
      public HostDateTimeSystemTimeZone TimeZone { get; set; }
   }
   public class HostDateTimeSystemTimeZone : DynamicData
   {
      public string Description { get; set; }
      public int GmtOffset { get; set; }
      public string Key { get; set; }
      public string Name { get; set; }
   }
   public class HostDnsConfig : DynamicData
   {
      public string[] Address { get; set; }
      public bool Dhcp { get; set; }
      public string DomainName { get; set; }
      public string HostName { get; set; }
      public string[] SearchDomain { get; set; }
      public string VirtualNicDevice { get; set; }
   }
   public class HostFirewallDefaultPolicy : DynamicData
   {
      public bool? IncomingBlocked { get; set; }
      public bool? OutgoingBlocked { get; set; }
   }
   public class HostFirewallInfo : DynamicData
   {
      public HostFirewallDefaultPolicy DefaultPolicy { get; set; }
      public HostFirewallRuleset[] Ruleset { get; set; }
   }
   public class HostFirewallRule : DynamicData
   {
      public HostFirewallRuleDirection Direction { get; set; }
      public int? EndPort { get; set; }
      public int Port { get; set; }
      public string Protocol { get; set; }
   }
   public class HostFirewallRuleset : DynamicData
   {
      public bool Enabled { get; set; }
      public string Key { get; set; }
      public string Label { get; set; }
      public bool? Required { get; set; }
      public HostFirewallRule[] Rule { get; set; }
      public string Service { get; set; }
   }
   public class HostIpConfig : DynamicData
   {
      public bool Dhcp { get; set; }
      public string IpAddress { get; set; }
      public HostIpConfigIpV6AddressConfiguration IpV6Config { get; set; }
      public string SubnetMask { get; set; }
   }
   public class HostIpConfigIpV6Address : DynamicData
   {
      public string IpAddress { get; set; }
      public System.DateTime? Lifetime { get; set; }
      public string Operation { get; set; }
      public string Origin { get; set; }
      public int PrefixLength { get; set; }
   }
   public class HostIpConfigIpV6AddressConfiguration : DynamicData
   {
      public bool? AutoConfigurationEnabled { get; set; }
      public bool? DhcpV6Enabled { get; set; }
      public HostIpConfigIpV6Address[] IpV6Address { get; set; }
   }
   public class HostIpRouteConfig : DynamicData
   {
      public string DefaultGateway { get; set; }
      public string GatewayDevice { get; set; }
      public string IpV6DefaultGateway { get; set; }
      public string IpV6GatewayDevice { get; set; }
   }
   public class HostIpRouteEntry : DynamicData
   {
      public string Gateway { get; set; }
      public string Network { get; set; }
      public int PrefixLength { get; set; }
   }
   public class HostIpRouteOp : DynamicData
   {
      public string ChangeOperation { get; set; }
      public HostIpRouteEntry Route { get; set; }
   }
   public class HostIpRouteTableConfig : DynamicData
   {
      public HostIpRouteOp[] IpRoute { get; set; }
      public HostIpRouteOp[] Ipv6Route { get; set; }
   }
   public class HostIpRouteTableInfo : DynamicData
   {
      public HostIpRouteEntry[] IpRoute { get; set; }
      public HostIpRouteEntry[] Ipv6Route { get; set; }
   }
   public class HostNetworkConfig : DynamicData
   {
      public bool? IpV6Enabled { get; set; }
      public HostPortGroupConfig[] Portgroup { get; set; }
   }
   public class HostNetworkInfo : DynamicData
   {
      public HostIpRouteConfig ConsoleIpRouteConfig { get; set; }
      public HostVirtualNic[] ConsoleVnic { get; set; }
      public HostDnsConfig DnsConfig { get; set; }
      public HostIpRouteConfig IpRouteConfig { get; set; }
      public bool? IpV6Enabled { get; set; }
      public PhysicalNic[] Pnic { get; set; }
      public HostPortGroup[] Portgroup { get; set; }
      public HostProxySwitch[] ProxySwitch { get; set; }
      public HostIpRouteTableInfo RouteTableInfo { get; set; }
      public HostVirtualNic[] Vnic { get; set; }
      public HostVirtualSwitch[] Vswitch { get; set; }
   }
   public class HostNetworkPolicy : DynamicData
   {
      public HostNicTeamingPolicy NicTeaming { get; set; }
   }
   public class HostNicFailureCriteria : DynamicData
   {
      public bool? CheckBeacon { get; set; }
      public bool? CheckDuplex { get; set; }
      public bool? CheckErrorPercent { get; set; }
      public string CheckSpeed { get; set; }
      public bool? FullDuplex { get; set; }
      public int? Percentage { get; set; }
      public int? Speed { get; set; }
   }
   public class HostNicOrderPolicy : DynamicData
   {
      public string[] ActiveNic { get; set; }
      public string[] StandbyNic { get; set; }
   }
   public class HostNicTeamingPolicy : DynamicData
   {
      public HostNicFailureCriteria FailureCriteria { get; set; }
      public HostNicOrderPolicy NicOrder { get; set; }
      public bool? NotifySwitches { get; set; }
      public string Policy { get; set; }
      public bool? ReversePolicy { get; set; }
      public bool? RollingOrder { get; set; }
   }
   public class HostNtpConfig : DynamicData
   {
      public string[] Server { get; set; }
   }
   public class HostPortGroup : DynamicData
   {
      public HostNetworkPolicy ComputedPolicy { get; set; }
      public string Key { get; set; }
      public HostPortGroupPort[] Port { get; set; }
      public HostPortGroupSpec Spec { get; set; }
      public string Vswitch { get; set; }
   }
   public class HostPortGroupConfig : DynamicData
   {
      public string ChangeOperation { get; set; }
      public HostPortGroupSpec Spec { get; set; }
   }
   public class HostPortGroupPort : DynamicData
   {
      public string Key { get; set; }
      public string[] Mac { get; set; }
      public string Type { get; set; }
   }
   public class HostPortGroupSpec : DynamicData
   {
      public string Name { get; set; }
      public HostNetworkPolicy Policy { get; set; }
      public int VlanId { get; set; }
      public string VswitchName { get; set; }
   }
   public class HostProxySwitch : DynamicData
   {
      public string DvsUuid { get; set; }
      public string[] Pnic { get; set; }
   }
   public class HostService : DynamicData
   {
      public string Key { get; set; }
      public string Label { get; set; }
      public string Policy { get; set; }
      public bool Required { get; set; }
      public string[] Ruleset { get; set; }
      public bool Running { get; set; }
      public bool Uninstallable { get; set; }
   }
   public class HostServiceInfo : DynamicData
   {
      public HostService[] Service { get; set; }
   }
   public class HostSnmpConfigSpec : DynamicData
   {
      public bool? Enabled { get; set; }
      public int? Port { get; set; }
      public string[] ReadOnlyCommunities { get; set; }
      public HostSnmpDestination[] TrapTargets { get; set; }
   }
   public class HostSnmpDestination : DynamicData
   {
      public string Community { get; set; }
      public string HostName { get; set; }
      public int Port { get; set; }
   }
   public class HostVirtualNic : DynamicData
   {
      public string Device { get; set; }
      public string Key { get; set; }
      public string Port { get; set; }
      public string Portgroup { get; set; }
      public HostVirtualNicSpec Spec { get; set; }
   }
   public class HostVirtualNicManagerInfo : DynamicData
   {
      public VirtualNicManagerNetConfig[] NetConfig { get; set; }
   }
   public class HostVirtualNicSpec : DynamicData
   {
      public DistributedVirtualSwitchPortConnection DistributedVirtualPort { get; set; }
      public HostIpConfig Ip { get; set; }
      public string Mac { get; set; }
      public int? Mtu { get; set; }
   }
   public class HostVirtualSwitch : DynamicData
   {
      public string Key { get; set; }
      public int? Mtu { get; set; }
      public string Name { get; set; }
      public int NumPorts { get; set; }
      public int NumPortsAvailable { get; set; }
      public string[] Pnic { get; set; }
      public string[] Portgroup { get; set; }
      public HostVirtualSwitchSpec Spec { get; set; }
   }
   public class HostVirtualSwitchBeaconConfig : DynamicData
   {
      public int Interval { get; set; }
   }
   public class HostVirtualSwitchBondBridge : HostVirtualSwitchBridge
   {
      public HostVirtualSwitchBeaconConfig Beacon { get; set; }
      public string[] NicDevice { get; set; }
   }
   public class HostVirtualSwitchBridge : DynamicData { }
   public class HostVirtualSwitchSimpleBridge : HostVirtualSwitchBridge
   {
      public string NicDevice { get; set; }
   }
   public class HostVirtualSwitchSpec : DynamicData
   {
      public HostVirtualSwitchBridge Bridge { get; set; }
      public int? Mtu { get; set; }
      public int NumPorts { get; set; }
      public HostNetworkPolicy Policy { get; set; }
   }
   public class NetworkSummary : DynamicData
   {
      public bool Accessible { get; set; }
      public string Name { get; set; }
      public ManagedObjectReference Network { get; set; }
   }
   public class PhysicalNic : DynamicData
   {
      public string Device { get; set; }
      public string Driver { get; set; }
      public string Key { get; set; }
      public PhysicalNicLinkInfo LinkSpeed { get; set; }
      public string Mac { get; set; }
      public string Pci { get; set; }
      public PhysicalNicSpec Spec { get; set; }
      public PhysicalNicLinkInfo[] ValidLinkSpecification { get; set; }
      public bool WakeOnLanSupported { get; set; }
   }
   public class PhysicalNicLinkInfo : DynamicData
   {
      public bool Duplex { get; set; }
      public int SpeedMb { get; set; }
   }
   public class PhysicalNicSpec : DynamicData
   {
      public HostIpConfig Ip { get; set; }
      public PhysicalNicLinkInfo LinkSpeed { get; set; }
   }
   public class VirtualNicManagerNetConfig : DynamicData
   {
      public HostVirtualNic[] CandidateVnic { get; set; }
      public bool MultiSelectAllowed { get; set; }
      public string NicType { get; set; }
      public string[] SelectedVnic { get; set; }
   }
}
