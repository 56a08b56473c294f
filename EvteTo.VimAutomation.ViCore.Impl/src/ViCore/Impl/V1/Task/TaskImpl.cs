using System;
using System.Collections.Generic;
using System.Diagnostics;

using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using TaskState = EvteTo.VimAutomation.Sdk.Types.V1.TaskState;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   /// <summary>
   /// Implementation of VI task object.
   /// </summary>
   public class TaskImpl : VIObjectImpl,
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop,
      EvteTo.VimAutomation.Sdk.Types.V1.Task,
      EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData,
      EvteTo.VimAutomation.Client20.TaskImpl
   {
      #region Private Members

      /// <summary>
      /// The time the task was completed.
      /// </summary>
      private DateTime? _finishTime;

      /// <summary>
      /// Flag indicating whether the task can be canceled.
      /// </summary>
      private readonly Boolean _isCancelable;

      /// <summary>
      /// The id of the object to which the task is applied.
      /// </summary>
      private string _objectId;

      /// <summary>
      /// The progress of the operation represented by the task.
      /// </summary>
      private float _percentComplete = 0;

      /// <summary>
      /// The result of the task.
      /// </summary>
      private object _result;

      /// <summary>
      /// The time the task started.
      /// </summary>
      private DateTime _startTime;

      /// <summary>
      /// The state of the task.
      /// </summary>
      private TaskState _state;

      /// <summary>
      /// A description on what the task is doing.
      /// </summary>
      private string _description;

      /// <summary>
      /// Cmdlet-spesific task info. Optional.
      /// </summary>
      private CmdletTaskInfo _cmdletTaskInfo;

      #endregion

      #region Properties

      /// <summary>
      /// Gets the server id that provides this VI object.
      /// </summary>
      public string ServerId
      {
         [DebuggerStepThrough]
         get { return _connectionId; }
      }

      /// <summary>
      /// Gets the state of the task.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Types.V1.TaskState State
      {
         [DebuggerStepThrough]
         get { return _state; }
      }

      /// <summary>
      /// Gets a value indicating whether the task can be cancelled.
      /// </summary>
      public bool IsCancelable
      {
         get { return _isCancelable; }
      }

      /// <summary>
      /// Gets the progress of the operation represented by the task (0-100%).
      /// </summary>
      public float PercentComplete
      {
         get
         {
            // Complete only for Error and Succeeded tasks
            return State == EvteTo.VimAutomation.Sdk.Types.V1.TaskState.Success || State == EvteTo.VimAutomation.Sdk.Types.V1.TaskState.Error ? 100 : Math.Min(_percentComplete, 99);
         }
      }

      /// <summary>
      /// Gets the time the task started.
      /// </summary>
      public DateTime StartTime
      {
         [DebuggerStepThrough]
         get { return _startTime; }
      }

      /// <summary>
      /// Gets the time the task was completed.
      /// </summary>
      public DateTime? FinishTime
      {
         [DebuggerStepThrough]
         get { return _finishTime; }
      }

      /// <summary>
      /// Gets the id of the object to which the task is applied.
      /// </summary>
      public String ObjectId
      {
         [DebuggerStepThrough]
         get { return _objectId; }
      }

      /// <summary>
      /// Gets the result of the task.
      /// </summary>
      public Object Result
      {
         [DebuggerStepThrough]
         get { return _result; }
      }

      /// <summary>
      /// Gets a description on what the task is doing.
      /// </summary>
      public string Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      /// <summary>
      /// Cmdlet-spesific task info. Optional.
      /// </summary>
      public CmdletTaskInfo CmdletTaskInfo
      {
         // Set after construction by the cmdlet that started the task; it stays null for tasks
         // that were only fetched from the server.
         [DebuggerStepThrough]
         get { return _cmdletTaskInfo; }
         set { _cmdletTaskInfo = value; }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the TaskImpl class.
      /// </summary>
      /// <param name="name">The name of the task.</param>
      /// <param name="state">The state of the task.</param>
      /// <param name="cancelable">Flag indicating whether the task can be cancelled.</param>
      /// <param name="percentComplete">The progress of the operation represented by the task (0-100%)</param>
      /// <param name="startTime">The time the task started.</param>
      /// <param name="finishTime">The time the task was completed.</param>
      /// <param name="objectId">The id of the object to which the task applies</param>
      /// <param name="result">The result of the task.</param>
      /// <param name="description">A description on what the task is doing.</param>
      /// <param name="moRef">The managed object reference of the task.</param>
      /// <param name="client">The VimAutomation client.</param>
      /// <param name="extensionData">The task extension data.</param>
      private TaskImpl(
            string name, TaskState state, bool cancelable, float percentComplete,
            DateTime startTime, DateTime? finishTime, string objectId, Object result,
            string description, ManagedObjectReference moRef, VimClient client, EvteTo.Vim.Task extensionData
         ) : base(moRef, name, "Task", client)
      {
         // The values are stored as given; Create has already made the times local and forced 100
         // percent for successful tasks.
         _state = state;
         _isCancelable = cancelable;
         _percentComplete = percentComplete;
         _startTime = startTime;
         _finishTime = finishTime;
         _objectId = objectId;
         _description = description;
         _result = result;
         _extensionData = extensionData;
      }
      #endregion

      /// <summary>
      /// Describes the server properties that Create reads; each key added here must match one of
      /// the keys handled in Create's loop.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;
      static TaskImpl()
      {
         s_classInfo = new ManagedClassInfo(
            "Task",
            typeof(TaskImpl),
            "Task",
            new Dictionary<string, ApiVersion>());
         // Every property is registered for all API versions, so no server version is excluded
         // from retrieving them.
         s_classInfo.Properties.Add(
            "info.name",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.state",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.progress",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.startTime",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.completeTime",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.entity",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.result",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.cancelable",
            ApiVersionsUnknown.ALL_VERSIONS);
         s_classInfo.Properties.Add(
            "info.descriptionId",
            ApiVersionsUnknown.ALL_VERSIONS);
      }

      internal static ManagedClassInfo ClassInfo { 
         [DebuggerStepThrough]
         get { return s_classInfo; }
      }

      /// <summary>
      /// Builds a task from a property map. Keys missing from props keep their defaults, and keys
      /// not listed in the class info are ignored. A wrong value type for a known key fails at the
      /// cast with an InvalidCastException.
      /// </summary>
      internal static TaskImpl Create(ManagedObjectReference moRef, VimClient client, Dictionary<string, Object> props, Object extensionData)
      {
         // the VI API does not always set the name of the task
         // e.g., in case of Export OVF. In such cases the message
         // for the task type is used.
         string name = null;

         // Defaults used when the server omits a property: Pending, not cancelable, 0 percent,
         // MinValue start, and no finish time.
         TaskState state = TaskState.Pending;
         bool cancelable = false;
         float percent = 0;
         System.DateTime startTime = System.DateTime.MinValue;
         DateTime? finishTime = new DateTime?();
         string entity = null;
         Object result = null;
         string descriptionResourceKey = null;

         foreach (String key in props.Keys)
         {
            Object value = props[key];
            if (key.Equals("info.name"))
               name = (String)value;
            else if (key.Equals("info.state"))
               state = CommonUtil.ConvertEnumNameBased<TaskState>((TaskInfoState)value);
            else if (key.Equals("info.progress"))
               percent = (float)(int)value;
            else if (key.Equals("info.startTime"))
               startTime = (System.DateTime)value;
            else if (key.Equals("info.completeTime"))
               finishTime = (System.DateTime)value;
            else if (key.Equals("info.entity"))
               entity = string.Format("{0}-{1}", ((ManagedObjectReference)value).Type, ((ManagedObjectReference)value).Value);
            else if (key.Equals("info.result"))
               result = value;
            else if (key.Equals("info.cancelable"))
               cancelable = (bool)value;
            else if (key.Equals("info.descriptionId"))
               descriptionResourceKey = client.StaticDataService.GetTaskDescription((string)value);
         }

         // A successful task may report less than 100 percent, so success forces the stored value
         // to 100.
         if (state == TaskState.Success && percent != 100)
            percent = 100;

         // When the server sends no name, or an empty one, the description text is used instead;
         // if that is missing too, the name stays null.
         if (string.IsNullOrEmpty(name))
            name = descriptionResourceKey;

         // Server times are turned into local time here. A missing start time stays MinValue, and
         // a missing finish time stays null rather than being converted.
         return new TaskImpl(name, state, cancelable, percent, startTime.ToLocalTime(), finishTime.HasValue ? finishTime.Value.ToLocalTime() : (DateTime?)null, entity, result, descriptionResourceKey, moRef, client, (EvteTo.Vim.Task)extensionData);
      }

      #region VimAutomation ExtensionData

      #region ExtensionData members

      /// <summary>
      /// The raw server object is fetched lazily on first access and cached. While updates are
      /// locked, the value given at construction is returned without a fetch.
      /// </summary>
      public object ExtensionData
      {
         get
         {
            // The instance itself is the lock, so the fetch flag, the lock flag and the cached
            // value are read and written together.
            lock (this)
            {
               // Once a fetch succeeds the flag stays set, so later reads never refresh the data.
               // If the fetch throws, the flag stays unset and the next read tries again.
               if (!_extensionDataUpdated && !_lock)
               {
                  _extensionData = UpdateExtensionData();
                  _extensionDataUpdated = true;
               }

               return _extensionData;
            }
         }
      }

      void VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
      {
         lock (this)
         {
            _lock = true;
         }
      }

      void VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
      {
         lock (this)
         {
            _lock = false;
         }
      }

      #endregion

      #region Private members

      /// <summary>
      /// Builds a fresh view of this task's managed object through the connection's client and
      /// loads its current data from the server.
      /// </summary>
      private object UpdateExtensionData()
      {
         var coreInterop = (EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop)this;
         var connectivityServiceImpl = (ConnectivityServiceImpl)coreInterop.Client.ConnectivityService;
         var viNetClient = connectivityServiceImpl.ViNetClient;
         var backingTaskMoRef = MoRef; 
         var backingTask = new EvteTo.Vim.Task(viNetClient, backingTaskMoRef);

         try
         {
            backingTask.UpdateViewData();
         }
         catch (Exception ex)
         {
            // Any failure while loading is rethrown as the toolkit's server error, under this
            // resource key, instead of the raw exception.
            throw coreInterop.Client.ErrorService.ConvertRawServerException("Client20_TaskImpl_UpdateExtensionData_ViError", ex); 
         }

         return backingTask;
      }

      #endregion

      private object _extensionData;
      private bool _extensionDataUpdated;
      private bool _lock;
      #endregion

   }
}
