using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Turns task locators (bare names such as "Task-12") into task Uids on the given connections.
   /// </summary>
   public interface TaskLocatorResolver
   {
      IDictionary<string, List<string>> ResolveTaskLocatorToUid(IList<string> locatorList, IList<string> connectionUidList);
   }

   /// <summary>
   /// Waits for, lists, cancels and converts tasks through the task providers of the components:
   /// tasks running in this process have their own provider, and the ViCore provider serves every
   /// other task not associated with another provider.
   /// </summary>
   public class TaskCoreService
   {
      private const int PollIntervalMs = 200;

      private TaskCoreServiceProvider _viCoreTaskServiceProvider;
      private readonly Dictionary<string, TaskCoreServiceProvider> _taskProviders = new Dictionary<string, TaskCoreServiceProvider>();
      private readonly List<TaskCoreServiceProvider> _providers = new List<TaskCoreServiceProvider>();

      public TaskCoreServiceProvider ViCoreTaskServiceProvider
      {
         get { return _viCoreTaskServiceProvider; }
         set
         {
            _viCoreTaskServiceProvider = value;
            AddProvider(value);
         }
      }

      /// <summary>
      /// Makes the provider serve the task (and be asked for tasks by Uid).
      /// </summary>
      public void AssociateTaskWithProvider(TaskInterop task, TaskCoreServiceProvider provider)
      {
         lock (_taskProviders)
         {
            _taskProviders[task.Uid] = provider;
         }
         AddProvider(provider);
      }

      public void WaitForTask(TaskInterop task, ProgressCallback progressCallback = null)
      {
         WaitForTask(new[] { task }, progressCallback);
      }

      /// <summary>
      /// Blocks until every task has completed. The providers report progress and each completion
      /// (with its result) through the callback.
      /// </summary>
      public void WaitForTask(IEnumerable<TaskInterop> tasks, ProgressCallback progressCallback = null)
      {
         // Without a callback nothing is reported.
         progressCallback = progressCallback ?? delegate { };
         Dictionary<TaskCoreServiceProvider, List<TaskInterop>> remaining = new Dictionary<TaskCoreServiceProvider, List<TaskInterop>>();
         foreach (TaskInterop task in tasks)
         {
            if (task == null)
            {
               continue;
            }
            TaskCoreServiceProvider provider = GetProvider(task);
            List<TaskInterop> list;
            if (!remaining.TryGetValue(provider, out list))
            {
               list = new List<TaskInterop>();
               remaining.Add(provider, list);
            }
            list.Add(task);
         }
         List<TaskCoreServiceProvider> started = new List<TaskCoreServiceProvider>();
         try
         {
            foreach (KeyValuePair<TaskCoreServiceProvider, List<TaskInterop>> pair in remaining)
            {
               pair.Key.BeginTaskCompletionPoll(new List<TaskInterop>(pair.Value));
               started.Add(pair.Key);
            }
            while (remaining.Values.Any(list => list.Count > 0))
            {
               bool anyCompleted = false;
               foreach (KeyValuePair<TaskCoreServiceProvider, List<TaskInterop>> pair in remaining)
               {
                  if (pair.Value.Count == 0)
                  {
                     continue;
                  }
                  List<TaskInterop> completed;
                  pair.Key.CheckTaskCompletion(pair.Value, out completed, progressCallback);
                  if (completed != null && completed.Count > 0)
                  {
                     anyCompleted = true;
                     foreach (TaskInterop task in completed)
                     {
                        pair.Value.RemoveAll(t => t.Uid == task.Uid);
                     }
                  }
               }
               if (!anyCompleted && remaining.Values.Any(list => list.Count > 0))
               {
                  Thread.Sleep(PollIntervalMs);
               }
            }
         }
         finally
         {
            foreach (TaskCoreServiceProvider provider in started)
            {
               provider.EndTaskCompletionPoll();
            }
         }
      }

      /// <summary>
      /// The tasks with the given Uids (all tasks when uidList is null) on the given connections.
      /// </summary>
      public IList<TaskInterop> GetTaskList(IEnumerable<string> uidList, IEnumerable<string> connectionUidList)
      {
         List<TaskInterop> result = new List<TaskInterop>();
         List<string> uids = uidList != null ? uidList.ToList() : null;
         List<string> connectionUids = connectionUidList != null ? connectionUidList.ToList() : new List<string>();
         foreach (TaskCoreServiceProvider provider in GetProviders())
         {
            IEnumerable<TaskInterop> tasks = provider.GetTaskList(uids, connectionUids);
            if (tasks != null)
            {
               result.AddRange(tasks);
            }
         }
         return result;
      }

      /// <summary>
      /// The tasks found by the locators (Uids or names such as "Task-12"; all tasks when locators is
      /// null) on the given connections, each with the locator that found it.
      /// </summary>
      public IEnumerable<TracedTask> GetTasksByLocators(IList<string> locators, IList<string> connectionUidList)
      {
         List<TracedTask> result = new List<TracedTask>();
         if (locators == null)
         {
            foreach (TaskInterop task in GetTaskList(null, connectionUidList))
            {
               result.Add(new TracedTaskImpl(task, null));
            }
            return result;
         }
         foreach (string locator in locators)
         {
            List<string> uids = new List<string>();
            if (DistinguishedName.IsDistinguishedName(locator))
            {
               uids.Add(locator);
            }
            else
            {
               foreach (TaskLocatorResolver resolver in GetProviders().OfType<TaskLocatorResolver>())
               {
                  IDictionary<string, List<string>> resolved = resolver.ResolveTaskLocatorToUid(new[] { locator }, connectionUidList);
                  List<string> found;
                  if (resolved != null && resolved.TryGetValue(locator, out found))
                  {
                     uids.AddRange(found);
                  }
               }
            }
            if (uids.Count > 0)
            {
               foreach (TaskInterop task in GetTaskList(uids, connectionUidList))
               {
                  result.Add(new TracedTaskImpl(task, locator));
               }
            }
         }
         return result;
      }

      public void CancelTask(TaskInterop task)
      {
         GetProvider(task).CancelTask(task);
      }

      public object ConvertResult(TaskInterop task, TaskInfo taskInfo)
      {
         return GetProvider(task).ConvertResult(task, taskInfo);
      }

      /// <summary>
      /// Registers a provider, so that it is asked for its tasks by Uid and locator even before any of
      /// them has been associated with it.
      /// </summary>
      public void AddProvider(TaskCoreServiceProvider provider)
      {
         if (provider == null)
         {
            return;
         }
         lock (_providers)
         {
            if (!_providers.Contains(provider))
            {
               _providers.Add(provider);
            }
         }
      }

      private List<TaskCoreServiceProvider> GetProviders()
      {
         lock (_providers)
         {
            return new List<TaskCoreServiceProvider>(_providers);
         }
      }

      private TaskCoreServiceProvider GetProvider(TaskInterop task)
      {
         TaskCoreServiceProvider provider;
         lock (_taskProviders)
         {
            if (task.Uid != null && _taskProviders.TryGetValue(task.Uid, out provider))
            {
               return provider;
            }
         }
         if (task is ClientSideTask)
         {
            return ClientSideTaskProvider.Instance;
         }
         if (_viCoreTaskServiceProvider == null)
         {
            throw new InvalidOperationException(string.Format("No task provider serves the task '{0}'.", task.Uid));
         }
         return _viCoreTaskServiceProvider;
      }

      private class TracedTaskImpl : TracedTask
      {
         private readonly TaskInterop _task;
         private readonly string _locator;

         public TracedTaskImpl(TaskInterop task, string locator)
         {
            _task = task;
            _locator = locator;
         }

         public TaskInterop Task { get { return _task; } }

         public string Locator { get { return _locator; } }
      }
   }
}
