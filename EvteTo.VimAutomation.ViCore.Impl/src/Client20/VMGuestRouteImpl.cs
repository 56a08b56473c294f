/*
 * One routing table entry in a VM's guest: destination, netmask, gateway, interface and a nullable
 * persistent flag.
 */
namespace EvteTo.VimAutomation.Client20 {
   using System;

   public interface VMGuestRouteImpl : EvteTo.VimAutomation.Types.VMGuestRoute, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string Destination { get; }
      string Gateway { get; }
      string Interface { get; }
      string Netmask { get; }
      string VMId { get; }
      Nullable<bool> Persistent { get; }
   }
}
