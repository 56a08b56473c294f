/*
 * Declares the permission interop interfaces. Privilege groups and privilege items both derive
 * from PrivilegeInterop, and user and group accounts both derive from VIAccountInterop.
 * Privileges, roles and permissions also carry extension data.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement
{
   public interface PermissionInterop : Permission, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface PrivilegeGroupInterop : PrivilegeGroup, PrivilegeInterop
   {
   }

   public interface PrivilegeInterop : Privilege, ExtensionData, NamedObjectInterop
   {
   }

   public interface PrivilegeItemInterop : PrivilegeItem, PrivilegeInterop
   {
   }

   public interface RoleInterop : Role, ExtensionData, NamedObjectInterop
   {
   }

   /// <summary>
   /// Parameters typed VIAccountInterop, such as the principal of InventoryService.NewPermission,
   /// accept both user and group accounts.
   /// </summary>
   public interface VIAccountInterop : VIAccount, NamedObjectInterop
   {
   }

   public interface VIGroupAccountInterop : VIAccountInterop, VIGroupAccount
   {
   }

   public interface VIUserAccountInterop : VIUserAccount, VIAccountInterop
   {
   }
}
