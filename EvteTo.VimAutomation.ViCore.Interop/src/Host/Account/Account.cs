/*
 * Host user and group accounts are both HostAccountInterop and the matching VI account interface.
 * Either one can therefore be passed as a host account or as a VI account.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account
{
   public interface HostAccountInterop : HostAccount
   {
   }

   /// <summary>
   /// PermissionManagement resolves relative to the enclosing Interop.V1 namespace, so it names the
   /// interop permission namespace.
   /// </summary>
   public interface HostGroupAccountInterop : HostGroupAccount, VIObjectCoreInterop, HostAccountInterop, PermissionManagement.VIGroupAccountInterop
   {
   }

   public interface HostUserAccountInterop : HostUserAccount, VIObjectCoreInterop, HostAccountInterop, PermissionManagement.VIUserAccountInterop
   {
   }
}
