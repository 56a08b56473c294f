using System;
using System.Collections.Generic;
using System.Threading;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10.Task
{
   /// <summary>
   /// A task that runs in this process on its own thread: it optionally waits for an inner (server)
   /// task, then runs the completion callback, whose return value becomes the task's result. An
   /// exception from either makes the task fail with that error; errors reported that do not stop
   /// it are kept in NonTerminatingErrorList.
   /// </summary>
   public class ClientSideTaskImpl : ClientSideTask, EvteTo.VimAutomation.Sdk.Types.V1.Task
   {
      private static int s_lastId;

      private readonly string _id;
      private readonly string _uid;
      private readonly string _name;
      private readonly string _description;
      private readonly DateTime _startTime;
      private readonly List<Exception> _nonTerminatingErrorList = new List<Exception>();
      private TaskState _state = TaskState.Running;
      private float _percentComplete;
      private DateTime? _finishTime;
      private object _result;
      private VimException _error;

      protected ClientSideTaskImpl(string name, string description)
      {
         _id = "ClientSideTask-" + Interlocked.Increment(ref s_lastId);
         _uid = DistinguishedName.AppendRdn(DistinguishedName.LocalRootDn, DistinguishedName.RDN_KEY_TASK, _id);
         _name = name;
         _description = description ?? name;
         _startTime = DateTime.Now;
      }

      /// <summary>
      /// Starts a task that runs the callback (with a null result).
      /// </summary>
      public static TaskInterop Run(string name, string description, TaskCompletedCallback callback)
      {
         ClientSideTaskImpl task = new ClientSideTaskImpl(name, description);
         task.Start(null, null, callback);
         return task;
      }

      /// <summary>
      /// Starts a task that waits for the inner task (when given) and then runs the callback with
      /// the inner task's result (or, without inner task, the argument).
      /// </summary>
      public static TaskInterop Run(string name, TaskInterop innerTask, object argument, TaskCompletedCallback callback)
      {
         ClientSideTaskImpl task = new ClientSideTaskImpl(name, innerTask != null ? innerTask.Name : name);
         task.Start(innerTask, argument, callback);
         return task;
      }

      protected void Start(TaskInterop innerTask, object argument, TaskCompletedCallback callback)
      {
         Thread thread = new Thread(() => Execute(innerTask, argument, callback));
         thread.IsBackground = true;
         thread.Start();
      }

      private void Execute(TaskInterop innerTask, object argument, TaskCompletedCallback callback)
      {
         // Errors reported on this thread that do not stop the task are kept with it; the task
         // service reports them when the task completes.
         CoreServiceFactory.CoreService.ErrorService.PushCallback(new ErrorHandling.CustomErrorCallback(error =>
         {
            if (ErrorService.IsTerminating(error.Severity))
            {
               return false;
            }
            lock (_nonTerminatingErrorList)
            {
               _nonTerminatingErrorList.Add(error);
            }
            return true;
         }));
         try
         {
            object taskResult = argument;
            if (innerTask != null)
            {
               object innerResult = null;
               CoreServiceFactory.CoreService.TaskService.WaitForTask(innerTask, (task, result, completed) =>
               {
                  if (completed)
                  {
                     innerResult = result;
                  }
                  else
                  {
                     SetPercentComplete(task.PercentComplete);
                  }
               });
               if (innerResult is Exception)
               {
                  throw (Exception)innerResult;
               }
               taskResult = innerResult ?? innerTask.Result;
            }
            object finalResult = callback != null ? callback(this, taskResult) : taskResult;
            Complete(TaskState.Success, finalResult, null);
         }
         catch (Exception ex)
         {
            VimException error = ex as VimException ?? new VimException("Core_ClientSideTask_Failed", ErrorCategory.OperationFailed,
               ex.Message, VimExceptionSeverity.Error, _name, ex);
            Complete(TaskState.Error, null, error);
         }
      }

      private void Complete(TaskState state, object result, VimException error)
      {
         lock (this)
         {
            _result = result;
            _error = error;
            _finishTime = DateTime.Now;
            _percentComplete = 100;
            _state = state;
         }
      }

      public void SetPercentComplete(float percentComplete)
      {
         lock (this)
         {
            if (_state == TaskState.Running)
            {
               _percentComplete = Math.Min(99, Math.Max(0, percentComplete));
            }
         }
      }

      /// <summary>
      /// The error the task failed with (null unless State is Error).
      /// </summary>
      public VimException Error
      {
         get { lock (this) { return _error; } }
      }

      public List<Exception> NonTerminatingErrorList
      {
         get { return _nonTerminatingErrorList; }
      }

      public string Id { get { return _id; } }

      public string Uid { get { return _uid; } }

      public string Name { get { return _name; } }

      public string Description { get { return _description; } }

      public TaskState State
      {
         get { lock (this) { return _state; } }
      }

      public bool IsCancelable
      {
         get { return false; }
      }

      public float PercentComplete
      {
         get { lock (this) { return _percentComplete; } }
      }

      public DateTime StartTime { get { return _startTime; } }

      public DateTime? FinishTime
      {
         get { lock (this) { return _finishTime; } }
      }

      public string ObjectId
      {
         get { return null; }
      }

      public object Result
      {
         get { lock (this) { return _result; } }
      }

      public T ConvertToVersion<T>()
      {
         return (T)(object)this;
      }

      public bool IsConvertableTo(Type toType)
      {
         return toType.IsInstanceOfType(this);
      }

      public override string ToString()
      {
         return _name;
      }
   }
}
