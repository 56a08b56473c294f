/*
 * Read-only group account exposing a string ID, a description and the ID of its owning server.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface VCGroupAccountImpl : Types.PermissionManagement.VCGroupAccount
   {
      string Id { get; }
      string ServerId { get; }
      string Description { get; }
   }
}
