using System;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using SdkClientSideTaskImpl = EvteTo.VimAutomation.Sdk.Util10.Task.ClientSideTaskImpl;
using SdkTaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using ViCoreTaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using ClientSideTaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.ClientSideTaskInterop;

namespace EvteTo.VimAutomation.ViCore.Util10.Task
{
   /// <summary>
   /// A ViCore task that runs in this process (see the Sdk ClientSideTaskImpl): it waits for an inner
   /// task when given one, which makes the given share of its progress, then runs the callback with
   /// the inner task's result; the callback's return value is the task's result. Derived tasks may
   /// be cancelable.
   /// </summary>
   public class ClientSideTaskImpl : SdkClientSideTaskImpl, ClientSideTaskInterop, SdkTaskInterop
   {
      private readonly SdkTaskInterop _innerTask;
      private readonly double _innerTaskShare;
      private readonly TaskCompletedCallback _callback;

      /// <summary>
      /// A task that is started by Run().
      /// </summary>
      public ClientSideTaskImpl(string name, string description, TaskCompletedCallback callback)
         : this(name, description, null, null, callback)
      {
      }

      protected ClientSideTaskImpl(string name, string description, SdkTaskInterop innerTask, double? innerTaskShare,
         TaskCompletedCallback callback)
         : base(name, description)
      {
         _innerTask = innerTask;
         _innerTaskShare = innerTaskShare ?? 1;
         _callback = callback;
      }

      public CmdletTaskInfo CmdletTaskInfo { get; set; }

      /// <summary>
      /// A task of this process has no server connection.
      /// </summary>
      public VIAutomation Client
      {
         get { return null; }
      }

      public virtual bool IsCancelable
      {
         get { return false; }
      }

      /// <summary>
      /// Asks the task to stop; tasks that are not cancelable ignore it.
      /// </summary>
      public virtual void Cancel()
      {
      }

      /// <summary>
      /// Starts the task on its own thread.
      /// </summary>
      public void Run()
      {
         Start(null, null, Execute);
      }

      /// <summary>
      /// Starts a task that runs the callback (with a null result).
      /// </summary>
      public static ViCoreTaskInterop Run(string name = null, string description = null, TaskCompletedCallback callback = null)
      {
         ClientSideTaskImpl task = new ClientSideTaskImpl(name, description, callback);
         task.Run();
         return task;
      }

      /// <summary>
      /// Starts a task that waits for the inner task (when given), whose progress counts for
      /// innerTaskShare (0..1, all when null) of the task's, and then runs the callback with the
      /// inner task's result. Without a name the task takes the inner task's.
      /// </summary>
      public static ViCoreTaskInterop Run(string name, SdkTaskInterop innerTask, double? innerTaskShare, TaskCompletedCallback callback)
      {
         ClientSideTaskImpl task = new ClientSideTaskImpl(name ?? (innerTask != null ? innerTask.Name : null), innerTask != null ? innerTask.Name : name, innerTask, innerTaskShare, callback);
         task.Run();
         return task;
      }

      private object Execute(ClientSideTask task, object taskResult)
      {
         object innerResult = null;
         if (_innerTask != null)
         {
            CoreServiceFactory.CoreService.TaskService.WaitForTask(_innerTask, (inner, result, completed) =>
            {
               if (completed)
               {
                  innerResult = result;
               }
               else
               {
                  SetPercentComplete((float)(inner.PercentComplete * _innerTaskShare));
               }
            });
            if (innerResult is Exception)
            {
               throw (Exception)innerResult;
            }
            innerResult = innerResult ?? _innerTask.Result;
         }
         return _callback != null ? _callback(task, innerResult) : innerResult;
      }
   }
}
