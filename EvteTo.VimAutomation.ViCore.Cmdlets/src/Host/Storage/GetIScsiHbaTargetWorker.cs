using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   using System.Collections.Generic;
   using System.Linq;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

   /// <summary>
   /// Worker class for retrieving the iSCSI targets from of all available iSCSI host bus adapters.
   /// </summary>
   public class GetIScsiHbaTargetWorker : CmdletWorker
   {
      /// <summary>
      /// An array of strings containing the IP address or DNS name of the iSCSI target server.
      /// </summary>
      private readonly string[] _ipEndPoint;
      /// <summary>
      /// Specifies the type of the iSCSI target.
      /// </summary>
      private readonly IScsiHbaTargetType[] _type;

      /// <summary>
      /// Initializes a new instance of the GetIScsiHbaTargetWorker class.
      /// </summary>
      /// <param name="outputSink">The target collection for the worker output.</param>
      /// <param name="connectionId">The id of the media layer connection to be used.</param>
      /// <param name="moList">A list of iSCSI HBAs for which the worker should retrieve the targets.</param>
      /// <param name="type">Specifying the type of the iSCSI targets.</param>
      /// <param name="ipEndPoint">An array of strings containing the IP addresses and port numbers of the iSCSI target servers.</param>    
   public GetIScsiHbaTargetWorker(ThreadSafeList outputSink, 
         string connectionId, 
         List<VIObjectCoreInterop> moList,
                                      IScsiHbaTargetType[] type,
                                      string[] ipEndPoint)
         : base(outputSink, connectionId, moList)
      {
         _type = type;
         _ipEndPoint = ipEndPoint;
      }


      /// <summary>
      /// The logic part of the worker. The actual work is executed here.
      /// </summary>
      /// <param name="moList">The list of MORs.</param>
      /// <returns>A list of tasks that should be waited to complete by the worker. Could be null or empty list if no task should be waited.</returns>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A null list means no adapters were given, so the else branch asks the storage service
         // for targets across all iSCSI adapters instead of per adapter.
         if (moList != null)
         {
            // Each element is cast to IScsiHbaInterop; a list holding any other object type throws
            // InvalidCastException here rather than being skipped.
            foreach (IScsiHbaInterop iScsiHba in moList)
            {
               // The try sits inside the loop so a failure on one adapter is reported and the
               // remaining adapters are still queried.
               try
               {
                  var output = Client.StorageService.GetIScsiHbaTarget(iScsiHba, _type, _ipEndPoint);
                  WriteOutput(output, true);
               }
               catch (VimException e)
               {
                  // The error is handed to the error service instead of being rethrown, so the
                  // worker goes on and still returns normally.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }
         else
         {
            try
            {
               var output = Client.StorageService.GetIScsiHbaTarget(_type, _ipEndPoint);
               WriteOutput(output, true);
            }
            catch (VimException e)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         // Returning null tells the base worker there are no tasks to wait for, because this
         // worker only reads data.
         return null;
      }
   }
}
