/*
 * Declares the interop side of host networking: each interface joins a public networking type with
 * the ViCore object interfaces. Distributed and standard switches share VirtualSwitchBaseInterop,
 * and their port groups share VirtualPortGroupBaseInterop.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking
{
   public interface DistributedPortGroupInterop : DistributedPortGroup, VIObjectInterop, ExtensionData, VirtualPortGroupBaseInterop
   {
   }

   public interface DistributedSwitchInterop : DistributedSwitch, VIObjectInterop, VirtualSwitchBaseInterop
   {
   }

   public interface NicTeamingPolicyInterop : NicTeamingPolicy, VIObjectCoreInterop
   {
   }

   public interface NicTeamingVirtualPortGroupPolicyInterop : NicTeamingVirtualPortGroupPolicy, NicTeamingPolicyInterop
   {
   }

   public interface NicTeamingVirtualSwitchPolicyInterop : NicTeamingVirtualSwitchPolicy, NicTeamingPolicyInterop
   {
   }

   /// <summary>
   /// PortGroupPortInterop extends only its public type and none of the object interfaces.
   /// </summary>
   public interface PortGroupPortInterop : PortGroupPort
   {
   }

   /// <summary>
   /// Takes VIObjectCoreInterop, not VIObjectInterop, unlike distributed port groups.
   /// </summary>
   public interface VirtualPortGroupInterop : VirtualPortGroup, ExtensionData, VIObjectCoreInterop, VirtualPortGroupBaseInterop
   {
   }

   public interface VirtualSwitchInterop : VirtualSwitch, VIObjectInterop, VirtualSwitchBaseInterop
   {
      string Id { get; }
   }

   public interface VMHostNetworkInfoInterop : VMHostNetworkInfo, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VirtualPortGroupBaseInterop : VirtualPortGroupBase
   {
   }

   /// <summary>
   /// Through NamedObjectInterop, every switch base is a named ViCore object with a Client.
   /// </summary>
   public interface VirtualSwitchBaseInterop : VirtualSwitchBase, NamedObjectInterop
   {
      /// <summary>
      /// The host or VM the switch was reached through.
      /// </summary>
      VIObjectInterop ContextObject { get; set; }
   }
}
