/*
 * Implements the Get-VIEvent cmdlet, which stores the bound source entities, time frame, user
 * name, sample limit, event categories and servers in fields. Work for a connection runs in a
 * GetVIEventWorker built by CreateWorker from those field values and the connection's
 * managed-object list. GetMoListFromCmdletParameter turns Entity into that object list, and
 * ConnectionListFromParameter derives the connections from Server. The Start/Finish check runs
 * while each record is processed. Objects reach the pipeline through WriteOutput, and DoWork only
 * throws.
 */
#region

using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
   /// <summary>
   /// Cmdlet to retrieve events that occurs on a source.
   /// The source can be: datacenter, folder, virtual machine, template, cluster, resourcepool, vapp or host
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VIEvent", DefaultParameterSetName = "DefaultSet")]
   public class GetEvent : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor {

      /// <summary>
      /// Starts as DefaultMoValue.ArrayInstance, so Entity returns that default when no source is
      /// bound, and GetMoListFromCmdletParameter converts whatever it holds.
      /// </summary>
      private VIObject[] _entity = DefaultMoValue.ArrayInstance;
      /// <summary>
      /// Both time bounds stay null unless bound, and validation compares them only when both are
      /// set.
      /// </summary>
      private DateTime? _start = null;
      private DateTime? _finish = null;
      private string _username;
      /// <summary>
      /// The default limit is 100 events. MaxSamples accepts 1 through Int32.MaxValue, so 0 or a
      /// negative value is rejected when the parameter is bound.
      /// </summary>
      private int _maxSamples = 100;
      private EventCategory[] _types;
      private VIServer[] _server;

      public GetEvent() {
         // The operation name is looked up from resources at construction, before any parameter is
         // bound.
         _opName = ResourceHelper.ResourceService.GetString("Core_GetEvent_Ctor_OperationName");
         // Only MaxSamples is put on the parameter backup helper's skip list.
         _parameterBackupHelper.SetPropertySkipList(new[] { nameof(MaxSamples) });
      }

      #region Parameters
      /// <summary>
      /// The source of events to be retrieved
      /// </summary>
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(Datacenter), typeof(Folder), typeof(VirtualMachine), typeof(Template), typeof(Cluster), typeof(ResourcePool), typeof(VApp), typeof(VMHost) }, Critical = true)]
      [Parameter(ValueFromPipeline = true, Position = 0, ParameterSetName = "DefaultSet", Mandatory = false)]
      [ProviderContext(SearchUp = false)]
      public VIObject[] Entity {
         get { return _entity; }
         set { _entity = value; }
      }

      /// <summary>
      /// Start time for a given time frame
      /// </summary>
      [Parameter(ValueFromPipelineByPropertyName = false, Mandatory = false, ParameterSetName = "DefaultSet")]
      public DateTime? Start {
         get { return _start; }
         set { _start = value; }
      }

      /// <summary>
      /// End time for a given time frame
      /// </summary>
      [Parameter(ValueFromPipelineByPropertyName = false, Mandatory = false, ParameterSetName = "DefaultSet")]
      public DateTime? Finish {
         get { return _finish; }
         set { _finish = value; }
      }

      /// <summary>
      /// The username that triggered the event
      /// </summary>
      [Parameter(ValueFromPipelineByPropertyName = false, Mandatory = false, ParameterSetName = "DefaultSet")]
      public string Username {
         get { return _username; }
         set { _username = value; }
      }

      /// <summary>
      /// Max sample to get
      /// </summary>
      [ValidateRange(1, Int32.MaxValue)]
      [Parameter(Mandatory = false, ParameterSetName = "DefaultSet")]
      public int MaxSamples {
         get { return _maxSamples; }
         set { _maxSamples = value; }
      }

      /// <summary>
      /// List of valid event types
      /// </summary>
      [Parameter(Mandatory = false, ParameterSetName = "DefaultSet")]
      public EventCategory[] Types {
         get { return _types;}
         set { _types = value; }
      }

      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      [Parameter]
      public VIServer[] Server {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Rebuilt from Server on every read rather than cached.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter {
         get { return GetConnectionListFromParameter(Server); }
      }

      #endregion

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // Converts the bound Entity objects to the SDK core interop type and reports Entity as
         // the parameter they came from, with isServerParameterObnOnly set to false.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Entity);
         parameterName = "Entity";
         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord() {
         #region Validate Parameter

         // The time frame is rejected only when both ends are given and Start is not earlier than
         // Finish. For example, Start 10:00 with Finish 10:00 throws, Start 09:00 with Finish
         // 10:00 passes, and Start alone is never checked.
         if (Start.HasValue && Finish.HasValue && Start.GetValueOrDefault() >= Finish.GetValueOrDefault()) {
            throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
            "Core_GetEvent_TryValidateParameterList_InvalidTimeFrame", nameof(Start));
         }
         #endregion
         return true;
      }

      protected override Type[] AffectedObjectTypes {
         // No affected object types are reported for this cmdlet.
         get { return null; }
      }

      #region Task

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList) {
         // Calling DoWork always throws, because the events are fetched by the GetVIEventWorker
         // returned from CreateWorker.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetVIEventWorker class");
      }
      #endregion

      /// <summary>
      /// Create a new worker
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Downcasts the SDK-level object list to the ViCore interop type and passes in the Start,
         // Finish, Username, MaxSamples and Types values as they are when the worker is created.
         return new GetVIEventWorker(outputSink, connectionId, CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), _start, _finish, _username, _maxSamples, _types);
      }

      public void WriteOutput(object obj)
      {
         // Forwards each object to the PowerShell pipeline via WriteObject.
         WriteObject(obj);
      }
   }
}
