/*
 * Lists the static routes of hosts. When no host list is given, it queries the inventory for hosts
 * in the Connected or Maintenance state. Each host is then checked, and hosts that are not
 * responding or disconnected are reported as errors and skipped. Routes from the system management
 * service go to the output sink, and a failure on one host is reported without stopping the rest.
 */
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostRouteWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      public GetVMHostRouteWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink, string connectionId, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }
      
      protected override System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         if (moList == null)
         {
            // Get all running VMHosts
            InventoryService viService = Client.InventoryService;
            bool withTerminatedChildren = true;
            // Only these two states are requested, so the state check below matters only for a
            // list passed in by the caller.
            VMHostState[] hostStates = new VMHostState[] { VMHostState.Connected, VMHostState.Maintenance };
            moList = viService.GetVMHost(null, null, null, withTerminatedChildren,
               null, hostStates, null, null, null).UpcastList<VMHostInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>();
         }


         // Each element is cast to VMHostInterop, so an entry that is not a host throws an
         // InvalidCastException here.
         foreach (VMHostInterop vmHost in moList)
         {
            if ((vmHost.State == VMHostState.NotResponding) || (vmHost.State == VMHostState.Disconnected))
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  new VimException("Core_GetVMHostRoute_IvalidHostState",
                    ErrorCategory.InvalidData,
                    string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_GetVMHostRoute_IvalidHostState, vmHost.Name),
                    VimExceptionSeverity.Error));
               
               continue;
            }
                        
            try
            {
               WriteOutput(Client.SystemManagementService.GetVMHostRoute(vmHost), true);
            }
            catch (VimException e)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }
         // No tasks are created here; results go out through WriteOutput instead.
         return null;
      }
   }
}
