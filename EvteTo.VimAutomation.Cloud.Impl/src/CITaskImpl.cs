/*
 * Wraps a cloud task that is either built complete, from a task view or a full set of values, or
 * built partly with id, name, state and times for later completion. The lazy getters call
 * Initialize, which asks the task service for a complete copy of an incomplete instance and copies
 * its shared and task fields in. State, StartTime and FinishTime skip Initialize, so they keep the
 * constructor's values until some lazy getter has run. PercentComplete adjusts the server figure
 * so that the reported progress matches the task's state and finish time.
 */
using System;
using EvteTo.VimAutomation.Cloud.Impl.V1.Tasks;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using Task = EvteTo.VimAutomation.Cloud.Views.Task;

namespace EvteTo.VimAutomation.Cloud.Impl.V1 {
   internal class CITaskImpl : CIObjectImpl, CITaskInterop {
      // Do not add any fields without updating the Initialize and CopyData methods.
      private TaskState _state;
      private bool _isCancelable;
      private float _percentComplete;
      private DateTime _startTime;
      private DateTime? _finishTime;
      private object _result;
      private Task _extensionData;

      public CITaskImpl(
         string id,
         string name,
         string description,
         string href,
         CIClient client,
         TaskState state,
         bool isCancelable,
         float percentComplete,
         DateTime startTime,
         DateTime? finishTime,
         object result, Task extensionData)
         : base(id, name, description, "CITask", href, "application/vnd.evteto.vcloud.task+xml", client) {
         _state = state;
         _isCancelable = isCancelable;
         _percentComplete = percentComplete;
         _startTime = startTime;
         _finishTime = finishTime;
         _result = result;
         _extensionData = extensionData;

         IsInitialized = true;
      }

      /// <summary>
      /// Href and description are null and IsInitialized is false, so the first read of Href,
      /// Result, IsCancelable, ExtensionData, ViewData or PercentComplete fetches the full task.
      /// </summary>
      public CITaskImpl(string id, string name, CIClientImpl client, TaskState state, DateTime startDate, DateTime endDate)
         : base(id, name, null, "CITask", null, "application/vnd.evteto.vcloud.task+xml", client) {
         _state = state;
         _startTime = startDate;
         _finishTime = endDate;

         IsInitialized = false;
      }

      /// <summary>
      /// A task built from its view: every field is read from the view.
      /// </summary>
      public CITaskImpl(Task view, CIClientImpl client)
         : this(view.Id, view.OperationName, view.Description, view.Href, client,
                EnumConvertionUtil.ConvertToTaskStatus(view.Status),
                LinkUtil.GetLinkByRelation(view.Link, "task:cancel") != null,
                view.Progress ?? 0, view.StartTime ?? DateTime.Now, view.EndTime, null, view) {
      }

      /// <summary>
      /// Overridden so that a task built with a null href loads its real href before returning it.
      /// </summary>
      public override string Href {
         get {
            Initialize();
            return base.Href;
         }
         internal set {
            base.Href = value;
         }
      }

      protected override void Initialize() {
         if (IsInitialized) {
            return;
         }
         // The copy must be complete or Initialize(CITaskImpl) throws, and the flag is set only
         // after a successful copy.
         CITaskImpl initializedTask = CiTaskServiceProviderImpl.GetFullyInitializedTask(Id, CIClient);
         Initialize(initializedTask);
         IsInitialized = true;
      }

      protected void Initialize(CITaskImpl initializedTask) {
         // Stops a partial task from being copied in, which would leave this one marked as loaded
         // but holding default values.
         if (!initializedTask.IsInitialized) {
            throw new UnexpectedErrorException("A fully initalized task was expected.");
         }
         base.Initialize(initializedTask);
         CopyData(initializedTask);
      }

      private void CopyData(CITaskImpl initializedTask) {
         _state = initializedTask._state;
         _startTime = initializedTask._startTime;
         _result = initializedTask._result;
         _percentComplete = initializedTask._percentComplete;
         _isCancelable = initializedTask._isCancelable;
         _finishTime = initializedTask._finishTime;
         _extensionData = initializedTask._extensionData;
      }

      #region Implementation of CITask

      public TaskState State {
         get { return _state; }
      }

      public bool IsCancelable {
         get {
            Initialize();
            return _isCancelable;
         }
      }

      public float PercentComplete {
         get {
            // This check runs before Initialize, so a failed or aborted task reports 100 without a
            // server call.
            if (State == TaskState.Aborted ||
                State == TaskState.Error) {
               // If the task state is error be aborted, while the percentage
               // can still be anything, we should report as complete for consistency
               return 100f;
            }
            // Example: a server value of 100 with no finish time reports 99, a value of 40 reports
            // 40, and once a finish time is set the value of 100 is reported as 100.
            Initialize();
            // Capped at 99 so a running task never reports 100; a finished task reports the server value.
            return _finishTime.HasValue ? _percentComplete : Math.Min(_percentComplete, 99f);
         }
      }

      public DateTime StartTime {
         get { return _startTime; }
      }

      public DateTime? FinishTime {
         get { return _finishTime; }
      }

      /// <summary>
      /// Tasks keep no object id, so this always returns null.
      /// </summary>
      public string ObjectId {
         get { return null; }
      }

      public object Result {
         get {
            Initialize();
            return _result;
         }
      }

      public object ExtensionData {
         get {
            Initialize();
            return _extensionData;
         }
      }

      /// <summary>
      /// Holds the same data as ExtensionData, typed as the task view for internal callers.
      /// </summary>
      internal Task ViewData {
         get {
            Initialize();
            return _extensionData;
         }
      }

      #endregion
   }
}
