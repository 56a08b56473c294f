using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using CoreSdk = EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostAvailableTimeZoneWorker : CmdletWorker
   {
      private readonly string[] _name;

      public GetVMHostAvailableTimeZoneWorker(ThreadSafeList outputSink,
                                              string connectionId,
                                              List<VIObjectCoreInterop> moList,
                                              string[] name)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A failure is handled per host, so hosts that come later in the list are still queried.
         foreach (VMHostInterop host in moList)
         {
            try
            {
               // The name filter is applied on the server side for each host; a null filter
               // returns every zone.
               this.WriteOutput(Client.SystemManagementService.GetVMHostAvailableTimeZone(host, _name), true);
            }
            catch (VimException ex)
            {
               // Processing the error here is with the intention that as much
               // of the output as possible is generated, to the extent that the user
               // is enabled to determine the missing descriptive info. An example usage:
               // Get-VMHostAvailableTimeZone <not all the options missing> -Server `*` | Where {$_.Description -eq `"UTC`"}

               // An additional reason is that if null/zero length array is passed to the lookup,
               // an error "Response too large to return" is returned
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }
         return null;
      }
   }
}
