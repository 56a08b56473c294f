/*
 * Manages network routes inside a virtual machine's guest operating system by running guest-side
 * scripts through the VM's tools with the supplied host and guest credentials. Adding a route
 * reads the current routes, rejects an exact duplicate, runs the add script, then reads the routes
 * again and returns the one not in the original list. Changing a route removes it and adds it back
 * with the new netmask or gateway, and re-adds the old values if that add throws. Script output
 * that does not signal success is reported through the core error service.
 */
using System.Security;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmGuestServiceImpl : VmGuestService
   {
      public VMGuestRouteInterop NewVmGuestRoute(VirtualMachineInterop vm, string destination, string netmask, string gateway, string interfac, VixLoginInfoInterop vixLoginInfo)
      {
         var newRoute = default(VMGuestRouteInterop);
         VMGuestRouteInterop[] origRoutes = GetVmGuestRoute(vm, vixLoginInfo);
         // When the guest reports no routes at all, no script runs and the method returns null.
         if (origRoutes != null && origRoutes.Length > 0)
         {
            foreach (var route in origRoutes)
            {
               // A duplicate needs a non-empty netmask and interface on the existing route, and an
               // exact match on destination and gateway.
               if (route.Destination == destination && !string.IsNullOrEmpty(route.Netmask) && route.Netmask == netmask
                  && !string.IsNullOrEmpty(route.Interface) && route.Interface == interfac && route.Gateway == gateway)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                     "Client20_VmHostServiceImpl_NewVmGuestRoute_DuplicateRecord",
                     Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Internal, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                     ResourceHelper.ResourceService, _client.ConnectionId));
                  return null;
               }
            }

            var path = GetScriptPath(vm.Guest.VmUid, "NewVmGuestRoute");

            var args = new[] { destination, netmask, gateway, interfac };
            var res = RunScriptFileInGuest(vm, path, args, vixLoginInfo.HostUser, vixLoginInfo.HostPassword,
                           vixLoginInfo.GuestUser, vixLoginInfo.GuestPassword, vixLoginInfo.ToolsWaitSecs);
            if (res != null)
            {
               // Empty output counts as success, as does any output starting with "ok" in any
               // case, so "OK!" and "ok, added" both pass.
               if ((string)res != "" && !((string)res).ToLower().StartsWith("ok"))
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                     "Client20_VmHostServiceImpl_NewVmGuestRoute_Error",
                     Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Internal, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                     ResourceHelper.ResourceService, _client.ConnectionId, res));
               }
               else
               {
                  // The route list is read again so the added route can be found by difference,
                  // not built from the arguments.
                  var newRoutes = GetVmGuestRoute(vm, vixLoginInfo);

                  foreach (VMGuestRoute r in newRoutes)
                  {
                     var rIterop = (VMGuestRouteInterop)r;
                     bool found = false;
                     foreach (VMGuestRoute o in origRoutes)
                     {
                        if (IsEqualRoute(rIterop, o))
                        {
                           found = true;
                           break;
                        }
                     }
                     // If several routes are new, the last one wins; if none differ, newRoute
                     // stays null.
                     if (!found) newRoute = rIterop;
                  }
               }
            }
         }
         return newRoute;
      }

      public VMGuestRouteInterop SetVmGuestRoute(VMGuestRouteInterop route, string netmask, string gateway, VixLoginInfoInterop vixLoginInfo)
      {
         var newRoute = default(VMGuestRouteInterop);
         // The existing route is removed before the VM lookup and the add, so a failing add leaves
         // the guest without it until the catch block restores it.
         RemoveVmGuestRoute(route, vixLoginInfo);
         // The VM is looked up by the route's VMId and the first result is used.
         VirtualMachineInterop vm = _client.InventoryService.GetVM(new[] {route.VMId}, null, null, null, true, null, null)[0];
         try
         {
            // A null netmask or gateway keeps the route's current value.
            newRoute = NewVmGuestRoute(vm, route.Destination, netmask == null ? route.Netmask : netmask, gateway == null ? route.Gateway : gateway, route.Interface, vixLoginInfo);
         }
         catch
         {
            // The original route is re-added with its old values before the exception is rethrown,
            // and the result of that call is discarded.
            NewVmGuestRoute(vm, route.Destination, route.Netmask, route.Gateway, route.Interface, vixLoginInfo);
            throw;
         }
         return newRoute;
      }

      public void RemoveVmGuestRoute(VMGuestRouteInterop route, VixLoginInfoInterop vixLoginInfo)
      {
         VirtualMachineInterop vm = _client.InventoryService.GetVM(new[] {route.VMId}, null, null, null, true, null, null)[0];

         var path = GetScriptPathByVmGuest((VMGuestInterop)(object)vm.Guest, "RemoveVmGuestRoute");

         // A gateway of "*" is passed to the script as two single quotes, and Persistent becomes
         // "true" or "false".
         var args = new[] { route.Destination, route.Netmask, route.Gateway == "*" ? "''" : route.Gateway, route.Interface, route.Persistent.ToString().ToLower() };
         var res = RunScriptFileInGuest(vm, path, args, vixLoginInfo.HostUser, vixLoginInfo.HostPassword,
                        vixLoginInfo.GuestUser, vixLoginInfo.GuestPassword, vixLoginInfo.ToolsWaitSecs);
         // Output is trimmed and must equal "OK!" exactly (case matters here, unlike in the add
         // path); empty or null output is treated as success.
         if (res != null && !((string)res).Trim().Equals("OK!") && (string)res != "")
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_RemoveVmGuestRoute_Error",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Internal, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService, _client.ConnectionId, res));
         }
      }

      /// <summary>
      /// Persistent is not compared, so two routes differing only in that flag count as equal.
      /// </summary>
      private bool IsEqualRoute(VMGuestRoute a, VMGuestRoute b)
      {
         bool eq = true;

         if (a.Destination != b.Destination || a.Gateway != b.Gateway || a.Interface != b.Interface || 
            a.Netmask != b.Netmask || a.VMId != b.VMId)
         {
            eq = false;
         }

         return eq;
      }
   }
}
