using System;
using System.Collections.Generic;
using System.Collections;

using System.Text.RegularExpressions;
using System.Threading;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Task;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using Task = EvteTo.VimAutomation.Cloud.Views.Task;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Tasks
{
   /// <summary>
   /// CI task interface provider to be registered with the core service
   /// </summary>
   internal class CiTaskServiceProviderImpl : CITaskServiceProvider, TaskCoreServiceProvider
   {
      #region Singleton Class Implementation

      /// <summary>
      /// The lock object to protect the instance;
      /// </summary>
      private static object _lock = new object();

      /// <summary>
      /// The singleton instance of this class
      /// </summary>
      private static CiTaskServiceProviderImpl _instance;

      /// <summary>
      /// Get the singleton instance of this class
      /// </summary>
      internal static CiTaskServiceProviderImpl Instance
      {
         get
         {
            // The lock makes sure only one instance is ever created, even with concurrent first
            // access. Every later call also takes the lock.
            lock (_lock)
            {
               if (_instance == null)
               {
                  _instance = new CiTaskServiceProviderImpl();
               }
               return _instance;
            }
         }
      }
      #endregion

      private class OrgTaskGetter : BaseCIGetter<TaskInterop, QueryResultTaskRecord, Task>
      {
         public OrgTaskGetter(RetrievalStrategy<QueryResultTaskRecord, Task> retrievalStrategy, CIClientImpl client)
            : base(retrievalStrategy, client)
         { }

         protected override bool CheckClientSideFilter(CIObjectData<QueryResultTaskRecord, Task> data)
         {
            return true;
         }

         protected override TaskInterop ConstructResult(CIObjectData<QueryResultTaskRecord, Task> data)
         {
            // A record may arrive without its full view object. In that case a partial task is
            // built from the query record alone.
            if (data.ViewObject != null) {
               // create the fully initialized view object
               return new CITaskImpl(data.ViewObject, Client);
            } else {
               // just populate what we have
               return GetTaskByRecord(Client, data.Record);
            }
         }
      }


      private class ProviderTaskGetter : BaseCIGetter<TaskInterop, QueryResultAdminTaskRecord, Task>
      {
         public ProviderTaskGetter(RetrievalStrategy<QueryResultAdminTaskRecord, Task> retrievalStrategy, CIClientImpl client)
            : base(retrievalStrategy, client)
         { }

         protected override bool CheckClientSideFilter(CIObjectData<QueryResultAdminTaskRecord, Task> data)
         {
            return true;
         }

         protected override TaskInterop ConstructResult(CIObjectData<QueryResultAdminTaskRecord, Task> data)
         {
            if (data.ViewObject != null) {
               // create the fully initialized view object
               return new CITaskImpl(data.ViewObject, Client);
            } else {
               // just populate what we have
               return GetTaskByRecord(Client, data.Record);
            }
         }
      }

      /// <summary>
      /// The task converter delegate signature
      /// </summary>
      /// <param name="task">The task object</param>
      /// <param name="taskInfo">The task info</param>
      /// <param name="convertedResult">The converted result</param>
      /// <returns></returns>
      public delegate bool CITaskResultConverterDelegate(CITaskImpl task, Task taskInfo, out object convertedResult);

      /// <summary>
      /// A list of converter delegates for convert the task results
      /// </summary>
      private List<CITaskResultConverterDelegate> _taskConverterList = new List<CITaskResultConverterDelegate>();

      /// <summary>
      ///  Private constructor for the class
      /// </summary>
      private CiTaskServiceProviderImpl()
      {
         // The built-in converter is registered first, so it is tried last.
         AddTaskResultConverter(TaskResultConverter.TryConvert);
      }

      #region ICloudTaskService Members

      /// <summary>
      ///   Gets the list of tasks to be used by core services
      /// </summary>
      /// <param name = "uids">The task uids</param>
      /// <param name = "connectionUids">The list of server connection uids</param>
      /// <returns></returns>
      public IEnumerable<TaskInterop> GetTaskList(IEnumerable<string> uids, IEnumerable<string> connectionUids)
      {
         List<string> connectionUidList = new List<string>(connectionUids);
         // A null uids means no filter, so all tasks are fetched. An empty list is different: it
         // is kept, and below it leads to no fetch at all.
         List<string> uidList = uids == null ? null : new List<string>(uids);

         // The loop runs over the given connections, each one on its own. A failing connection is
         // reported and skipped, and the tasks from the others are still returned. The method is
         // an iterator, so none of this runs until the caller enumerates it.
         foreach (string connectionUid in connectionUidList)
         {
            IEnumerable<TaskInterop> resultForClient;
            try {
               // Task service only supports task on CIServer
               if(DistinguishedName.GetRdnKey(connectionUid) != DistinguishedName.RDN_KEY_CISERVER) {
                  continue;
               }
               resultForClient = GetTasksForClient(connectionUid, uidList);
            }
            catch (VimException vimException) {
               // report each error individually
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               continue;
            }

            foreach (TaskInterop task in resultForClient) {
               yield return task;
            }
         }

      }

      private IEnumerable<TaskInterop> GetTasksForClient(string connectionUid, IList<string> uidList)
      {
         // find the client
         CIClientImpl client = CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(connectionUid) as CIClientImpl;
         if (client == null) {
            throw new VimException("CloudImpl_CITaskServiceProviderImpl_GetTaskList_MissingServer", ErrorCategory.InvalidOperation, string.Format(Strings.CloudImpl_CITaskServiceProviderImpl_GetTaskList_MissingServer, connectionUid), VimExceptionSeverity.SevereError, null, null, null, null);
         }

         // make sure the client is connected
         client.ConnectivityService.AssertIsConnected();

         IEnumerable<TaskInterop> taskList;

         // Only uids that belong to this connection and have a task RDN key are kept. If none
         // match, an empty list is returned instead of querying, because an empty id list would
         // otherwise fall through to the fetch-all strategy in GetServerTask.
         if (uidList == null) {
            // fetch all tasks
            taskList = GetServerTask(client, null);
         } else {
            // create client-side filter
            // only requested ids whose uid matches task in this client are included in the filter
            List<string> taskIdList = new List<string>();
            foreach (string uid in uidList) {
               if (DistinguishedName.IsOnConnection(uid, DistinguishedName.GetRdnKey(connectionUid), DistinguishedName.GetRdnValue(connectionUid))) {
                  string taskKey = DistinguishedName.GetRdnKey(uid);
                  if (taskKey == "CITask") {
                     string id = DistinguishedName.GetRdnValue(uid);
                     taskIdList.Add(id);
                  }
               }
            }
            // only do fetch when task id list is not empty
            if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(taskIdList)) {
               taskList = GetServerTask(client, taskIdList);
            } else {
               taskList = new List<TaskInterop>();
            }
         }
         return taskList;
      }


      private IEnumerable<TaskInterop> GetServerTask(CIClientImpl client, IList<string> ids)
      {
         Getter<TaskInterop> getter;
         
         //Get the current user type to decide what queries 
         //to use
         bool isProvider = (client.ConnectivityService.CIUserType == CIUserType.CloudAdmin);
         
         //Query differently depending on user type
         if (isProvider)
         {
            //Provider user
            //Use a query without OrganizationName and CreatedByName
            //since that view does not support/provide it
            RetrievalStrategy<QueryResultAdminTaskRecord, Task> retrievalStrategy;
            // A null or empty id list fetches every task record visible to the user.
            if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(ids))
            {
               retrievalStrategy =
                  client.QueryService.CreateAllRecordsRetrievalStrategy<QueryResultAdminTaskRecord, Task>(null);
            }
            else
            {
               retrievalStrategy =
                  new RetrievalByIdStrategy<QueryResultAdminTaskRecord, Task>(ids, client, null);
            }
            
            getter = new ProviderTaskGetter(retrievalStrategy, client);
         }
         else
         {
            //Tenant query
            RetrievalStrategy<QueryResultTaskRecord, Task> retrievalStrategy;
            if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(ids))
            {
               retrievalStrategy =
                  client.QueryService.CreateAllRecordsRetrievalStrategy<QueryResultTaskRecord, Task>(null);
            }
            else
            {
               retrievalStrategy =
                  new RetrievalByIdStrategy<QueryResultTaskRecord, Task>(ids, client, null);
            }
            
            getter = new OrgTaskGetter(retrievalStrategy, client);
         }

         return getter.GetObjects();
      }

      private static TaskInterop GetTaskByRecord(CIClientImpl client, QueryResultAdminTaskRecord record)
      {
         // convert the value
         TaskState status = EnumConvertionUtil.ConvertToTaskStatus(record.Status);
         string id = record.Id;
         string name = record.Name;
         CIClientImpl viClient = client;
         TaskState taskState = status;
         // A missing start or end date falls back to the current local time, so a task still
         // running gets a provisional end time.
         DateTime startTime = record.StartDate ?? DateTime.Now;
         DateTime endTime = record.EndDate ?? DateTime.Now;

         return new CITaskImpl(id, name, viClient, taskState, startTime, endTime);
      }

      private static TaskInterop GetTaskByRecord(CIClientImpl client, QueryResultTaskRecord record)
      {
         // convert the value
         TaskState status = EnumConvertionUtil.ConvertToTaskStatus(record.Status);
         string id = record.Id;
         string name = record.Name;
         CIClientImpl viClient = client;
         TaskState taskState = status;
         DateTime startTime = record.StartDate ?? DateTime.Now;
         DateTime endTime = record.EndDate ?? DateTime.Now;

         return new CITaskImpl(id, name, viClient, taskState, startTime, endTime);
      }

      /// <summary>
      /// Constructor a CITask by id and client
      /// </summary>
      /// <param name="id"></param>
      /// <param name="client"></param>
      /// <returns></returns>
      internal static CITaskImpl GetFullyInitializedTask(String id, CIClientImpl client)
      {
         CITaskImpl viewObject;
         
         //Get the current user type to decide what queries 
         //to use
         bool isProvider = (client.ConnectivityService.CIUserType == CIUserType.CloudAdmin);

         if (isProvider)
         {
            RetrievalStrategy<QueryResultAdminTaskRecord, Task> retrievalStrategy = new RetrievalByIdStrategy<QueryResultAdminTaskRecord, Task>(new[] { id }, client, null);
            IEnumerable<CIObjectData<QueryResultAdminTaskRecord, Task>> all = retrievalStrategy.GetEntites();
            // get the first one
            CIObjectData<QueryResultAdminTaskRecord, Task> first = EvteTo.VimAutomation.Cloud.Util10.CommonUtil.First(all);

            // create the fully initialized view object
            viewObject = new CITaskImpl(first.ViewObject, client);
         }
         else
         {
            RetrievalStrategy<QueryResultTaskRecord, Task> retrievalStrategy = new RetrievalByIdStrategy<QueryResultTaskRecord, Task>(new[] { id }, client, null);
            IEnumerable<CIObjectData<QueryResultTaskRecord, Task>> all = retrievalStrategy.GetEntites();
            // get the first one
            CIObjectData<QueryResultTaskRecord, Task> first = EvteTo.VimAutomation.Cloud.Util10.CommonUtil.First(all);

            // create the fully initialized view object
            viewObject = new CITaskImpl(first.ViewObject, client);
         }

         return viewObject;
      }

      /// <summary>
      /// Create and register a CITask by according to its corresponding view
      /// </summary>
      /// <param name="view"></param>
      /// <param name="client"></param>
      /// <returns></returns>
      internal static CITaskImpl CreateTaskByView(Task view, CIClientImpl client)
      {
         CITaskImpl task = new CITaskImpl(view, client);
         // enlist this task with the standard task service
         CoreServiceFactory.CoreService.TaskService.AssociateTaskWithProvider(task, Instance);
         return task;
      }

      #endregion

      #region ICloudTaskDispatcher Members

      /// <summary>
      ///  Begin a task poll session
      /// </summary>
      /// <param name="taskList"></param>
      public void BeginTaskCompletionPoll(List<TaskInterop> taskList)
      {
         // do nothing
      }

      /// <summary>
      /// End a poll session
      /// </summary>
      public void EndTaskCompletionPoll()
      {
         // do nothing
      }

      /// <summary>
      ///  Poll the status of remaining tasks
      /// </summary>
      /// <param name="remainingTaskList"></param>
      /// <param name="completedTaskList"></param>
      /// <param name="progressCallback"></param>
      public void CheckTaskCompletion(List<TaskInterop> remainingTaskList, out List<TaskInterop> completedTaskList, ProgressCallback progressCallback)
      {
         completedTaskList = new List<TaskInterop>();
         List<TaskInterop> failedTaskList = new List<TaskInterop>();

         // The loop casts each element to CITaskImpl, so every task in the list must come from
         // this provider. Any other TaskInterop type throws an InvalidCastException.
         foreach (CITaskImpl task in remainingTaskList) {
            // refresh the tasks
            CITaskImpl refreshedTask;
            try
            {
               // A task that cannot be refreshed, for example because it is gone from the server,
               // is reported and dropped from the remaining list, so polling does not retry it
               // forever. This affects that task only, and the others are still checked.
               refreshedTask = RefreshTask(task);
            }
            catch (Exception exception) {
               CIException vimException = new CIException("CloudImpl_CiTaskServiceProviderImpl_CheckTaskCompletion_MissingTask", ErrorCategory.ObjectNotFound, exception.Message, VimExceptionSeverity.Error, task, exception, null, null);
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               failedTaskList.Add(task);
               continue;
            }

            // this is done
            if (refreshedTask.State == TaskState.Error || refreshedTask.State == TaskState.Success) {
               // The original task object is recorded, not the refreshed one, because the removal
               // below matches on the instances held in remainingTaskList.
               completedTaskList.Add(task);

               // invoke the converter to get the convert result
               ReportCompletedTaskResult(refreshedTask, progressCallback);
            } else {
               // Unfinished tasks report progress with a null result and false, and they stay in
               // the remaining list for the next poll.
               progressCallback(refreshedTask, null, false);
            }
         }

         // remove all the done task from the remaining list
         foreach (TaskInterop task in completedTaskList) {
            remainingTaskList.Remove(task);
         }
         foreach (TaskInterop task in failedTaskList) {
            remainingTaskList.Remove(task);
         }
      }

      /// <summary>
      /// Convert result and report
      /// </summary>
      /// <param name="task"></param>
      /// <param name="progressCallback"></param>
      private void ReportCompletedTaskResult(TaskInterop task, ProgressCallback progressCallback)
      {
         object result;
         // Conversion errors are reported and never thrown. The completion callback still fires
         // with a null result, so a completed task is always reported as done.
         try {
            result = CoreServiceFactory.CoreService.TaskService.ConvertResult(task, null);
         } catch (VimException vimException) {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
            result = null;
         }catch (Exception unveilException) {
            // A non-Vim exception is wrapped so that it carries the task uid and name and the
            // connection it came from.
            VimException vimException = new VimException("CloudImpl_CITaskServiceProvider_ConvertTaskResult_Failed", ErrorCategory.NotSpecified, string.Format(Strings.CloudImpl_CITaskServiceProvider_ConvertTaskResult_Failed, task.Uid, task.Name, unveilException.Message ?? ""), VimExceptionSeverity.SevereError, null, unveilException, null, DistinguishedName.GetConnectionDn(task.Uid));
            CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
            result = null;
         }

         progressCallback(task, result, true);
      }

      /// <summary>
      /// Get the refresh task object
      /// </summary>
      /// <param name="task"></param>
      /// <returns></returns>
      private static CITaskImpl RefreshTask(CITaskImpl task)
      {
         IList<TaskInterop> newTasks = CoreServiceFactory.CoreService.TaskService.GetTaskList(
            new[] { task.Uid }, new[] { DistinguishedName.GetConnectionDn(task.Uid) });

         // Only the first match is used. An empty or null list from the core service is turned
         // into a not-found error for the task id.
         CITaskImpl newTask;
         if (newTasks != null && newTasks.Count > 0) {
            newTask = (CITaskImpl)newTasks[0];
         } else {
            throw new CIEntityNotFoundException(task.Id);
         }
         return newTask;
      }
      #endregion

      #region ICITaskService Members

      /// <summary>
      ///  Get the client given the task object
      /// </summary>
      /// <param name="uid"></param>
      /// <returns></returns>
      private static CIClientImpl GetClientByObjectUid(String uid)
      {
         return (CIClientImpl)(CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(
                 DistinguishedName.GetConnectionDn(uid)));
      }
      
      /// <summary>
      /// Cancel the task
      /// </summary>
      /// <param name="taskInterop"></param>
      public void CancelTask(TaskInterop taskInterop)
      {
         // The client is looked up before the refresh, so its connection id can label every error
         // thrown below.
         CIClientImpl client = GetClientByObjectUid(taskInterop.Uid);
       
         // refresh the state of the task
         CITaskImpl refreshedTask;
         try {
            refreshedTask = RefreshTask((CITaskImpl)taskInterop);
         } catch (Exception exception) {
            throw ExceptionUtil.ConvertException(exception, "CloudImpl_CITaskServiceProvider_CancelTask_Failed", client.ConnectionId);
         }

         // check the status of the task
         if (refreshedTask.State != TaskState.Running && refreshedTask.State != TaskState.Queued) {
            throw new VimException("CloudImpl_CITaskServiceProvider_CancelTask_NotRunning", ErrorCategory.InvalidOperation, Strings.CloudImpl_CITaskServiceProvider_CancelTask_NotRunning, VimExceptionSeverity.SevereError, refreshedTask, null, null, client.ConnectionId);
         }

         // cancel may not be supported in all task
         if (!refreshedTask.IsCancelable) {
            throw new VimException("CloudImpl_CITaskServiceProvider_CancelTask_NotCancellable", ErrorCategory.InvalidOperation, Strings.CloudImpl_CITaskServiceProvider_CancelTask_NotCancellable, VimExceptionSeverity.SevereError, refreshedTask, null, null, client.ConnectionId);
         }

         try {
            refreshedTask.ViewData.Cancel();

            // the cancellation request is honored after a polling
            const int MAX_CANCEL_PROCESSING_WAIT = 3; //in min
            refreshedTask = RefreshTask(refreshedTask);
            // The deadline is taken only after the cancel request and the first refresh, so the
            // total wait can run past three minutes by the time those calls take.
            DateTime endTime = DateTime.Now.AddMinutes(MAX_CANCEL_PROCESSING_WAIT);
            // The loop sleeps before it checks the deadline and refreshes again, so there are at
            // least 700 ms between the first and second refresh. The loop exits only when the task
            // reaches Success or Error. Any other state, Canceled included, keeps it polling until
            // the timeout.
            do {
               const int CANCEL_SLEEP_INTERVAL = 700; //in ms
               Thread.Sleep(CANCEL_SLEEP_INTERVAL);
               // we may not be able to cancel right away. in this case, give it 3 minutes
               if (DateTime.Now > endTime) {
                  throw new VimException("CloudImpl_CITaskServiceProvider_CancelTask_Timed_Out", ErrorCategory.OperationTimeout, Strings.CloudImpl_CITaskServiceProvider_CancelTask_Timed_Out, VimExceptionSeverity.SevereError, refreshedTask, null, null, client.ConnectionId);
               }
               refreshedTask = RefreshTask(refreshedTask);
            } while (refreshedTask.State != TaskState.Success && refreshedTask.State != TaskState.Error);
         } catch (Exception exception) {
            throw ExceptionUtil.ConvertException(exception, "CloudImpl_CITaskServiceProvider_CancelTask_Failed", client.ConnectionId);
         }

      }
      #endregion
      #region ITaskorProvider Members

      /// <summary>
      /// Convert result 
      /// </summary>
      /// <param name="interopTask"></param>
      /// <param name="taskInfo"></param>
      /// <returns></returns>
      public object ConvertResult(TaskInterop interopTask, TaskInfo taskInfo)
      {
         CITaskImpl task = interopTask as CITaskImpl;

         object result = null;
         bool handled = false;

         // the converters are invoked by LIFO order
         for (int i = _taskConverterList.Count - 1; i >= 0; i--) {
            CITaskResultConverterDelegate converter = _taskConverterList[i];
            // Converters run newest first, so one added through AddTaskResultConverter overrides
            // the built-in TaskResultConverter registered in the constructor. The first converter
            // that returns true ends the loop, and the older converters are never asked.
            if (converter(task, task.ViewData, out result)) {

               handled = true;
               // failed task must have vimException as a result
               if (task.State == TaskState.Error && !(result is VimException)) {
                  throw new UnexpectedErrorException(string.Format("The converter for the failed task {0} converted the task result to a type incompatible with VimException", task.Uid));
               }

               break;
            }
         }

         // If no converter claims the task, a successful task yields null. A task in any other
         // state yields an exception built from the server's error, or a generic failure when the
         // server sent no error.
         if (!handled) {
            if (task.State == TaskState.Success) {
               result = null;
            } else {
               if (task.ViewData.Error != null) {
                  result = ExceptionUtil.CreateCiException("CloudImpl_CITaskServiceProvider_ConvertResult_OperationError", DistinguishedName.GetConnectionDn(task.Uid), task.ViewData.Error, null);
               } else {
                  // should not get here for properly failed task, in case we do . . .
                  result = new VimException("CloudImpl_CITaskServiceProvider_ConvertResult_OperationFailed", ErrorCategory.NotSpecified, string.Format(Strings.CloudImpl_CITaskServiceProvider_ConvertResult_OperationFailed, task.ViewData.OperationName,
                     task.ViewData.User.Name, task.ViewData.OperationName), VimExceptionSeverity.SevereError, task, null, null, DistinguishedName.GetConnectionDn(task.Uid));
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Resolve task Locator to the distinguish uid
      /// </summary>
      /// <param name="locatorList"></param>
      /// <param name="connectionUidList"></param>
      /// <returns></returns>
      public IDictionary<string, List<string>> ResolveTaskLocatorToUid(IList<string> locatorList, IList<string> connectionUidList)
      {
         KeyToListMap<string, string> resolveMap = new KeyToListMap<string, string>();
         // handle the null argument
         if (locatorList == null) {
            throw new ArgumentNullException("locatorList");
         }
         if (connectionUidList == null) {
            throw new ArgumentNullException("connectionUidList");
         }

         foreach (String locator in locatorList) {
            // Only bare task URNs are resolved; a locator that is already a distinguished name is
            // skipped, and matching ignores case. Each URN is paired with every CIServer
            // connection given, so one locator can map to several uids.
            if (!DistinguishedName.IsDistinguishedName(locator) &&
               Regex.IsMatch(locator, @"^urn:vcloud:task:.*", RegexOptions.IgnoreCase)) {
               foreach (string connectionUid in connectionUidList) {
                  // task is currently only supported in CIServer
                  if (DistinguishedName.GetRdnKey(connectionUid) == DistinguishedName.RDN_KEY_CISERVER) {
                     String distinguishedName = DistinguishedName.AppendRdn(connectionUid, "CITask", locator);
                     resolveMap.Add(locator, distinguishedName);
                  }
               }
            }
         }
         // A locator that matches no connection has no entry in the returned dictionary.
         return resolveMap.InternalDictionary;
      }
      #endregion


      /// <summary>
      ///  Add a CITask converter
      /// </summary>
      /// <param name="converter"></param>
      public void AddTaskResultConverter(CITaskResultConverterDelegate converter)
      {
         if (converter == null) {
            throw new ArgumentNullException("converter");
         }
         // The same delegate can be added more than once. Remove takes out only the first matching
         // entry.
         _taskConverterList.Add(converter);
      }

      /// <summary>
      /// Remove a converter
      /// </summary>
      /// <param name="converter"></param>
      /// <returns></returns>
      public bool RemoveTaskResultConverter(CITaskResultConverterDelegate converter)
      {
         if (converter == null) {
            throw new ArgumentNullException("converter");
         }
         return _taskConverterList.Remove(converter);
      }
   }
}
