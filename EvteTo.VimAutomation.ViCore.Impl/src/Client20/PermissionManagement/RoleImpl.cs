/*
 * Role with an integer ID, unlike the string IDs of privileges, plus server ID, privilege list and
 * system flag.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface RoleImpl : Types.PermissionManagement.Role
   {
      string Description { get; }
      bool IsSystem { get; }
      string[] PrivilegeList { get; }
      string ServerId { get; }
      int Id { get; }
      string Name { get; }
   }
}
