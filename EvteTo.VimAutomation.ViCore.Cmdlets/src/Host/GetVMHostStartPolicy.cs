/*
 * Fetches the auto-start policy of hosts given by parameter, pipeline or provider context.
 * GetMoListFromCmdletParameter turns the hosts into interop objects, and the base class hands each
 * connection's share to CreateWorker. Each GetVMHostStartPolicyWorker then reads and writes one
 * policy per host. The cmdlet's own DoWork is never meant to run; all querying happens in the
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using InteropTask = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// Reads the virtual machine auto-start policy of each host.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostStartPolicy", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostStartPolicy : BaseCmdlet, ParallelConnectionExecutor
   {
      private VIServer[] _server;
      /// <summary>
      /// Starts from a default value so the host can be taken from context when VMHost is not
      /// given; ViParameter still treats it as required.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      #region Parameters

      /// <summary>
      /// The host can come from position 0, the pipeline or the provider location, which accepts
      /// only VMHost values.
      /// </summary>
      [Alias("Host")]
      [VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = true, AcceptableType = typeof(VMHost))]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      [ObnArgumentTransformation(typeof(Types.V1.VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region Implementation of ParallelConnectionExecutor

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         // Dispatch splits these hosts across their connections.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         // False lets hosts given by name resolve against the Server parameter like any other
         // argument.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// The base class requires this override, but work runs through CreateWorker; reaching it
      /// means the per-connection path was bypassed.
      /// </summary>
      protected override List<InteropTask> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostStartPolicyWorker class");
      }

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
            // The worker takes the ViCore interop type, so the SDK-level list is downcast first.
            return new GetVMHostStartPolicyWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }

      #endregion

      #region IWorkItemOutputSink

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetVMHostStartPolicyWorker : CmdletWorker
   {
      public GetVMHostStartPolicyWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      #region Overrides of CmdletWorker

      /// <summary>
      /// Policies are written one host at a time as each is read, so earlier results stay in the
      /// output even if a later host fails.
      /// </summary>
      protected override List<InteropTask> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         foreach (var entity in moList)
         {
            // The cast to VMHostInterop relies on the parameter accepting only hosts.
            try
            {
               // This comes from the VM service, not the system management service used by the
               // other host commands.
               var result = Client.VmService.GetVmHostStartPolicy((VMHostInterop)entity);
               WriteOutput(result);
            }
            catch (VimException e)
            {
                    // A VimException for one host is reported through the error service and the
                    // loop goes on to the next host.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }
         }

         // No tasks are started, so there is nothing to return; output goes straight to the sink.
         return null;
      }

      #endregion
   }
}
