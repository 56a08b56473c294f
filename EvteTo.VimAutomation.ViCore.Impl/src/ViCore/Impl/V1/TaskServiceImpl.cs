using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// The server tasks of one client: get a task by its Uid or description id, wait for it, stop
   /// it. Waiting and stopping go through the core task service and its ViCore provider.
   /// </summary>
   public class TaskServiceImpl : Interop.V1.Service.TaskService
   {
      private readonly VimClient _client;

      public TaskServiceImpl(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// The task with the given Uid (".../Task=task-id/"); the provider, when given, makes the
      /// task's CmdletTaskInfo.
      /// </summary>
      public TaskInterop GetTaskById(string taskUid, CmdletTaskInfoProvider cmdletTaskInfoProvider = null)
      {
         var moRef = InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(taskUid, "Task"));
         var task = _client.MoService.GetMoByMoRef<TaskInterop>(moRef);
         if (task != null && cmdletTaskInfoProvider != null)
         {
            task.CmdletTaskInfo = cmdletTaskInfoProvider((EvteTo.VimAutomation.Sdk.Types.V1.Task)task);
         }
         return task;
      }

      /// <summary>
      /// The task with the given Uid, carrying the given CmdletTaskInfo. Generic so that a null
      /// second argument picks the provider overload.
      /// </summary>
      public TaskInterop GetTaskById<T>(string taskUid, T cmdletTaskInfo) where T : CmdletTaskInfo
      {
         return GetTaskById(taskUid, task => cmdletTaskInfo);
      }

      /// <summary>
      /// The latest of the server's recent tasks with the given description id (on the given
      /// entity when entityId is not null); null when there is none.
      /// </summary>
      public TaskInterop GetTaskByDescriptionId(string entityId, string descriptionId)
      {
         return CoreServiceFactory.CoreService.TaskService.GetTaskList(null, new[] { _client.ConnectionId })
            .OfType<TaskImpl>()
            .Where(task => (entityId == null || task.ObjectId == entityId) &&
                           ((EvteTo.Vim.Task)task.ExtensionData).Info.DescriptionId == descriptionId)
            .OrderBy(task => task.StartTime)
            .LastOrDefault();
      }

      public void WaitForTask(TaskInterop task, ProgressCallback progressCallback)
      {
         CoreServiceFactory.CoreService.TaskService.WaitForTask(task, progressCallback);
      }

      /// <summary>
      /// Cancels a running task on the server and returns when it has stopped.
      /// </summary>
      public void StopTask(TaskInterop task)
      {
         CoreServiceFactory.CoreService.TaskService.CancelTask(task);
      }
   }
}
