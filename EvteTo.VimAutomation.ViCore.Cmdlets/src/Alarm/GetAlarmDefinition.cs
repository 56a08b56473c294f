using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using ViCoreDatastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;
using ViCoreDatastoreCluster = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreCluster;
using ViCoreResourcePool = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool;
using ViCoreVApp = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp;
using ViCoreVmHost = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost;
using ViCoreClusterComputeResource = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster;
using ViCoreDatacenter = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter;
using ViCoreFolder = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder;
using ViCoreVirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;
using ViCoreTemplate = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   /// <summary>
   /// The Get-AlarmDefinition cmdlet retrieves alarm definitions on a VirtualCenter Server system.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "AlarmDefinition", ConfirmImpact = ConfirmImpact.None)]
   public class GetAlarmDefinition : BaseCmdlet, ParallelConnectionExecutor
   {
      private string[] _name;
      private VIObject[] _entity;
      /// <summary>
      /// Nullable, so "not given" can be told apart from false; the worker gets null when the
      /// parameter is omitted.
      /// </summary>
      private bool? _enabled;
      private string[] _id;
      protected VIServer[] _server;

      [Parameter(Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }


      /// <summary>
      /// Names are forwarded to the service unchanged; any wildcard matching happens there.
      /// </summary>
      [Parameter(Position = 0)]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Each value is checked in the setter, so an object that cannot hold alarms fails at
      /// binding, before any worker runs.
      /// </summary>
      [Parameter(Position = 1,
         ValueFromPipeline = true)]
      [ObnArgumentTransformation(new[] { typeof(ViCoreClusterComputeResource), typeof(ViCoreDatacenter),
                                         typeof(ViCoreFolder), typeof(ViCoreResourcePool),
                                         typeof(ViCoreTemplate), typeof(ViCoreVApp),
                                         typeof(ViCoreVirtualMachine), typeof(ViCoreVmHost),
                                         typeof(ViCoreDatastore), typeof(ViCoreDatastoreCluster) }, Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VIObject[] Entity
      {
         get { return _entity; }
         set
         {
            // Null or empty values skip the checks and are stored as they are.
            if (!value.IsEmpty())
            {
               foreach (var viObj in value)
               {
                  // StringWrapper indicated the wildcard provider has matched an inexistent path
                  // We want to output a custom error in this case
                  // Error handling is done in the ProviderContext attribute
                  if (!(viObj is StringWrapper))
                  {
                     // The object is converted to its interop form only for the check; the
                     // original value is the one stored.
                     var objAsInterop = MoHelper.ConvertToVersion<ViCore.Interop.V1.VIObjectCoreInterop>(viObj);
                     SharedParameterHelper.AssertPowerCliObjectSupportsAlarms(objAsInterop);
                  }
               }
            }
            // Stored only after every object has passed the check, so one bad object rejects the
            // whole binding.
            _entity = value;
         }
      }


      [Parameter(Mandatory = false)]
      [ProviderContext(SearchUp = false)]
      public bool Enabled
      {
         // Reads false when unset, but workers receive the nullable field, so an unset value does
         // not filter on false.
         get { return _enabled ?? false; }
         set { _enabled = value; }
      }

      [Parameter(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #region ParallelConnectionExecutor implementation

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Retrieve IList of MoIfc instances from the respective cmdlet parameter.
      /// </summary>
      /// <param name="moList">When this function returns contains the list of MoIfc instances representing the cmdlet parameter.</param>
      /// <param name="parameterName">When the function returns contains the name of the parameter from which the MoIfc instances were retrieved.</param>
      /// <param name="isServerParameterObnOnly">If there is a Server parameter in the binding context, return true if it has ObnOnly set, false otherwise.
      ///                                        If there is not Server parameter in the binding context, return false.</param>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {

         // The LINQ expression will not execute unless inside a foreach/ToList type of statement.
         // Caching the list to force the execution of the query. 
         if (_entity != null)
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_entity).ToArray();
         else
            moList = null;

         // The name must match the parameter the list was taken from.
         parameterName = "Entity";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Instantiates and executes the implementation of the cmdlet in a derived class.
      /// </summary>
      /// <param name="client">VIAutomation interface through which to execute the cmdlet.</param>
      /// <param name="moList">List of MoIfc instances to execute the cmdlet against.</param>
      /// <returns>List of TaskInterop objects representing the tasks performed by the cmdlet.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetAlarmDefinitionWorker class");
      }

      #endregion

      /// <summary>
      /// Runs once after all workers have finished, so a name counts as missing only when no server
      /// matched it.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Report an error for any of the given names that can't be found.
         _outputHelper.ReportErrorIfNotFound(_name, null);
         
         // The base call must still run to finish the cmdlet's own end processing.
         base.EndProcessingErrorHandled();
      }

      #region ParallelConnectionExecutor Members

      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return BaseCmdlet.GetConnectionListFromParameter(Server); }
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The filters are shared by reference across workers, which only read them.
         return new GetAlarmDefinitionWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _name, _enabled, _id);
      }

      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
      #endregion

   }
}
