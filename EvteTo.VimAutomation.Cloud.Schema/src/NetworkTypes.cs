// Schema classes of the cloud API (network configuration and network services), written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Base network type. XmlInclude lets a member typed NetworkType hold a VAppNetworkType,
    /// written with xsi:type.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlInclude(typeof(VAppNetworkType))]
    public class NetworkType : EntityType {
        public NetworkConfigurationType Configuration { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VAppNetwork", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class VAppNetworkType : NetworkType {
        [XmlAttribute]
        public bool deployed { get; set; }
        /// <summary>
        /// deployed is written as an attribute only while this flag is true.
        /// </summary>
        [XmlIgnore]
        public bool deployedSpecified { get; set; }
    }

    /// <summary>
    /// Link and NetworkConfig items are flattened into repeated elements. Child elements that match
    /// no member are collected into Any on reading and written back out, so they survive a read and
    /// write round trip.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("NetworkConfigSection", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class NetworkConfigSectionType : Section_Type {
        [XmlElement("Link")]
        public LinkType[] Link { get; set; }
        [XmlElement("NetworkConfig")]
        public VAppNetworkConfigurationType[] NetworkConfig { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        /// <summary>
        /// anyURI only sets the schema type of the attribute; the value stays a plain string.
        /// </summary>
        [XmlAttribute(DataType="anyURI")]
        public string href { get; set; }
        [XmlAttribute]
        public string type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class VAppNetworkConfigurationType : ResourceType {
        public string Description { get; set; }
        public NetworkConfigurationType Configuration { get; set; }
        public bool IsDeployed { get; set; }
        [XmlIgnore]
        public bool IsDeployedSpecified { get; set; }
        [XmlAttribute]
        public string networkName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class NetworkConfigurationType : VCloudExtensibleType {
        public IpScopeType IpScope { get; set; }
        public ReferenceType ParentNetwork { get; set; }
        public string FenceMode { get; set; }
        public bool RetainNetInfoAcrossDeployments { get; set; }
        [XmlIgnore]
        public bool RetainNetInfoAcrossDeploymentsSpecified { get; set; }
        /// <summary>
        /// Written as one Features wrapper. Each item's element name follows its runtime type, so a
        /// NatServiceType goes out as NatService, and on reading the element name picks the class.
        /// Array order is kept.
        /// </summary>
        [XmlArrayItem("DhcpService", typeof(DhcpServiceType), IsNullable=false)]
        [XmlArrayItem("FirewallService", typeof(FirewallServiceType), IsNullable=false)]
        [XmlArrayItem("IpsecVpnService", typeof(IpsecVpnServiceType), IsNullable=false)]
        [XmlArrayItem("NatService", typeof(NatServiceType), IsNullable=false)]
        [XmlArrayItem("StaticRoutingService", typeof(StaticRoutingServiceType), IsNullable=false)]
        public NetworkServiceType[] Features { get; set; }
        public SyslogServerSettingsType SyslogServerSettings { get; set; }
        public RouterInfoType RouterInfo { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class IpScopeType : VCloudExtensibleType {
        public bool IsInherited { get; set; }
        public string Gateway { get; set; }
        public string Netmask { get; set; }
        public string Dns1 { get; set; }
        public string Dns2 { get; set; }
        public string DnsSuffix { get; set; }
        public IpRangesType IpRanges { get; set; }
        public IpAddressesType AllocatedIpAddresses { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class IpRangesType : VCloudExtensibleType {
        [XmlElement("IpRange")]
        public IpRangeType[] IpRange { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class IpRangeType : VCloudExtensibleType {
        /// <summary>
        /// Both addresses are plain strings, and nothing here parses or orders them.
        /// </summary>
        public string StartAddress { get; set; }
        public string EndAddress { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class IpAddressesType : VCloudExtensibleType {
        [XmlElement("IpAddress")]
        public string[] IpAddress { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("NetworkService", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(DhcpServiceType))]
    [XmlInclude(typeof(FirewallServiceType))]
    [XmlInclude(typeof(NatServiceType))]
    [XmlInclude(typeof(IpsecVpnServiceType))]
    [XmlInclude(typeof(StaticRoutingServiceType))]
    public class NetworkServiceType : VCloudExtensibleType {
        public bool IsEnabled { get; set; }
        [XmlIgnore]
        public bool IsEnabledSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("DhcpService", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class DhcpServiceType : NetworkServiceType {
        /// <summary>
        /// Each lease time has its own flag, so a lease time of 3600 is sent only when
        /// DefaultLeaseTimeSpecified is also set.
        /// </summary>
        public int DefaultLeaseTime { get; set; }
        [XmlIgnore]
        public bool DefaultLeaseTimeSpecified { get; set; }
        public int MaxLeaseTime { get; set; }
        [XmlIgnore]
        public bool MaxLeaseTimeSpecified { get; set; }
        public IpRangeType IpRange { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("FirewallService", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class FirewallServiceType : NetworkServiceType {
        public string DefaultAction { get; set; }
        public bool LogDefaultAction { get; set; }
        [XmlIgnore]
        public bool LogDefaultActionSpecified { get; set; }
        /// <summary>
        /// Rules are written as repeated FirewallRule elements, in array order.
        /// </summary>
        [XmlElement("FirewallRule")]
        public FirewallRuleType[] FirewallRule { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("NatService", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class NatServiceType : NetworkServiceType {
        public string NatType { get; set; }
        public string Policy { get; set; }
        /// <summary>
        /// Rules are written as repeated NatRule elements after NatType and Policy.
        /// </summary>
        [XmlElement("NatRule")]
        public NatRuleType[] NatRule { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("IpsecVpnService", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class IpsecVpnServiceType : NetworkServiceType {
        public string ExternalIpAddress { get; set; }
        public string PublicIpAddress { get; set; }
        /// <summary>
        /// Tunnels are written as repeated IpsecVpnTunnel elements after the two address strings.
        /// </summary>
        [XmlElement("IpsecVpnTunnel")]
        public IpsecVpnTunnelType[] IpsecVpnTunnel { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("StaticRoutingService", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class StaticRoutingServiceType : NetworkServiceType {
        /// <summary>
        /// Routes are written as repeated StaticRoute elements with no wrapper.
        /// </summary>
        [XmlElement("StaticRoute")]
        public StaticRouteType[] StaticRoute { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("IpsecVpnLocalPeer", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class IpsecVpnLocalPeerType : IpsecVpnManagedPeerType {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("IpsecVpnRemotePeer", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class IpsecVpnRemotePeerType : IpsecVpnManagedPeerType {
        /// <summary>
        /// These three strings follow the inherited managed-peer members, and each is left out when
        /// null.
        /// </summary>
        public string VcdUrl { get; set; }
        public string VcdOrganization { get; set; }
        public string VcdUsername { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("IpsecVpnThirdPartyPeer", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class IpsecVpnThirdPartyPeerType : IpsecVpnUnmanagedPeerType {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class RouterInfoType : VCloudExtensibleType {
        public string ExternalIp { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class NumericRangeType : VCloudExtensibleType {
        /// <summary>
        /// Start and End have no Specified flags, so both are always written, as 0 when unset.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }
    }
}
