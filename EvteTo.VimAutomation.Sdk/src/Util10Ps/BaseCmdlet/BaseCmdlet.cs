using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Base of the cmdlets that work on server objects. For each pipeline record it resolves the
   /// names given for object parameters, splits the input objects by connection (or takes the
   /// -Server / default connections), runs DoWork (or the worker of a ParallelConnectionExecutor)
   /// per connection, and waits for the tasks returned unless the cmdlet runs async, writing the
   /// tasks' results. Parameter values are restored after each record; EndProcessing (where the
   /// not-found checks run) sees them as the last record left them.
   /// </summary>
   public abstract class BaseCmdlet : ErrorCallbackCmdletBase
   {
      /// <summary>
      /// Writes an error that does not stop the cmdlet.
      /// </summary>
      public delegate void WriteNonTerminatingErrorDelegate(VimException ex);

      protected ObnSelector _obnSelector;
      protected ConnectionDispatchHelper _uidDispatchHelper;

      /// <summary>
      /// Keeps what the cmdlet writes, to report the filter values that matched nothing.
      /// </summary>
      protected OutputHelper _outputHelper;

      protected BaseCmdlet()
      {
         _outputHelper = new OutputHelper(this);
         _obnSelector = new ObnSelector(this);
         _uidDispatchHelper = CreateConnectionDispatchHelper(_messageHelper.WriteNonTerminatingError);
      }

      /// <summary>
      /// The cmdlet's work on one connection (null when the cmdlet needs none) with the input
      /// objects on it (null when the cmdlet gave none); returns the tasks to wait for.
      /// </summary>
      protected abstract List<TaskInterop> DoWork(VIConnection connection, List<VIObjectCoreInterop> moList);

      /// <summary>
      /// The input objects to split by connection and the name of their parameter. With
      /// isServerParameterObnOnly the -Server parameter only serves to find objects by name and
      /// does not limit the connections of the objects (with no objects it still gives the connections).
      /// </summary>
      protected virtual void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         moList = null;
         parameterName = null;
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// The connections given with the "Server" parameter; null when none were given.
      /// </summary>
      public virtual List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            PropertyInfo property = GetType().GetProperty("Server", BindingFlags.Public | BindingFlags.Instance);
            return property != null ? GetConnectionListFromParameter(property.GetValue(this, null) as IEnumerable) : null;
         }
      }

      /// <summary>
      /// The connections to work on when no input object and no server was given.
      /// </summary>
      protected virtual List<VIConnection> TryGetDefaultConnectionList()
      {
         return CoreServiceFactory.CoreService.ConnectionService.ConnectionList;
      }

      internal List<VIConnection> GetDefaultConnectionList()
      {
         return TryGetDefaultConnectionList();
      }

      /// <summary>
      /// Whether the cmdlet returns its tasks without waiting for them.
      /// </summary>
      protected virtual bool ShouldRunAsync
      {
         get { return false; }
      }

      protected virtual void TryValidateParameterList_OnBeginProcessing()
      {
      }

      /// <summary>
      /// Checks the parameters of a record; false skips the record.
      /// </summary>
      protected virtual bool TryValidateParameterListEx_OnProcessRecord()
      {
         return true;
      }

      protected virtual ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, true);
      }

      /// <summary>
      /// Called before the work on each connection.
      /// </summary>
      protected virtual void BeforeDoWork(VIConnection connection, List<VIObjectCoreInterop> moList)
      {
      }

      protected static List<VIConnection> GetConnectionListFromParameter(IEnumerable servers)
      {
         if (servers == null)
         {
            return null;
         }
         return servers.OfType<VIConnection>().ToList();
      }

      protected override void BeginProcessing()
      {
         RunErrorHandled(() =>
         {
            // Without pipeline input every parameter is known now: names are resolved before the begin
            // checks, which may read the objects (e.g. Move-Template's destination).
            if (!MyInvocation.ExpectingInput)
            {
               _obnSelector.ResolveParameters();
               CheckViParameters();
            }
            TryValidateParameterList_OnBeginProcessing();
            BeginProcessingErrorHandled();
         });
      }

      protected override void EndProcessing()
      {
         _parameterBackupHelper.RestoreProcessedProperties();
         base.EndProcessing();
      }

      protected override void ProcessRecordErrorHandled()
      {
         _parameterBackupHelper.SaveProperties();
         try
         {
            _obnSelector.ResolveParameters();
            CheckViParameters(true);
            SimplifyIdParameter();
            if (!TryValidateParameterListEx_OnProcessRecord())
            {
               return;
            }
            DispatchWork();
         }
         finally
         {
            _parameterBackupHelper.RestoreProperties();
         }
      }

      private void DispatchWork()
      {
         IList<VIObjectCoreInterop> moList;
         string parameterName;
         bool isServerParameterObnOnly;
         GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);

         List<VIConnection> connectionList = isServerParameterObnOnly && moList != null && moList.Count > 0 ? null : ConnectionListFromParameter;
         // Uids given as ids are looked for on their own servers only.
         if (connectionList == null && _givenIds != null && _givenIds.All(DistinguishedName.IsDistinguishedName) && (moList == null || moList.Count == 0))
         {
            connectionList = _givenIds.Select(id => id.GetConnectionDn()).Distinct().Select(CoreServiceFactory.CoreService.ConnectionService.GetConnection).Where(c => c != null).ToList();
            connectionList = connectionList.Count > 0 ? connectionList : null;
         }
         List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> work =
            _uidDispatchHelper.Dispatch(moList, connectionList, TryGetDefaultConnectionList);
         // A connection that has no id of its own to look for is not asked.
         var dispatched = work.ToList();
         work.RemoveAll(item => (IdsFor(item.Key, dispatched) ?? new string[1]).Length == 0);

         ErrorService errorService = CoreServiceFactory.CoreService.ErrorService;
         bool frontEndThrow;
         errorService.TakeDistributedTerminatingError(out frontEndThrow);
         ParallelConnectionExecutor executor = this as ParallelConnectionExecutor;
         if (executor != null)
         {
            RunWorkers(executor, work);
            return;
         }
         foreach (KeyValuePair<VIConnection, List<VIObjectCoreInterop>> item in work)
         {
            if (Stopping)
            {
               break;
            }
            VimException distributed = errorService.TakeDistributedTerminatingError(out frontEndThrow);
            if (distributed != null)
            {
               throw distributed;
            }
            BeforeDoWork(item.Key, item.Value);
            SetIdsFor(item.Key, work);
            HandleTasks(DoWork(item.Key, item.Value));
         }
      }

      /// <summary>
      /// Runs one worker per connection, each on its own thread, while this (the pipeline) thread
      /// writes what they output, shows the errors and messages they report and answers their
      /// credential requests. The first terminating error of a worker stops the cmdlet once all
      /// workers have ended; then the tasks they returned are waited for.
      /// </summary>
      private void RunWorkers(ParallelConnectionExecutor executor, List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> work)
      {
         ErrorService errorService = CoreServiceFactory.CoreService.ErrorService;
         ThreadSafeList outputSink = new ThreadSafeList();
         ErrorCallback[] callbacks = errorService.GetCallbacks()
            .Select(callback => callback == _bottomErrorCallback ? new WorkerErrorCallback(outputSink) : callback).ToArray();
         List<WorkerRun> runs = new List<WorkerRun>();
         foreach (KeyValuePair<VIConnection, List<VIObjectCoreInterop>> item in work)
         {
            BeforeDoWork(item.Key, item.Value);
            SetIdsFor(item.Key, work);
            WorkerRun run = new WorkerRun(executor.CreateWorker(outputSink, item.Key != null ? item.Key.Id : null, item.Value));
            runs.Add(run);
            run.Start(callbacks, new WorkerMessageSink(outputSink));
         }
         while (true)
         {
            bool done = runs.All(run => run.IsDone);
            foreach (object output in outputSink.TakeAll())
            {
               WriteWorkerOutput(executor, output);
            }
            if (done && outputSink.Count == 0)
            {
               break;
            }
            System.Threading.Thread.Sleep(10);
         }
         bool frontEndThrow;
         VimException distributed = errorService.TakeDistributedTerminatingError(out frontEndThrow);
         foreach (WorkerRun run in runs)
         {
            if (run.Failure != null)
            {
               System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(run.Failure).Throw();
            }
         }
         if (distributed != null)
         {
            throw distributed;
         }
         foreach (WorkerRun run in runs)
         {
            HandleTasks(run.Tasks);
         }
      }

      private void WriteWorkerOutput(ParallelConnectionExecutor executor, object output)
      {
         WorkerError error = output as WorkerError;
         WorkerMessage message = output as WorkerMessage;
         CredentialPromptRequest request = output as CredentialPromptRequest;
         if (error != null)
         {
            WriteNonTerminatingEventToUi(error.Error);
         }
         else if (message != null)
         {
            switch (message.Kind)
            {
               case WorkerMessageKind.Verbose:
                  WriteVerbose(message.Text);
                  break;
               case WorkerMessageKind.Debug:
                  WriteDebug(message.Text);
                  break;
               default:
                  _messageHelper.WriteWarningMessage(message.Text);
                  break;
            }
         }
         else if (request != null)
         {
            try
            {
               UserPrompt prompt = this as UserPrompt;
               if (prompt != null)
               {
                  string user = request.User;
                  System.Security.SecureString password = request.Password;
                  prompt.PromptForCredential(request.ConnectionId, request.CredentialType, ref user, ref password);
                  request.User = user;
                  request.Password = password;
               }
            }
            finally
            {
               request.PromptCompleted.Set();
            }
         }
         else
         {
            executor.WriteOutput(output);
         }
      }

      private void HandleTasks(List<TaskInterop> tasks)
      {
         if (tasks == null)
         {
            return;
         }
         tasks = tasks.Where(task => task != null).ToList();
         if (tasks.Count == 0)
         {
            return;
         }
         if (ShouldRunAsync)
         {
            foreach (TaskInterop task in tasks)
            {
               WriteObject(task);
            }
            return;
         }
         CoreServiceFactory.CoreService.TaskService.WaitForTask(tasks, ProgressCallback);
      }

      /// <summary>
      /// Shows the progress of the tasks waited for and writes each task's result (or reports its
      /// error) when it completes.
      /// </summary>
      protected void ProgressCallback(TaskInterop task, object result, bool writeResultToScreen)
      {
         int activityId = (task.Uid ?? string.Empty).GetHashCode() & 0x7fffffff;
         string activity = string.IsNullOrEmpty(task.Name) ? (task.Id ?? "Task") : task.Name;
         ProgressRecord progress = new ProgressRecord(activityId, activity, "Percent complete: " + (int)task.PercentComplete);
         progress.PercentComplete = Math.Min(100, Math.Max(0, (int)task.PercentComplete));
         if (writeResultToScreen || task.State == TaskState.Success || task.State == TaskState.Error)
         {
            progress.PercentComplete = 100;
            progress.RecordType = ProgressRecordType.Completed;
         }
         WriteProgress(progress);
         if (!writeResultToScreen || result == null)
         {
            return;
         }
         VimException error = result as VimException;
         if (error != null)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
         }
         else
         {
            WriteObject(result, result is IEnumerable && !(result is string));
         }
      }

      /// <summary>The Id parameter and its values as given, when Uids among them were simplified (else null).</summary>
      private PropertyInfo _idProperty;
      private string[] _givenIds;

      /// <summary>
      /// The ids a connection looks for: the plain ids, its own Uids reduced to their ids, and the Uids
      /// of servers not worked on as given (so they are reported not found); null when no Uid was simplified.
      /// </summary>
      private string[] IdsFor(VIConnection connection, List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> work)
      {
         if (_givenIds == null || connection == null)
         {
            return null;
         }
         return _givenIds.Where(id => !DistinguishedName.IsDistinguishedName(id) || id.GetConnectionDn() == connection.Id || !work.Any(item => item.Key != null && item.Key.Id == id.GetConnectionDn()))
            .Select(id => DistinguishedName.IsDistinguishedName(id) && id.GetConnectionDn() == connection.Id ? DistinguishedName.GetRdnValue(id) : id).ToArray();
      }

      private void SetIdsFor(VIConnection connection, List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> work)
      {
         string[] ids = IdsFor(connection, work);
         if (ids != null)
         {
            _idProperty.SetValue(this, ids, null);
         }
      }

      /// <summary>
      /// The values of a string[] Id parameter, as the dispatch helper simplifies them (restored
      /// after the record with the other parameters).
      /// </summary>
      private void SimplifyIdParameter()
      {
         PropertyInfo idProperty = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(p => p.Name == "Id" && p.PropertyType == typeof(string[]));
         if (idProperty != null && idProperty.CanRead && idProperty.CanWrite)
         {
            string[] ids = (string[])idProperty.GetValue(this, null);
            string[] simplified = _uidDispatchHelper.SimplifyIdList(ids);
            _idProperty = idProperty;
            _givenIds = !ReferenceEquals(ids, simplified) && ids.Any(DistinguishedName.IsDistinguishedName) ? ids : null;
            if (!ReferenceEquals(ids, simplified))
            {
               idProperty.SetValue(this, simplified, null);
            }
         }
      }

      /// <summary>
      /// Writes the object to the pipeline and keeps it in the output cache.
      /// </summary>
      public new void WriteObject(object sendToPipeline)
      {
         _outputHelper.AddOutput(sendToPipeline);
         base.WriteObject(PrepareOutput(sendToPipeline));
      }

      /// <summary>
      /// The object as it goes to the pipeline (a component may add its extension properties).
      /// </summary>
      protected virtual object PrepareOutput(object output)
      {
         return output;
      }

      /// <summary>
      /// Writes the object (or the items of a collection) to the pipeline and keeps them in the
      /// output cache.
      /// </summary>
      public new void WriteObject(object sendToPipeline, bool enumerateCollection)
      {
         IEnumerator items = enumerateCollection ? LanguagePrimitives.GetEnumerator(sendToPipeline) : null;
         if (items == null)
         {
            WriteObject(sendToPipeline);
            return;
         }
         // The items are taken once, so that a collection made on demand is not made twice.
         List<object> list = new List<object>();
         while (items.MoveNext())
         {
            list.Add(PrepareOutput(items.Current));
            _outputHelper.AddOutput(items.Current);
         }
         base.WriteObject(list, true);
      }

      /// <summary>
      /// A ViParameter (Mandatory or Critical) that was given but resolved to no object stops the
      /// cmdlet; so does a Mandatory one of the parameter set left unset, checked once the record is
      /// bound (its value may come from the pipeline).
      /// </summary>
      private void CheckViParameters(bool recordBound = false)
      {
         foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            bool given = MyInvocation.BoundParameters.ContainsKey(property.Name);
            foreach (ViParameterAttribute attribute in property.GetCustomAttributes(typeof(ViParameterAttribute), true))
            {
               if (!(attribute.Mandatory || attribute.Critical) ||
                   (attribute.ParameterSetName != null && attribute.ParameterSetName != ParameterSetName) ||
                   !given && !(recordBound && attribute.Mandatory && property.GetCustomAttributes(typeof(ParameterAttribute), true).OfType<ParameterAttribute>()
                      .Any(parameter => parameter.ParameterSetName == ParameterAttribute.AllParameterSets || parameter.ParameterSetName == ParameterSetName)))
               {
                  continue;
               }
               object value = property.GetValue(this, null);
               if (CommonUtil.IsEmpty(value))
               {
                  throw new VimException(given ? "Core_BaseCmdlet_ViParameterEmpty" : "Core_BaseCmdlet_ViParameterMissing", ErrorCategory.InvalidArgument,
                     string.Format(given ? "No objects were found for the parameter '{0}'." : "Value cannot be found for the mandatory parameter {0}.", property.Name),
                     VimExceptionSeverity.Terminating, property.Name);
               }
            }
         }
      }
   }
}
