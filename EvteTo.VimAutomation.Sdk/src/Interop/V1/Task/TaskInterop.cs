using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1.Task
{
   /// <summary>
   /// Interop side of a task (server-side or client-side).
   /// </summary>
   public interface TaskInterop : VIObjectInterop, EvteTo.VimAutomation.Sdk.Types.V1.Task
   {
      TaskState State { get; }

      bool IsCancelable { get; }

      float PercentComplete { get; }

      DateTime StartTime { get; }

      DateTime? FinishTime { get; }

      string ObjectId { get; }

      object Result { get; }
   }

   /// <summary>
   /// A task that runs in this process; errors it reports without stopping are kept in
   /// NonTerminatingErrorList.
   /// </summary>
   public interface ClientSideTask : TaskInterop
   {
      List<Exception> NonTerminatingErrorList { get; }
   }

   /// <summary>
   /// A task found by a locator (id, name or Uid), with the locator it was found by.
   /// </summary>
   public interface TracedTask
   {
      TaskInterop Task { get; }

      string Locator { get; }
   }

   /// <summary>
   /// Server-side information of a finished task, handed to result converters.
   /// </summary>
   public interface TaskInfo
   {
      string Entity { get; }

      object Result { get; }

      /// <summary>
      /// The server's fault of a failed task.
      /// </summary>
      object Error { get; }

      string DescriptionId { get; }

      TaskState State { get; }
   }

   /// <summary>
   /// Name of the cmdlet operation a task belongs to (e.g. "New-Snapshot").
   /// </summary>
   public class CmdletTaskName
   {
      private readonly string _name;

      public CmdletTaskName(string name)
      {
         _name = name;
      }

      public string Name
      {
         get { return _name; }
      }

      public override string ToString()
      {
         return _name;
      }
   }

   /// <summary>
   /// What the cmdlet that started a task needs to know to finish it (e.g. how to convert its result).
   /// </summary>
   public interface CmdletTaskInfo
   {
      CmdletTaskName Name { get; }

      bool IsRequestedAsync { get; }
   }

   /// <summary>
   /// Called when a client-side task's work is done; the return value becomes the task result.
   /// </summary>
   public delegate object TaskCompletedCallback(ClientSideTask task, object taskResult);

   /// <summary>
   /// Called while waiting for tasks: on progress (result null, writeResultToScreen false) and once
   /// on completion with the converted result.
   /// </summary>
   public delegate void ProgressCallback(TaskInterop task, object result, bool writeResultToScreen);

   /// <summary>
   /// Supplies the task services of one kind of server (ViCore, Cloud ...) to the core task service.
   /// </summary>
   public interface TaskCoreServiceProvider
   {
      void BeginTaskCompletionPoll(List<TaskInterop> taskList);

      void EndTaskCompletionPoll();

      void CheckTaskCompletion(List<TaskInterop> remainingTaskList, out List<TaskInterop> completedTaskList,
         ProgressCallback progressCallback);

      IEnumerable<TaskInterop> GetTaskList(IEnumerable<string> uidList, IEnumerable<string> connectionUidList);

      void CancelTask(TaskInterop task);

      object ConvertResult(TaskInterop task, TaskInfo taskInfo);
   }
}
