/*
 * One firewall exception on a host: its name, an enabled flag, the incoming and outgoing ports,
 * the protocols, and whether its services are running.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   public interface VMHostFirewallExceptionImpl : EvteTo.VimAutomation.Types.Host.VMHostFirewallException
   {
      [Description("Identifier of the VMHost.")]
      string VMHostId { get; }

      [Description("Name of the firewall exception.")]
      string Name { get; }

      [Description("Value speciying whether firewall exception is enabled or not.")]
      bool Enabled { get; }

      /// <summary>
      /// Ports and protocols are single strings, not arrays, so several values share one string.
      /// </summary>
      [Description("Ports to be opened for incoming traffic.")]
      string IncomingPorts { get; }

      [Description("Ports to be opened for outgoing traffic.")]
      string OutgoingPorts { get; }

      [Description("Network traffic protocol.")]
      string Protocols { get; }

      /// <summary>
      /// Nullable, so the running state of the services may be unknown.
      /// </summary>
      [Description("Value speciying whether the services for firewall exception are running or not.")]
      Nullable<bool> ServiceRunning { get; }
   }
}
