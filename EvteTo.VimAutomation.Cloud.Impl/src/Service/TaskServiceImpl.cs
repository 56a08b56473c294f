using System;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class TaskServiceImpl : BaseServiceImpl, TaskService
   {
      public TaskServiceImpl(CIClientImpl client) : base(client)
      {
      }

      /// <summary>
      /// Throws ArgumentNullException for a null id and CIEntityNotFoundException when no task
      /// matches.
      /// </summary>
      public TaskInterop GetTaskById(string id)
      {
         if (id == null)
         {
            throw new ArgumentNullException("id");
         }
         // Get full ID from CloudTask object of DM
         var fullId = DistinguishedName.AppendRdn(this.Client.ConnectionId, "CITask", id);
         var coreTaskService = CoreServiceFactory.CoreService.TaskService;

         // Get TaskInterop
         var task = coreTaskService.GetTaskList(new[] {fullId}, new[] {this.Client.ConnectionId}).ToList();

         if (task.Count < 1)
         {
            throw new CIEntityNotFoundException(id);
         }

         // Only the first match is returned; the cloud task provider serves it when it is waited on.
         coreTaskService.AssociateTaskWithProvider(task[0], EvteTo.VimAutomation.Cloud.Impl.V1.Tasks.CiTaskServiceProviderImpl.Instance);
         return task[0];
      }
   }
}
