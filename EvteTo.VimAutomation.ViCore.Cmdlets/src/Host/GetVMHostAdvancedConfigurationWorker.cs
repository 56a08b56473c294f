using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// This class contains the cmdlet logic executed by the STA thread
   /// </summary>
   public class GetVMHostAdvancedConfigurationWorker : CmdletWorker
   {
      private readonly string[] _name;

      public GetVMHostAdvancedConfigurationWorker(ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList,
         string[] name)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Every entry in moList must be a VMHostInterop, or the cast in the foreach throws.
         foreach (VMHostInterop vmHost in moList)
         {
            try
            {
               // One lookup per host, so a failure on one host does not stop the output for the
               // others.
               this.WriteOutput(Client.SystemManagementService.GetVmHostAdvancedConfiguration(((Sdk.Types.V1.VIObject)vmHost).Id, _name));
            }
            catch (VimException ex)
            {
               // Processing the error here is with the intention that as much
               // of the output as possible is generated, to the extent that the user
               // is enabled to determine the missing configuration values. An example usage:
               // Get-VMHostAdvancedConfiguration <not all the options missing> -Server `*` | Where {$_.Count -eq 0}

               // An additional reason is that if null/zero length array is passed to the lookup,
               // an error "Response too large to return" is returned
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }
         // Output is written directly, so no tasks are returned.
         return null;
      }
   }
}
