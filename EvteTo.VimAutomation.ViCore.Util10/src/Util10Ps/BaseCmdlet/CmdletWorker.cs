using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using SdkCmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using SdkTaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using SdkVIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// The work of a ViCore cmdlet on one connection: DoWork gets the client of the connection and
   /// the input objects on it.
   /// </summary>
   public abstract class CmdletWorker : SdkCmdletWorker
   {
      private VIAutomation _client;

      protected CmdletWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList == null ? null : moList.Cast<SdkVIObjectCoreInterop>().ToList())
      {
      }

      /// <summary>
      /// The client of the worker's connection.
      /// </summary>
      protected VIAutomation Client
      {
         get
         {
            if (_client == null && ConnectionId != null)
            {
               _client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(ConnectionId);
            }
            return _client;
         }
      }

      protected override List<SdkTaskInterop> DoWork(List<SdkVIObjectCoreInterop> moList)
      {
         List<TaskInterop> tasks = DoWork(Client, moList == null ? null : moList.Cast<VIObjectCoreInterop>().ToList());
         return tasks == null ? null : tasks.Cast<SdkTaskInterop>().ToList();
      }

      protected virtual List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         return DoWork(moList);
      }

      /// <summary>
      /// The work on the objects; a worker that writes its output returns no tasks.
      /// </summary>
      protected virtual List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         return null;
      }
   }
}
