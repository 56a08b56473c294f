/*
 * Read-only user account with the same shape as VCGroupAccountImpl: string ID, description and
 * owning server ID.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface VCUserAccountImpl : Types.PermissionManagement.VCUserAccount
   {
      string Id { get; }
      string ServerId { get; }
      string Description { get; }
   }
}
