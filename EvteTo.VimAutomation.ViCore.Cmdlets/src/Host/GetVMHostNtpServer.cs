/*
 * Defines the Get-VMHostNtpServer cmdlet, which resolves hosts and servers from its parameters and
 * leaves the per-connection work to GetVMHostNtpServerWorker. The base class takes the host list
 * from GetMoListFromCmdletParameter and the connections from ConnectionListFromParameter. It then
 * calls CreateWorker with a connection id and an object list, and the worker writes its results
 * back through WriteOutput.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Gets the NTP servers configured for the specified ESX/ESXi hosts.</para>
   /// <para type="description">The Get-VMHostNtpServer cmdlet gets the NTP servers configured for the specified ESX/ESXi hosts.</para>
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostNtpServer", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostNtpServer : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// <para type="description">Specifies the ESX/ESXi host on which the NTP server will be retrieved.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Alias("Host")]
      [ObnArgumentTransformation(new Type[] { typeof(Types.V1.Inventory.VMHost) })]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ProviderContext]
      public Types.V1.Inventory.VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      /// <summary>
      /// Defaults to DefaultVmHostValue.ArrayInstance rather than null when no host is bound.
      /// </summary>
      private Types.V1.Inventory.VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(Types.V1.VIServer) }, Critical = true)]
      public Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private Types.V1.VIServer[] _server;
      #endregion

      #region Overrides

      /// <summary>
      /// Connections are derived from the Server parameter; when Server is unset, null is passed to
      /// the helper.
      /// </summary>
      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(_server);
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Supplies the host array, converted to core interop objects, as the work list; Server is
      /// not treated as OBN-only.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = nameof(VMHost);
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Always throws; the work runs in the worker built by CreateWorker.
      /// </summary>
      protected override List<Task> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostNtpServerWorker class");
      }

      /// <summary>
      /// Downcasts the SDK object list to ViCore interop objects; no parameter values are passed
      /// because the worker needs only the hosts.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                                string connectionId,
                                                List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetVMHostNtpServerWorker(outputSink,
                                                    connectionId,
                                                    CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList));
      }

      /// <summary>
      /// Lets the worker emit results through the cmdlet's WriteObject.
      /// </summary>
      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
      #endregion
   }
}
