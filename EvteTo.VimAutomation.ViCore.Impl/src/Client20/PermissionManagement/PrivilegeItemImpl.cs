/*
 * Privilege item that extends PrivilegeImpl with a parent group ID and an applied-on-parent flag.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface PrivilegeItemImpl : Types.PermissionManagement.PrivilegeItem, PrivilegeImpl
   {
      bool AppliedOnParent { get; }
      string ParentGroupId { get; }
   }
}
