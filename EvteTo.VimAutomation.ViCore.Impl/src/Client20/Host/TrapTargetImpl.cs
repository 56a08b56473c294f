/*
 * One SNMP trap destination: the community string, the receiving host name and the port number.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface TrapTargetImpl : EvteTo.VimAutomation.Types.Host.TrapTarget
   {
      [Description("Target community for this trap.")]
      string Community { get; }

      [Description("Host to send traps to.")]
      string HostName { get; }

      [Description("Post on target host to receive traps on.")]
      int Port { get; }
   }
}
