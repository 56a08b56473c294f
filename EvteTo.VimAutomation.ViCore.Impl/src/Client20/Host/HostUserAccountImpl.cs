/*
 * Read-only host user account with its group memberships, identifiers for the account and its
 * server, a description and whether shell access is enabled.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface HostUserAccountImpl : EvteTo.VimAutomation.Types.Host.HostUserAccount
   {
      [Description("Groups of which the user is a member.")]
      string[] Groups { get; }
      string Id { get; }
      string ServerId { get; }
      string Description { get;}
      bool ShellAccessEnabled { get;}
   }
}
