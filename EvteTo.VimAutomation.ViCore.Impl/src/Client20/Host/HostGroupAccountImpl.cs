/*
 * Read-only host group account with its member user names, its own identifier and the server
 * identifier.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   public interface HostGroupAccountImpl : EvteTo.VimAutomation.Types.Host.HostGroupAccount
   {
      string[] Users { get; }
      string Id { get; }
      string ServerId { get; }
   }
}
