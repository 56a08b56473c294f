/*
 * Trap target: community string, host name and integer port.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   using V1 = EvteTo.VimAutomation.ViCore.Types.V1;

   public interface TrapTarget
   {
      string Community { get; }

      string HostName { get; }

      int Port { get; }
   }
}
