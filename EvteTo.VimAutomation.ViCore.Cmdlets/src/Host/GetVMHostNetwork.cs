/*
 * Supplies the Get-VMHostNetwork parameters and passes the requested hosts to a worker for each
 * connection id. GetMoListFromCmdletParameter converts the VMHost array into the base class's
 * managed-object list and reports it under the name Host. CreateWorker wraps a connection id and
 * that list, downcast to the ViCore interop type, in a GetVmHostNetworkWorker. WriteOutput
 * forwards objects to WriteObject.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// The Get-VMHostNetwork cmdlet retrieves network configuration info 
   /// for single or multiple VM hosts.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostNetwork", ConfirmImpact = ConfirmImpact.None)]
   public class GetVmHostNetwork : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// The VMHost to retrieve.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(VMHost) })]
      [Util10Ps.Provider.ProviderContext(SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// The server(s) on which to operate.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical=true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Initialized to DefaultVmHostValue.ArrayInstance, so the conversion below gets that default
      /// array rather than null when VMHost is unbound.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;
      #endregion

      /// <summary>
      /// Returns null: no affected object types are declared.
      /// </summary>
      protected override Type[] AffectedObjectTypes { get { return null; } }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         // Uses the alias Host as the reported parameter name, whereas the other cmdlets here
         // report VMHost.
         parameterName = "Host";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Get-VmHostNetwork cmdlet logic is implemented in the GetVmHostNetworkWorker class
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws NotImplementedException; work goes through CreateWorker and
         // GetVmHostNetworkWorker instead.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVmHostNetworkWorker class");
      }
      public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       String connectionId,
                                       List<VIObjectCoreInterop> moList)
      {
         // DowncastList turns the Sdk interop list into the ViCore interop list that the worker
         // constructor expects; no other parameter is forwarded.
         return new GetVmHostNetworkWorker(outputSink,
                                         connectionId,
                                         CommonUtil.DowncastList<VIObjectCoreInterop,
                                                                 ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }
      /// <summary>
      /// Sends the object to the pipeline with Cmdlet.WriteObject.
      /// </summary>
      public void WriteOutput(Object obj)
      {
         WriteObject(obj);
      }
   }
}
