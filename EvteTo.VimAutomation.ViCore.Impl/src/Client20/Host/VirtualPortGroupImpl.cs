/*
 * One port group on a host: its name, key, VLAN ID and ports, plus the owning virtual switch given
 * both by identifier and by name.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

   public interface VirtualPortGroupImpl : EvteTo.VimAutomation.Types.Host.VirtualPortGroup
   {
      [Description("The network name of the port group.")]
      string Name { get; }

      [Description("The id of the virtual switch that this port group belongs to.")]
      string VirtualSwitchId { get; }

      [Description("The key of the portgroup.")]
      string Key { get; }

      [Description("The list of the ports associated with the portgroup.")]
      PortGroupPort[] Port { get; }

      /// <summary>
      /// A plain int, so this value is never null.
      /// </summary>
      [Description("The VLAN ID for ports using this port group.")]
      int VLanId { get; }

      /// <summary>
      /// Gives the switch's name without resolving VirtualSwitchId.
      /// </summary>
      [Description("The name of the associated virtual switch.")]
      string VirtualSwitchName { get; }

      [Description("Identifier of the VMHost.")]
      string VMHostId { get; }
   }
}
