/*
 * Base privilege contract extended by both PrivilegeGroupImpl and PrivilegeItemImpl: string ID,
 * name, description and owning server ID.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface PrivilegeImpl : Types.PermissionManagement.Privilege
   {
      string Description { get; }
      string ServerId { get; }
      string Id { get; }
      string Name { get; }
   }
}
