using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using CoreSdk = EvteTo.VimAutomation.Sdk.Interop.V1;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// Lists diagnostic (core dump) partitions for each host; each connection's worker does the
   /// lookup.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostDiagnosticPartition", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostDiagnosticPartition : BaseCmdlet,
      ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// Defaults to the placeholder host so it can come from context, while ValidateNotNullOrEmpty
      /// rejects an explicit null or empty array.
      /// </summary>
      private VMHost[] _vmHost = Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
      /// <summary> 
      /// Returns the diagnostic partitions on the specified host. 
      /// </summary> 
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ProviderContext]
      [ObnArgumentTransformation(typeof(VMHost))]
      [ValidateNotNullOrEmpty]
      public VMHost[] VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// When set, the result also includes partitions that are outside the current partition
      /// configuration.
      /// </summary>
      private bool _all;
      /// <summary> 
      /// Specifies whether to include coredump partitions that are not part of the current partition table configuration. For example, if you use this cmdlet to list the current core dump partitions on a system and configure the dump file location to a file name, the Get-VMHostPartition cmdlet includes partitions that were used previously as dump locations. 
      /// </summary> 
      [Parameter]
      public SwitchParameter All
      {
         [DebuggerStepThrough]
         get { return _all; }
         set { _all = value; }
      }

      private VIServer[] _server;
      /// <summary> 
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer. 
      /// </summary> 
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }      
      #endregion

      // ParallelConnectionExecutor implementation
      // Our replacement for GetMoListFromCmdletParameter

      protected override System.Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Hosts drive the work; the Server parameter is used only to resolve host names.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<CoreSdk.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<CoreSdk.VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Never called; GetVMHostDiagnosticPartitionWorker does the work.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The CmdletBase class provides a default DoWork method that 
         // calls IVIClient.BulkProcess. Since we no longer need the moList,
         // the retrieval logic can go into the worker process. We have a Callback 
         // class that forwards the process arguments - including the VIServerItue Id 
         // to the worker  which is running on the STA thread. This gives us access to 
         // the full suite (and lastest versions) of our Bll Services. The Callback class is
         // the only place where Client Bll Services (i.e. running after session authN) 
         // should be called. 
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostDiagnosticPartitionWorker class");
      }


      #region ParallelConnectionExecutor implementation

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       string connectionId,
                                       List<CoreSdk.VIObjectCoreInterop> moList)
      {
         // Only the All flag is passed; the hosts reach the worker through moList.
         return new GetVMHostDiagnosticPartitionWorker(outputSink,
               connectionId,
               moList.DowncastList<CoreSdk.VIObjectCoreInterop, VIObjectCoreInterop>(),
               _all);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion
   }
}
