using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using SDKTask = EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using RuntimeFault = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.RuntimeFault;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   internal class ViCoreTaskCoreServiceProviderImpl : ViCoreTaskCoreServiceProvider
   {
      public delegate bool TaskResultConverterDelegate(TaskInterop task, SDKTask.TaskInfo taskInfo, out object convertedResult);

      private readonly List<TaskResultConverterDelegate> _taskConverterList = new List<TaskResultConverterDelegate>();

      /// <summary>
      /// Each thread gets its own poll-state map, so concurrent pipelines on different threads
      /// never share poll state. A null map means no poll is active. It is created by
      /// BeginTaskCompletionPoll and cleared by EndTaskCompletionPoll or by a failed filter
      /// creation.
      /// </summary>
      [ThreadStatic]
      private static Dictionary<string, PollState> s_connectionIdToPollStateMap;
      
      public ViCoreTaskCoreServiceProviderImpl()
      {
         // The default converter is registered first. ConvertResult walks the list from the end,
         // so converters added later take precedence over it.
         AddTaskResultConverter(ResultConverter.Convert);
      }

      /// <summary>
      /// Creates a filter polling request for updates on the <paramref name="taskList"/> tasks.
      /// <see cref="EndTaskCompletionPoll"/> must be called to end the polling request.
      /// </summary>
      /// <param name="taskList"></param>
      public void BeginTaskCompletionPoll(List<SDKTask.TaskInterop> taskList)
      {
         // NOTE: expected to be in a state where no poll has began after this method ends
         if (s_connectionIdToPollStateMap != null)
         {
            // A second Begin without an End would overwrite the live map and leak the server-side
            // filters already created.
            throw new InvalidOperationException();
         }
         
         // An empty or null list leaves the map null. A following EndTaskCompletionPoll or
         // CheckTaskCompletion would then fail, so callers must skip those calls when there was
         // nothing to poll.
         if (taskList == null || taskList.Count == 0)
         {
            return;
         }

         s_connectionIdToPollStateMap = new Dictionary<string, PollState>();

         // Tasks are grouped by connection because each server needs its own filter and its own
         // update version.
         var taskClientMap = ClientMapper.GetMosByClient(taskList);

         foreach (var connectionId in taskClientMap.Keys)
         {
            BeginTaskCompletionPollForClient(taskClientMap[connectionId],
                                             (VimClient) ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId));
         }
      }
      
      /// <summary>
      /// Creates an ObjectFilter for the provided tasks and tries to pull their states.
      /// 
      /// Note that if ManagedObjectNotFound is thrown, the missing task is removed from the 
      /// set of polled tasks, then the call is retried until either, the pull succeeds or
      /// the set is empty. The removed tasks are remembered as expired.
      /// </summary>
      /// <param name="taskList"></param>
      /// <param name="client"></param>
      private void BeginTaskCompletionPollForClient(List<SDKTask.TaskInterop> taskList, VimClient client)
      {
         // The helper removes tasks from this copy while it retries. The caller's list is left
         // unchanged.
         var objectSet = CommonUtil.UpcastList<TaskInterop, VIObjectInterop>(MoHelper.ConvertToVersion<TaskInterop>(taskList));

         var requiredAtributesDict = new Dictionary<string, ApiVersion>
         {
            // add reference to basic properties needed by Updatable
            { "info", ApiVersion.Unknown }
         };

         var pollState = new PollState();
         // The state is registered before the filter exists. If every task turns out missing,
         // PollFilterRef stays null, and later steps skip this connection while still reporting
         // its expired tasks.
         s_connectionIdToPollStateMap.Add(client.ConnectionId, pollState);
         
         var success = false;
         var removedTaskUidList = new List<string>();

         do
         {
            try
            {
               // The last argument is false. Its meaning is not shown here, so keep it as it
               // stands.
               pollState.PollFilterRef = client.QueryService.CreateFilter("Task", objectSet, requiredAtributesDict, false);
               success = true;
            }
            catch (ManagedObjectNotFound e)
            {
               // A not-found fault names only one missing object. Each retry therefore removes at
               // most one task. For example, with three missing tasks out of five, the filter is
               // created on the fourth attempt.
               var currentTask = objectSet.Find(obj => obj.Id == e.Obj);

               // If the reported object is not in the set, nothing is removed and the loop retries
               // with the same set. This repeats as long as the server keeps raising the same
               // fault.
               if (currentTask != null)
               {
                  objectSet.Remove(currentTask);
                  removedTaskUidList.Add(currentTask.Uid);
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException)
            {
               // NOTE: in case of any other reason for failure, to preserve the previous exception behaviour, 
               // the state is reset and the exception rethrown.
               s_connectionIdToPollStateMap = null;
               // Clearing the map allows a new Begin afterwards. Filters already created for
               // earlier connections in this poll are not destroyed here.
               throw;
            }
         } while (!success && objectSet.Count > 0);

         // These tasks are reported as not found by the next CheckTaskCompletion, not here.
         pollState.ExpiredTaskUidList = removedTaskUidList.ToArray();
      }

      /// <summary>
      /// Destroys all ObjectFilters created for each client, then resets state.
      /// </summary>
      public void EndTaskCompletionPoll()
      {
         // NOTE: expected to be in a state where the poll has began before this method is called
         if (s_connectionIdToPollStateMap == null)
         {
            // Ending without a matching Begin is rejected. This includes a Begin that returned
            // early for an empty list.
            throw new InvalidOperationException();
         }

         foreach (var connectionId in s_connectionIdToPollStateMap.Keys)
         {
            // A connection whose tasks were all missing has no filter to destroy.
            if (s_connectionIdToPollStateMap[connectionId].PollFilterRef != null)
            {
               var client = (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
               client.QueryService.DestroyFilter(s_connectionIdToPollStateMap[connectionId].PollFilterRef);
            }
         }

         // The map is cleared only after every destroy has succeeded. If a destroy throws, the map
         // stays set and the next Begin on this thread will fail.
         s_connectionIdToPollStateMap = null;
      }

      /// <summary>
      /// Collects all <see cref="ObjectUpdate"/> from a WaitForUpdates call.
      /// Each update on a task object causes the task state to be obtained again.
      /// If the recently updated task has completed, the <paramref name="progressCallback"/> is invoked
      /// which passes the task result to the upper layers of the Cmdlet processing.
      /// </summary>
      /// <param name="remainingTaskList">The tasks that have not been reported completed yet.</param>
      /// <param name="completedTaskList">The tasks that were reported completed in this poll iteration.
      /// Tasks are added to this list as soon as completion has been noted and are expected to be sent
      /// to the ProgressCallback as well.</param>
      /// <param name="progressCallback"></param>
      public void CheckTaskCompletion(List<SDKTask.TaskInterop> remainingTaskList,
                                      out List<SDKTask.TaskInterop> completedTaskList, 
                                      SDKTask.ProgressCallback progressCallback)
      {
         // Stage: Remove expired tasks from the remaining task list (tasks that have expired in a preceding call to BeginTaskCompletionPoll)
         RemoveExpiredTasksFromRemainingTaskList(remainingTaskList);

         // This list is always a new instance, even when nothing completed, so callers get a fresh
         // list for each iteration.
         completedTaskList = new List<SDKTask.TaskInterop>();

         // Stage: Obtain client-clustered task updates and check for completion
         // check the filters for completed tasks
         foreach (var connectionId in s_connectionIdToPollStateMap.Keys)
         {
            var pollState = s_connectionIdToPollStateMap[connectionId];
            // Skipping connections with no remaining tasks avoids blocking in WaitForUpdates on a
            // server that has nothing left to report.
            if (pollState.PollFilterRef != null && HasClientRemainingTasks(connectionId, remainingTaskList))
            {
               var client = (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);

               // The previous version is passed in so that only changes since the last call come
               // back. The first call passes null and receives the full current state.
               var updateSet = client.QueryService.WaitForUpdates(pollState.PollLastCheckVersion);
               // The version is stored before any processing. If a callback throws later, these
               // updates will not be delivered again.
               pollState.PollLastCheckVersion = updateSet.Version;

               if (updateSet.FilterSet != null)
               {
                  foreach (PropertyFilterUpdate filterUpdate in updateSet.FilterSet)
                  {
                     // Stage: Server-level check for missing tasks (i.e. their results are likely unavailable on server and they should not be polled anymore)
                     if (filterUpdate.MissingSet != null)
                     {
                        foreach (MissingObject missingObject in filterUpdate.MissingSet)
                        {
                           var stringId = InteropHelper.ConvertToStringId(missingObject.Obj);
                           // Only the first match is removed, because a task id is unique within a
                           // connection.
                           for (int taskId = 0; taskId < remainingTaskList.Count; taskId++)
                           {
                              if (IsSameTask(remainingTaskList[taskId], stringId, client.ConnectionId))
                              {
                                 // A task removed here is dropped silently. It is neither reported
                                 // as completed nor raised as an error.
                                 remainingTaskList.RemoveAt(taskId);
                                 break;
                              }
                           }
                        }
                     }

                     // Stage: Per-task analysis of the result from a server-level Pull Filter.
                     // For each completed task, we parse the result and trigger the progress callback.
                     // Tasks that have completed are removed from remainingTaskList.
                     if (filterUpdate.ObjectSet != null)
                     {
                        CheckServerSideTaskUpdatesForServer(filterUpdate.ObjectSet, remainingTaskList, completedTaskList,
                                                            client.ConnectionId, progressCallback);
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Skips all connection filters that have tasks that are not in the <paramref name="remainingTaskList"/>.
      /// Such filters have all their tasks complete and there is no reason to redo the pull request, wasting some time.
      /// </summary>
      /// <param name="connectionId"></param>
      /// <param name="remainingTaskList"></param>
      /// <returns></returns>
      private static bool HasClientRemainingTasks(string connectionId, List<SDKTask.TaskInterop> remainingTaskList)
      {
         // This is a linear scan per connection, so the cost is the number of connections times
         // the number of remaining tasks for each check.
         var hasClientTasks = false;
         foreach (SDKTask.TaskInterop task in remainingTaskList)
         {
            // The owning connection is derived from the task Uid, which makes the Uid the link
            // between a task and its filter.
            if (DistinguishedName.GetConnectionDn(task.Uid) == connectionId)
            {
               hasClientTasks = true;
               break;
            }
         }

         return hasClientTasks;
      }

      private void RemoveExpiredTasksFromRemainingTaskList(List<SDKTask.TaskInterop> remainingTaskList)
      {
         foreach (var connectionId in s_connectionIdToPollStateMap.Keys)
         {
            var pollState = s_connectionIdToPollStateMap[connectionId];
            if (pollState.ExpiredTaskUidList != null)
            {
               foreach (var taskUid in pollState.ExpiredTaskUidList)
               {
                  // Expired lists persist for the whole poll. Tasks removed in an earlier
                  // iteration are no longer found here, so each one is reported only once.
                  var taskToRemove = remainingTaskList.Find(obj => obj.Uid == taskUid);

                  if (taskToRemove != null)
                  {
                     remainingTaskList.Remove(taskToRemove);
                     
                     // The missing task is reported as a non-terminating error, so the remaining
                     // tasks keep being polled.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException(
                        "Client20_TaskServiceImpl_CheckTaskCompletion_TaskNotFound",
                        VimException.ErrorCategory.InvalidOperation,
                        null, null, typeof(VimException.VimException),
                        ResourceHelper.ResourceService, null,
                        taskToRemove.Name, taskToRemove.Id));
                  }
               }
            }
         }
      }

      private bool IsSameTask(SDKTask.TaskInterop taskToExamine, string requiredTaskId,
                              string requiredConnectionId)
      {
         // The task id alone is not enough, because the same id can exist on several servers. The
         // connection must match as well.
         return DistinguishedName.GetConnectionDn(taskToExamine.Uid) == requiredConnectionId &&
                taskToExamine.Id == requiredTaskId;
      }

      private void CheckServerSideTaskUpdatesForServer(IEnumerable<ObjectUpdate> objectUpdateList,
                                                       List<SDKTask.TaskInterop> remainingTaskList,
                                                       List<SDKTask.TaskInterop> completedTaskList,
                                                       string connectionId,
                                                       SDKTask.ProgressCallback progressCallback)
      {
         foreach (ObjectUpdate objUpdate in objectUpdateList)
         {
            // Process the ChangeSet on the the Task objects.
            // In this set, we expect any property changes that are related to task updates,
            //    such as task completions (finished, error, cancel) or progress updates (percentage).
            if (objUpdate.ChangeSet != null && objUpdate.Obj.Type == "Task")
            {
               foreach (PropertyChange change in objUpdate.ChangeSet)
               {
                  if (change.Name.Equals("info"))
                  {
                     var ti = ((Vim.TaskInfo) change.Val);
                     // This is compared against the task Id, not the Uid, despite the variable's
                     // name.
                     string taskUid = InteropHelper.ConvertToStringId(objUpdate.Obj);

                     // Only error and success count as final states here. Every other state, such
                     // as queued or running, is treated as a progress update.
                     if (ti.State == TaskInfoState.error || ti.State == TaskInfoState.success)
                     {
                        TaskInterop completedTask = null;

                        for (int taskId = 0; taskId < remainingTaskList.Count; taskId++)
                        {
                           if (IsSameTask(remainingTaskList[taskId], taskUid, connectionId))
                           {
                              // The task moves from remaining to completed before the refresh, so
                              // it counts as completed even if the refresh or conversion fails.
                              completedTask = (TaskInterop)remainingTaskList[taskId];
                              remainingTaskList.RemoveAt(taskId);
                              completedTaskList.Add(completedTask);
                              break;
                           }
                        }

                        // get a more recent version of the task
                        completedTask = RefreshTask(completedTask);

                        if (completedTask != null)
                        {
                           // The conversion uses the TaskInfo from the update. The refreshed task
                           // is passed along only as the callback subject.
                           ReportCompletedTaskResult(ti, completedTask, progressCallback);
                        }
                     }
                     else
                     {
                        TaskInterop changedTask = null;

                        for (int taskId = 0; taskId < remainingTaskList.Count; taskId++)
                        {
                           if (IsSameTask(remainingTaskList[taskId], taskUid, connectionId))
                           {
                              changedTask = (TaskInterop)remainingTaskList[taskId];
                              break;
                           }
                        }

                        // get a more recent version of the task
                        changedTask = RefreshTask(changedTask);

                        if (changedTask != null)
                        {
                           // A null result with false signals progress only. The completed path
                           // passes true together with the converted result.
                           progressCallback(changedTask, null, false);
                        }
                     }
                  }
               }
            }
         }
      }

      private void ReportCompletedTaskResult(Vim.TaskInfo ti, TaskInterop currentTask,
                                             SDKTask.ProgressCallback progressCallback)
      {
         object result;

         // The finished task has changed objects on the server: results read afresh by id must not
         // come from the cache.
         VimClient taskClient = currentTask.Client as VimClient;
         if (taskClient != null)
         {
            taskClient.MoCacheService.ClearCache();
         }

         try
         {
            // This goes through the core task service, so registered converters may run, and any
            // exception they throw is caught below.
            result = CoreServiceFactory.CoreService.TaskService.ConvertResult(currentTask, new TaskInfoImpl(ti));
         }
         catch (Exception e)
         {
            // The Task ConvertResult method might theoretically throw an exception, which is of a type different from VimException.VimException.
            // It that case, we wrap it here to ensure that all other layers that consume the Task Result will be able to handle the wrapper.
            var vimException = e as VimException.VimException;

            if (vimException == null)
            {
               // A non-Vim exception is wrapped so that downstream layers only ever see
               // VimException. The original exception is kept as the inner exception, and the
               // message falls back to an empty string.
               vimException = new VimException.VimException(
                  "ViCore_TaskCoreService_ConvertTaskResult_Failed",
                  VimException.ErrorCategory.NotSpecified,
                  string.Format(Strings.ViCore_TaskCoreService_ConvertTaskResult_Failed,
                     currentTask.Uid,
                     currentTask.Name,
                     e.Message ?? ""),
                  VimException.VimExceptionSeverity.Unexpected,
                  null,
                  e,
                  null,
                  DistinguishedName.GetConnectionDn(currentTask.Uid));
            }

            CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
            // After a failed conversion the callback still fires with a null result. The task is
            // therefore still reported as completed.
            result = null;
         }

         progressCallback(currentTask, result, true);
      }

      private static TaskInterop RefreshTask(TaskInterop currentTask)
      {
         // If the server no longer lists the task, the stale object is returned instead of null.
         TaskInterop newTask = currentTask;

         if (currentTask != null)
         {
            // pull the task directly to get the very latest result 
            var tasks = CoreServiceFactory.CoreService.TaskService.GetTaskList(new[] { currentTask.Uid }, 
                                                                               new[] { DistinguishedName.GetConnectionDn(currentTask.Uid) });
            if (tasks != null && tasks.Count > 0)
            {
               newTask = (TaskInterop)tasks[0];
               // The cmdlet-side info exists only on the local object, so it is copied onto the
               // fresh one.
               newTask.CmdletTaskInfo = currentTask.CmdletTaskInfo;
            }
         }

         return newTask;
      }

      /// <summary>
      /// Retrieves the tasks designated by <paramref name="uidList"/> directly from the server
      /// on which they exist.
      /// </summary>
      /// <param name="uidList"></param>
      /// <param name="connectionUidList"></param>
      /// <returns></returns>
      public IEnumerable<SDKTask.TaskInterop> GetTaskList(IEnumerable<string> uidList,
                                                          IEnumerable<string> connectionUidList)
      {
         var taskList = new List<TaskInterop>();

         foreach (string connectionDn in connectionUidList)
         {
            try
            {
               // Only connection names whose root key is VIServer are queried. Any other
               // connection contributes no tasks.
               if (DistinguishedName.GetRdnKey(connectionDn) != "VIServer")
               {
                  // NOTE: VIServerMode is not supported, because we need Task Id in order to make this request, 
                  // however when renaming a task, the Entity property of PropertySpec is set to "Tasks" host, 
                  // and the old task Id does not get translated to the Id after renaming. Until then, this method
                  // returns an empty task list.
                  continue;
               }

               VimClient client = (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionDn);
               if (client == null)
               {
                  throw new Sdk.Types.V1.ErrorHandling.VimException.ViServerConnectionException("Client20_ViCoreTaskCoreServiceProviderImpl_GetTaskList_MissingServer", VimException.ErrorCategory.InvalidOperation,
                      string.Format(Strings.Client20_ViCoreTaskCoreServiceProviderImpl_GetTaskList_MissingServer, connectionDn), null, null, null, null);
               }

               // Only tasks in the server's recent-task list are retrievable. Older tasks are
               // absent even when their Uid is requested.
               IEnumerable<TaskInterop> taskListForClient = GetTaskListForClient(client);

               // A null uidList returns all recent tasks. An empty one returns none.
               if (uidList != null)
               {
                  foreach (TaskInterop currentTask in taskListForClient)
                  {
                     foreach (string uid in uidList)
                     {
                        if (currentTask.Uid == uid)
                        {
                           taskList.Add(currentTask);
                           break;
                        }
                     }
                  }
               }
               else
               {
                  taskList.AddRange(taskListForClient);
               }
            }
            catch (VimException.VimException e)
            {
               // A failure on one server is reported and the remaining servers are still queried,
               // so the result may be partial.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         return taskList.ToArray();
      }

      private static IEnumerable<TaskInterop> GetTaskListForClient(VimClient client)
      {
         // The connection is checked before querying. Because this is an iterator, the check runs
         // only when enumeration starts.
         client.ConnectivityService.TryVerifyIsConnected();

         var filterSpec = new PropertyFilterSpec();

         var propSpec = new PropertySpec
         {
            PathSet = TaskImpl.ClassInfo.GetPropertiesByApiVersion(ApiVersion.Current),
            Type = TaskImpl.ClassInfo.TypeName
         };
         
         // Skip excludes the TaskManager itself, so only the tasks reached through recentTask are
         // returned.
         var objSpec = new ObjectSpec
         {
            Obj = client.ConnectivityService.ViNetClient.ServiceContent.TaskManager,
            Skip = true
         };
         
         var traverseSpec = new TraversalSpec
         {
            Type = "TaskManager",
            Path = "recentTask"
         };

         objSpec.SelectSet = new SelectionSpec[] { traverseSpec };
         filterSpec.ObjectSet = new[] { objSpec };
         filterSpec.PropSet = new[] { propSpec };

         var result = client.QueryService.RetrieveProperties(new[] { filterSpec });
         if (result != null)
         {
            foreach (ObjectContent objContent in result)
            {
               var propertyBag = new Dictionary<string, object>();
               var dynamicSet = objContent.PropSet;
               if (dynamicSet != null)
               {
                  foreach (DynamicProperty dp in dynamicSet)
                  {
                     propertyBag[dp.Name] = dp.Val;
                  }
               }

               var extensionData = ExtensionDataHelper.GetExtensionDataByObjectContent(client, new[] { objContent });

               // The indexer assumes that extension data exists for every object returned.
               yield return TaskImpl.Create(objContent.Obj, client, propertyBag,
                  extensionData[InteropHelper.ConvertToStringId(objContent.Obj)]);
            } 
         }
      }

      public void CancelTask(SDKTask.TaskInterop task)
      {
         VimClient client = (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(task.Uid));

         // Only running or queued tasks can be stopped. Any other state is rejected before the
         // server is contacted.
         if (task.State != Sdk.Types.V1.TaskState.Running && task.State != Sdk.Types.V1.TaskState.Queued)
            throw ExceptionHelper.CreateClientSideException("Client20_TaskServiceImpl_StopTask_NotRunning",
               VimException.ErrorCategory.InvalidOperation, task, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException), ResourceHelper.ResourceService, client.ConnectionId);

         if (!task.IsCancelable)
            throw ExceptionHelper.CreateClientSideException("Client20_TaskServiceImpl_StopTask_NotCancellable",
               VimException.ErrorCategory.InvalidOperation, task, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException), ResourceHelper.ResourceService, client.ConnectionId);

         try
         {
            EvteTo.Vim.Task taskObj = new EvteTo.Vim.Task(client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(task.Id));
            taskObj.CancelTask();

            // Polling every 0.7 s with a 3-minute limit gives roughly 257 attempts before the
            // timeout.
            int sleepTimeInMilliseconds = 700;
            DateTime sleepUntil = DateTime.Now.AddMinutes(3);

            TaskInterop stoppedTask;
            do
            {
               System.Threading.Thread.Sleep(sleepTimeInMilliseconds);

               // The timeout is checked after sleeping and before querying, so at least one sleep
               // happens even when the task stops immediately.
               if (DateTime.Now > sleepUntil)
               {
                  throw new RuntimeFault("Client20_TaskServiceImpl_StopTask_Sopping_Timed_Out",
                     VimException.ErrorCategory.OperationTimeout,
                     Strings.Client20_TaskServiceImpl_StopTask_Sopping_Timed_Out,
                     VimException.VimExceptionSeverity.Unexpected,
                     task, null, null, client.ConnectionId, null, null, null, null);
               }

               // The cache is cleared so that the next read reflects the server's current state
               // instead of the cached Running state.
               client.MoCacheService.InvalidateCacheByType(typeof(TaskInterop));
               stoppedTask = client.MoService.GetMoByMoRef<TaskInterop>(InteropHelper.ConvertToMoRef(task.Id));
            } while (stoppedTask.State != Sdk.Types.V1.TaskState.Error && stoppedTask.State != Sdk.Types.V1.TaskState.Success);
         }
         catch (Exception e)
         {
            // Every failure, including the timeout fault raised above, goes through the raw server
            // exception converter.
            throw client.ErrorService.ConvertRawServerException("Client20_TaskServiceImpl_StopTask_ViError", e);
         }
      }

      /// <summary>
      /// Converts the task result received by the server to a .NET object. This method might produce an exception converter.
      /// </summary>
      /// <param name="task">The task object, whose result should be converted. This task object is also accessed by the task converters that are called internally.</param>
      /// <param name="taskInfo">The task info from the task.</param>
      /// <returns>If the task has succeeded then this method will return the converted task result. If the task has failed, a VimException will be returned.</returns>
      public object ConvertResult(SDKTask.TaskInterop task,
                                  SDKTask.TaskInfo taskInfo)
      {
         object result = null;
         bool isConverted = false;

         // The loop runs newest first, and the first converter that accepts the task wins.
         for (int converterId = _taskConverterList.Count - 1; converterId >= 0; converterId--)
         {
            var converter = _taskConverterList[converterId];

            if (converter((TaskInterop)task, taskInfo, out result))
            {
               isConverted = true;
               // A failed task must convert to a VimException, because callers treat an error
               // result as a VimException.
               if (task.State == Sdk.Types.V1.TaskState.Error && !(result is VimException.VimException))
               {
                  throw new UnexpectedErrorException(string.Format("The converter for the failed task {0} converted the task result to a type incompatible with VimException", task.Uid));
               }

               break;  
            }
         }

         // If no converter was found to handle the task.
         if (!isConverted)
         {
            // The task object's state decides which branch runs, not taskInfo.State. The two can
            // differ if the task object is older than the info.
            if (task.State == Sdk.Types.V1.TaskState.Success)
            {
               result = taskInfo.Result;
            }
            else
            {
               var fault = (Vim.LocalizedMethodFault)taskInfo.Error;
               var message = string.Format(Strings.Client20_TaskServiceImpl_CheckServerSideTaskUpdates_OperationFailed,
                                           taskInfo.Entity, fault.LocalizedMessage);

               var vimException = new Vim.VimException(message, fault.Fault, null);
               var viError = ((TaskInterop) task).Client.ErrorService.ConvertRawServerException(
                     "Client20_TaskServiceImpl_CheckServerSideTaskUpdates_OperationFailed", vimException);

               // A failure is returned as the result instead of being thrown, which matches the
               // documented contract.
               result = viError;
            }
         }

         return result;
      }
      
      public IDictionary<string, List<string>> ResolveTaskLocatorToUid(IList<string> locatorList,
                                                                       IList<string> connectionUidList)
      {
         var resultMap = new KeyToListMap<string, string>();

         if (locatorList == null)
         {
            throw new ArgumentNullException("locatorList");
         }

         if (connectionUidList == null)
         {
            throw new ArgumentNullException("connectionUidList");
         }

         foreach (var locator in locatorList)
         {
            // Only bare identifiers such as "Task-12" are expanded. Matching is case-insensitive,
            // and full distinguished names are skipped entirely.
            if (!DistinguishedName.IsDistinguishedName(locator) && Regex.IsMatch(locator, @"^[a-zA-Z_0-9]*Task-.*$", RegexOptions.IgnoreCase))
            {
               // Can match multiple tasks, so build a registry to hold them all.
               foreach (var connectionDn in connectionUidList)
               {
                  // One candidate name is built per VIServer connection. The same locator may
                  // therefore map to several task names, and no check is made that any of them
                  // exists.
                  if (DistinguishedName.GetRdnKey(connectionDn) == "VIServer")
                  {
                     var taskDn = DistinguishedName.AppendRdn(connectionDn, "Task", locator);
                     resultMap.Add(locator, taskDn);
                  }
               }
            }
         }
         
         // Locators that do not match produce no entry at all, rather than an empty list.
         return resultMap.InternalDictionary;
      }

      public void AddTaskResultConverter(TaskResultConverterDelegate converter)
      {
         if (converter == null)
         {
            throw new ArgumentNullException("converter");
         }
         // Duplicates are allowed. Remove deletes only the earliest matching registration.
         _taskConverterList.Add(converter);
      }

      public bool RemoveTaskResultConverter(TaskResultConverterDelegate converter)
      {
         if (converter == null)
         {
            throw new ArgumentNullException("converter");
         }
         return _taskConverterList.Remove(converter);
      }

      #region PollState class
      private class PollState
      {
         /// <summary>
         /// Version of the last pull update on the client's ObjectFilter
         /// </summary>
         public string PollLastCheckVersion;
         /// <summary>
         /// Ref to the client's ObjectFilter
         /// </summary>
         public ManagedObjectReference PollFilterRef;
         /// <summary>
         /// Uids of tasks that have expired since the first pull.
         /// </summary>
         public String[] ExpiredTaskUidList;
      }
      #endregion
   }
}
