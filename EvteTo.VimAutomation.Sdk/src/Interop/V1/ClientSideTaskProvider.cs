/*
 * Serves as the task provider for ClientSideTask instances, tasks whose state lives in this
 * process, so it needs no server polling. The Begin and End poll calls do nothing.
 * CheckTaskCompletion splits the remaining tasks by state and reports progress through the
 * callback. For each finished task it sends the collected non-terminating errors to the core
 * ErrorService and passes the callback a result from ConvertResult. ToVimException turns any error
 * into a VimException, for both the error reports and the result of failed tasks.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Task provider of the tasks that run in this process (ClientSideTask): they are done when their
   /// state says so; their non-terminating errors are reported when they complete.
   /// </summary>
   internal class ClientSideTaskProvider : TaskCoreServiceProvider
   {
      /// <summary>
      /// One shared instance; the class keeps no state of its own.
      /// </summary>
      public static readonly ClientSideTaskProvider Instance = new ClientSideTaskProvider();

      public void BeginTaskCompletionPoll(List<TaskInterop> taskList)
      {
      }

      public void EndTaskCompletionPoll()
      {
      }

      public void CheckTaskCompletion(List<TaskInterop> remainingTaskList, out List<TaskInterop> completedTaskList,
         ProgressCallback progressCallback)
      {
         completedTaskList = new List<TaskInterop>();
         foreach (TaskInterop task in remainingTaskList)
         {
            // Success, Error and failed count as finished; every other state keeps the task in the
            // remaining list.
            bool done = task.State == TaskState.Success || task.State == TaskState.Error || task.State == TaskState.failed;
            if (!done)
            {
               if (progressCallback != null)
               {
                  // Unfinished tasks are reported with a null result and false for finished.
                  progressCallback(task, null, false);
               }
               continue;
            }
            completedTaskList.Add(task);
            ClientSideTask clientSideTask = task as ClientSideTask;
            if (clientSideTask != null && clientSideTask.NonTerminatingErrorList != null)
            {
               // Each stored error goes to ErrorService as non-terminating; a plain Exception is
               // first wrapped by ToVimException.
               foreach (Exception error in clientSideTask.NonTerminatingErrorList.ToArray())
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(ToVimException(error, task));
               }
            }
            if (progressCallback != null)
            {
               // Finished tasks are reported after their errors, with ConvertResult's value and
               // true; the TaskInfo argument is null because no server data exists.
               progressCallback(task, ConvertResult(task, null), true);
            }
         }
      }

      public IEnumerable<TaskInterop> GetTaskList(IEnumerable<string> uidList, IEnumerable<string> connectionUidList)
      {
         // Always an empty array: this provider looks up no tasks by uid.
         return new TaskInterop[0];
      }

      public void CancelTask(TaskInterop task)
      {
         // Always throws a non-terminating VimException naming the task; cancellation is not
         // supported for these tasks.
         throw new VimException("Core_ClientSideTask_CancelTask_NotCancelable", ErrorCategory.InvalidOperation,
            string.Format("The task '{0}' cannot be cancelled.", task.Name), VimExceptionSeverity.NonTerminating, task);
      }

      /// <summary>
      /// The task's result, or for a failed task its error.
      /// </summary>
      public object ConvertResult(TaskInterop task, TaskInfo taskInfo)
      {
         // For a successful task the Result is returned unchanged, whatever its type.
         if (task.State == TaskState.Success)
         {
            return task.Result;
         }
         // A ClientSideTaskImpl's stored Error is returned as it is, before Result is looked at.
         Util10.Task.ClientSideTaskImpl impl = task as Util10.Task.ClientSideTaskImpl;
         if (impl != null && impl.Error != null)
         {
            return impl.Error;
         }
         // Otherwise Result is used only if it is an Exception; any other value gives null here,
         // and ToVimException then makes a generic failure.
         Exception error = task.Result as Exception;
         return ToVimException(error, task);
      }

      private static VimException ToVimException(Exception error, TaskInterop task)
      {
         // A VimException passes through unchanged, so it is never wrapped twice.
         VimException vimException = error as VimException;
         if (vimException != null)
         {
            return vimException;
         }
         // With an error, its message is kept and the error becomes the inner exception; with
         // null, the message is "The task '<name>' failed." and there is no inner exception.
         return new VimException("Core_ClientSideTask_Failed", ErrorCategory.OperationFailed,
            error != null ? error.Message : string.Format("The task '{0}' failed.", task.Name),
            VimExceptionSeverity.Error, task, error);
      }
   }
}
