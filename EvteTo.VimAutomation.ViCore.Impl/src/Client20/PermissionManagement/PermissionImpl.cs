/*
 * Read-only permission that binds an entity ID to a role and a principal, with propagation and
 * group-principal flags.
 */
namespace EvteTo.VimAutomation.Client20.PermissionManagement
{
   using Types = EvteTo.VimAutomation.Types;

   public interface PermissionImpl : Types.PermissionManagement.Permission
   {
      string EntityId { get; }
      string Role { get; }
      string Principal { get; }
      bool Propagate { get; }
      bool IsGroup { get; }
   }
}
