/*
 * Implements the Get-VMHostSnmp cmdlet, which reads the SNMP settings of hosts. Before any work,
 * the cmdlet fails with a not-connected error when Server is unbound and there are no default
 * clients. It then builds its host list from VMHost, using an empty list when VMHost is null, and
 * passes that list to GetVMHostSnmpWorker, which queries each host and writes the result.
 * BeginProcessingErrorHandled saves the VMHost value, and ProcessRecordErrorHandled restores it
 * after each record, so each record starts from the value present at BeginProcessing.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using InteropTask = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.Get, "VMHostSnmp")]
   public class GetVMHostSnmp : BaseCmdlet, ParallelConnectionExecutor
   {
      private VIServer[] _server;
      private VMHost[] _vmHost;
      /// <summary>
      /// Holds _vmHost as it stood when BeginProcessing ran; the value is restored after every
      /// record.
      /// </summary>
      private VMHost[] _savedVMHostValue;

      #region Parameters

      /// <summary>
      /// Has no Parameter attribute; a null value becomes an empty host list in
      /// GetMoListFromCmdletParameter.
      /// </summary>
      [Alias("Host")]
      [VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// Server is the pipeline and position-0 input here, unlike the host-based cmdlets.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ObnArgumentTransformation(typeof(Types.V1.VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region Overrides of ConnectedAccessObservingCmdlet

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The null fallback gives the base an empty list instead of null.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VMHost) ?? new List<VIObjectCoreInterop>();
         parameterName = "VMHost";

         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Without a Server argument the cmdlet relies on default clients, so an empty or missing
         // DefaultClientList raises the not-connected error before any work.
         if (_server == null)
         {
            if (DefaultClientList == null || DefaultClientList.Length == 0)
            {
               MessageHelper.ThrowNotConnectedError();
            }
         }
         // Reached only when the not-connected error was not raised.
         return true;
      }

      protected override List<InteropTask> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostSnmpWorker class");
      }

      protected override void BeginProcessingErrorHandled()
      {
         base.BeginProcessingErrorHandled();
         // The value is captured after the base begin step, so it reflects what that step leaves.
         _savedVMHostValue = _vmHost;
      }

      protected override void ProcessRecordErrorHandled()
      {
         base.ProcessRecordErrorHandled();
         // Runs after the base record step, so whatever that step put in _vmHost is replaced and
         // the next record sees the saved value.
         _vmHost = _savedVMHostValue;
      }

      #endregion

      #region Implementation of ParallelConnectionExecutor

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
            // Only the downcast object list is passed; this worker takes no other settings.
            return new GetVMHostSnmpWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }

      #endregion

      #region IWorkItemOutputSink

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetVMHostSnmpWorker : CmdletWorker
   {
        public GetVMHostSnmpWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      #region Overrides of CmdletWorker

      protected override List<InteropTask> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // An empty list, as produced for a null VMHost, runs no queries and writes nothing.
         foreach (var entity in moList)
         {
            try
            {
               // The cast assumes every entry is a host.
               var result = Client.SystemManagementService.GetVmHostSnmp((VMHostInterop)entity);
               WriteOutput(result);
            }
            catch (VimException e)
            {
                    // Handled per host, so the remaining hosts are still queried.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         // Returns no task list; output goes only through WriteOutput.
         return null;
      }

      #endregion
   }
}
