/*
 * SNMP settings of one host, tied to it by VmHostId. They hold whether SNMP is on, the listening
 * port, the community names with read-only access and the trap destinations as an array of trap
 * target objects.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host;

   public interface VmHostSnmpImpl : EvteTo.VimAutomation.Types.Host.VmHostSnmp
   {
      [Description("Whether SNMP functionality is enabled on this host.")]
      bool Enabled { get; }

      [Description("Port to listen on.")]
      int Port { get; }

      [Description("Set of community IDs that have read-only access to the SNMP data on this host.")]
      string[] ReadOnlyCommunities { get; }

      [Description("ID of the VmHost with which this snmp is associated.")]
      string VmHostId { get; }

      [Description("Destination and notification type of traps emitted from this host.")]
      TrapTarget[] TrapTargets { get; }
   }
}
