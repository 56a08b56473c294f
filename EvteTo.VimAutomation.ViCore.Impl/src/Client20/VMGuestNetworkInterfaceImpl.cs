/*
 * One network interface inside a VM's guest: its identity and MAC, its IP settings with gateway,
 * its DNS and WINS servers, and how each of these is assigned.
 */
namespace EvteTo.VimAutomation.Client20 {
   using System;
   using System.ComponentModel;
   using EvteTo.VimAutomation.ViCore.Types.V1;

   public interface VMGuestNetworkInterfaceImpl : EvteTo.VimAutomation.Types.VMGuestNetworkInterface, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string VMId { get; }
      string SubnetMask { get; }
      string NicId { get; }
      string Name { get; }
      /// <summary>
      /// IPPolicy is always set, while DnsPolicy and WinsPolicy are nullable and may be missing.
      /// </summary>
      DhcpPolicy IPPolicy { get; }
      string Ip { get; } 
      string[] Dns { get; }
      string DefaultGateway { get; }
      string Description { get; }
      string Mac { get; }
      string RouteInterfaceId { get; }
      Nullable<DhcpPolicy> DnsPolicy { get; }
      Nullable<DhcpPolicy> WinsPolicy { get; }
      string[] Wins { get; }
   }
}
