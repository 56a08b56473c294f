/*
 * Retrieves the firewall default policy of each requested VMHost and writes one policy object per
 * host to the pipeline. The cmdlet class only gathers parameters. GetMoListFromCmdletParameter
 * hands the VMHost array to the base class as a managed-object list. CreateWorker builds a
 * GetVMHostFirewallDefaultPolicyWorker for a connection id, with that list downcast to the ViCore
 * interop type. The worker's DoWork then queries SystemManagementService one host at a time by Id
 * and reports server errors per host, so one failing host does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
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
   /// The Get-VMHostFirewallDefaultPolicy gets firewall default policy settings per VMHost.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostFirewallDefaultPolicy", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostFirewallDefaultPolicy : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      ///<summary>
      /// The VMHost for which to retrieve the params.
      ///</summary>
      [Parameter(
         ValueFromPipeline = true,
         Position = 0
      )]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(
         new Type[] { typeof(VMHost) }, 
         Critical = false
      )]
      [Util10Ps.Provider.ProviderContext]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// The servers to connect.
      /// </summary>
      [Parameter(Position = 1)]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical=true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Starts as the shared DefaultVmHostValue.ArrayInstance rather than null, so the conversion
      /// in GetMoListFromCmdletParameter receives that default array when VMHost is not bound from
      /// the command line or pipeline.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;

      #endregion

      /// <summary>
      /// The base class reads the three out values; here they name the VMHost parameter, pass its
      /// converted array and set the server flag to false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// The Get-VMHostFirewallDefaultPolicy cmdlet logic is implemented in the GetVMHostFirewallDefaultPolicyWorker class
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws NotImplementedException; the host queries run in
         // GetVMHostFirewallDefaultPolicyWorker.DoWork, which is reached through CreateWorker
         // instead.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostFirewallDefaultPolicyWorker class");
      }
      /// <summary>
      /// Builds a worker for one connection id; DowncastList converts the Sdk interop list to the
      /// ViCore interop element type that the worker constructor requires.
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       String connectionId,
                                       List<VIObjectCoreInterop> moList)
      {
         return new GetVMHostFirewallDefaultPolicyWorker(outputSink,
                                                         connectionId,
                                                         CommonUtil.DowncastList<VIObjectCoreInterop, 
                                                                                 ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }
      /// <summary>
      /// Forwards any object to the PowerShell pipeline through Cmdlet.WriteObject.
      /// </summary>
      public void WriteOutput(Object obj)
      {
         WriteObject(obj);
      }
      /// <summary>
      /// Returns null, so the cmdlet declares no affected object types.
      /// </summary>
      protected override Type[] AffectedObjectTypes { get { return null; } }
   }

   /// <summary>
   /// This class gets the VMHost System resource and invokes the Get-VMHostFirewallDefaultPolicy API.
   /// </summary>
   public class GetVMHostFirewallDefaultPolicyWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      public GetVMHostFirewallDefaultPolicyWorker(ThreadSafeList outputSink,
                                                  String connectionId,
                                                  List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      /// <summary>
      /// Handles the hosts one at a time in list order and returns null rather than a task list.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The explicit VMHostInterop loop variable casts each element, so a list entry of another
         // type throws InvalidCastException outside the try block.
         foreach (VMHostInterop vmHost in moList)
         {
            try
            {
               // The policy is looked up by the host's Id, not by passing the host object as the
               // other workers do.
               VMHostFirewallDefaultPolicyInterop defaultPolicy = 
                  Client.SystemManagementService.GetVMHostFirewallDefaultPolicy(vmHost.Id);
               WriteOutput(defaultPolicy);
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // Only VimException is caught: it goes to the shared ErrorService and the loop
               // continues with the next host, while any other exception leaves DoWork.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         return null;
      }
   }
}
