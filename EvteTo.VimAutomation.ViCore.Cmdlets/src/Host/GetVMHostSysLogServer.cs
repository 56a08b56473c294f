/*
 * Retrieves the remote syslog server configuration of hosts, with the cmdlet class handling
 * parameters and a worker class doing the per-host queries. The cmdlet turns the VMHost values
 * into a list of managed objects in GetMoListFromCmdletParameter. CreateWorker receives an output
 * sink, a connection id and a list of objects, and builds a worker from them. The worker's DoWork
 * asks the system management service for each host's syslog setting and writes each result out. A
 * VimException for one host is passed to the error service, and the loop moves on to the next
 * host.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para>
   /// <para>The Get-VMHostSysLogServer cmdlet retrieves information about the remote syslogging configuration for a specified host.</para>
   /// </para>
   /// </summary>
   ///
   /// <example>
   /// <code>
   /// PS> Get-VMHost -Name "esx01" | Get-VMHostSysLogServer
   /// </code>
   /// <para>This command gets the syslogging configuration for the host named esx01.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Get, "VMHostSysLogServer")]
   public class GetVMHostSysLogServer : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Starts as DefaultVmHostValue.ArrayInstance rather than null, so the field holds that
      /// default until the VMHost parameter is bound.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Specifies the host to get the vSphere Syslog server configuration information from.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ProviderContext]
      [VmHostContextParameter]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [Alias("Host")]
      [ObnArgumentTransformation(new[] { typeof(VMHost) })]
      [ViParameterAttribute(Mandatory = true)]
      public VMHost[] VMHost
      {
         get
         {
            return _vmHost;
         }
         set
         {
            _vmHost = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers to perform the operation on. If no server is specified, then EvteTo vSphere PowerCLI uses the default servers.</para>
      /// </summary>
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      /// <summary>
      /// Connections are taken from the Server parameter through the base helper
      /// GetConnectionListFromParameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Hands the bound hosts to the framework under the parameter name "VMHost", and sets
      /// isServerParameterObnOnly to true, unlike Get-VMHostStorage, which passes false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
      out string parameterName,
      out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// The base-class overload that takes a client always throws, because the per-host work runs
      /// in GetVMHostSysLogServerWorker, which is built through CreateWorker.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostSysLogServerWorker class");
      }

      /// <summary>
      /// Downcasts the list from the Sdk VIObjectCoreInterop type to the ViCore VIObjectCoreInterop
      /// type that the worker's constructor expects.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         return new GetVMHostSysLogServerWorker(outputSink, connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }

      /// <summary>
      /// Writes an object to the PowerShell pipeline through WriteObject.
      /// </summary>
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   /// <summary>
   /// Runs the lookups for the objects it receives, and has no state beyond what the CmdletWorker
   /// base holds.
   /// </summary>
   public class GetVMHostSysLogServerWorker : CmdletWorker
   {
      public GetVMHostSysLogServerWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      protected override List<TaskInterop> DoWork(List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The foreach casts each element to VMHostInterop, so the list must contain only hosts,
         // and a failed cast would surface outside the try block.
         foreach (VMHostInterop vmhost in moList)
         {
            try
            {
               WriteOutput(Client.SystemManagementService.GetVmHostSysLogServer(vmhost));
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
            {
               // Only a VimException is caught here; it is reported and the loop continues with
               // the next host, while any other exception type ends the loop.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
            }
         }

         // Returns null because the lookup starts no server tasks.
         return null;
      }
   }
}
