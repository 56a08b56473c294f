using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   using System.Collections.Generic;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   /// <summary>
   /// Worker class for retrieving information about FiberChannel and iSCSI HBAs
   /// </summary>
   public class GetVMHostHbaWorker : CmdletWorker
   {
      /// <summary>
      /// An array for limiting the list of results to the specified HBA devices.
      /// </summary>
      private readonly string[] _device;
      /// <summary>
      /// An array for limiting the list of results to HBAs of the specified type.
      /// </summary>
      private readonly HbaType[] _type;

      /// <summary>
      /// Initializes a new instance of the GetVMHostHbaWorker class.
      /// </summary>
      /// <param name="outputSink">Target collection for the worker output.</param>
      /// <param name="connectionId">Id of the media layer connection to be used.</param>
      /// <param name="moList">A list of host MORs for which to retrieve the available HBAs.</param>
      /// <param name="device">An array for limiting the list of results to the specified HBA devices.</param>
      /// <param name="type">An array for limiting the list of results to HBAs of the specified type.</param>
      public GetVMHostHbaWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] device, HbaType[] type)
         : base(outputSink, connectionId, moList)
      {
         _device = device;
         _type = type;
      }

      /// <summary>
      /// The logic part of the worker. The actual work is executed here.
      /// </summary>
      /// <param name="moList">The list of MORs.</param>
      /// <returns>A list of tasks that should be waited to complete by the worker. Could be null or empty list if no task should be waited.</returns>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A null list means no hosts were resolved, so the else branch fetches HBAs from every
         // host on the connection.
         if (moList != null)
         {
            // Each element is cast to VMHostInterop; an element of another type throws
            // InvalidCastException instead of being skipped.
            foreach (VMHostInterop vmhost in moList)
            {
               // Errors are caught per host so that one failing host does not stop the others.
               try
               {
                  var output = Client.StorageService.GetVMHostHba(vmhost, _device, _type);
                  WriteOutput(output, true);
               }
               catch (VimException e)
               {
                  // VimException is reported rather than rethrown, so partial results from the
                  // other hosts are still written.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }
         else
         {
            try
            {
               var output = Client.StorageService.GetVMHostHba(_device, _type);
               WriteOutput(output, true);
            }
            catch (VimException e)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         // Null means there are no tasks to wait for.
         return null;
      }
   }
}
