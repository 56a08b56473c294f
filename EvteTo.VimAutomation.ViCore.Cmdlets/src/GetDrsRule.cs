/*
 * Get-DrsRule cmdlet that binds parameters and hands the actual rule lookup to GetDrsRuleWorker
 * through its ParallelConnectionExecutor members. GetMoListFromCmdletParameter supplies the
 * clusters as the object list. CreateWorker builds a worker from a connection id and that list,
 * plus the VM, name, host and type filters held in this cmdlet's fields. Workers send results back
 * through WriteOutput, and EndProcessingErrorHandled reports requested names that matched nothing.
 * The cmdlet's own DoWork is not used and throws.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using I=EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Types;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
   [Cmdlet(VerbsCommon.Get, "DrsRule", DefaultParameterSetName = DefaultParameterSet, ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
   public class GetDrsRule : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor {

      /// <summary>
      /// VMHost exists only in this set and Type only in DefaultParameterSet, so PowerShell rejects
      /// a call that binds both; Name, Cluster, VM and Server belong to every set.
      /// </summary>
      private const string VMHostRuleParameterSet = "VMHostRule";
      private const string DefaultParameterSet = "Default";

      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster[] _cluster;
      private string[] _name;
      private VirtualMachine[] _vm;
      private VMHost[] _vmHost;
      private ResourceSchedulingRuleType[] _type;
      private VIServer[] _server;

      [ValidateNotNullOrEmpty()]
      [Parameter(Position=0, Mandatory=false)]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// PowerShell does not require Cluster at binding time, since Mandatory is false here; the
      /// mandatory flag is carried by the ViParameter attribute instead.
      /// </summary>
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty()]
      [ObnArgumentTransformation(typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster))]
      [ViParameter(Mandatory = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster[] Cluster
      {
         get { return _cluster; }
         set { _cluster = value; }
      }

      /// <summary>
      /// Cluster, VM and VMHost all accept pipeline input, so PowerShell binds each piped object to
      /// the parameter whose type fits it.
      /// </summary>
      [Parameter(Position=2, ValueFromPipeline=true)]
      [ValidateNotNullOrEmpty()]
      [ObnArgumentTransformation(typeof(VirtualMachine), Critical=true)]
      public VirtualMachine[] VM {
         get { return _vm; }
         set { _vm = value; }
      }

      [Parameter(ParameterSetName = VMHostRuleParameterSet, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VMHost), Critical = true)]
      [Alias("Host")]
      public VMHost[] VMHost {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      [Parameter(ParameterSetName = DefaultParameterSet)]
      public ResourceSchedulingRuleType[] Type {
         get { return _type; }
         set { _type = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         // Server only selects which connections are used; the cluster objects themselves decide
         // where each worker looks.
         get { return GetConnectionListFromParameter(_server); }
      }

      protected override Type[] AffectedObjectTypes { get { return null; } }

      /// <summary>
      /// Only Cluster feeds the object list; VM and VMHost are not converted here and reach the
      /// worker as plain filter arrays instead.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
         parameterName = "Cluster";
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_cluster);

         // Server parameter can be fully ignored. The cluster objects contain all the information we need.
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList) {
          throw new NotImplementedException("The cmdlet logic is implemented in GetDrsRuleWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // If any names passed were not used, report an error about this
         _outputHelper.ReportErrorIfNotFound(Name);

         base.EndProcessingErrorHandled();
      }

      #region ParallelConnectionExecutor members

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList) {
         // The object list is downcast to the ViCore interop type the worker expects. The filter
         // arrays are passed as references, not copies, and are null for any parameter that was
         // not bound.
         return new GetDrsRuleWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _vm, _name, _vmHost, _type);
      }

      /// <summary>
      /// Called with worker output and writes each object to the PowerShell pipeline with
      /// WriteObject.
      /// </summary>
      public void WriteOutput(object obj) {
         WriteObject(obj);
      }

      #endregion
   }
}
