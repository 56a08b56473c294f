/*
 * One virtual switch on a host: identifiers, name, port counts, physical NIC names and a nullable
 * MTU.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   public interface VirtualSwitchImpl : EvteTo.VimAutomation.Types.Host.VirtualSwitch
   {
      [Description("Identifier of VirtualSwitch")]
      string Id { get;}

      [Description("Identifier of the VirtualSwitch")]
      string Key { get;}

      [Description("Network name of the virtual switch")]
      string Name { get;}

      /// <summary>
      /// Subtract NumPortsAvailable from NumPorts to get the ports in use; for example, 128 and 120
      /// give 8.
      /// </summary>
      [Description("Number of available ports on the virtual switch")]
      int NumPorts { get;}

      [Description("Number of unused ports on the virtual switch")]
      int NumPortsAvailable { get;}

      [Description("Physical network adapter specifications")]
      string[] Nic { get;}

      /// <summary>
      /// Null when no MTU is reported.
      /// </summary>
      [Description("Maximum Transfer Unit (MTU) configured on a virtual switch, expressed in octets")]
      Nullable<int> Mtu { get; }
      string VMHostId { get; }
   }
}
