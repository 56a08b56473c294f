/*
 * Privilege group that adds to PrivilegeImpl a string array listing the privileges it holds.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface PrivilegeGroupImpl : Types.PermissionManagement.PrivilegeGroup, PrivilegeImpl
   {
      string[] PrivilegeList { get; }
   }
}
