using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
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
   /// Lists the time zones a host can use; each connection's worker performs the lookup.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostAvailableTimeZone", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostAvailableTimeZone : BaseCmdlet,
      ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// Defaults to the placeholder host, so the host is taken from the current context when none
      /// is given.
      /// </summary>
      private VMHost[] _vmHost = Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
      /// <summary> 
      /// Specifies the host you want to list the available time zones for. This parameter is not supported when you are directly connected to an ESX host. 
      /// </summary> 
      [Parameter(ValueFromPipeline = true, Position = 1)]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = false)]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost[] VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
         [DebuggerStepThrough]
         set { _vmHost = value; }
      }

      /// <summary>
      /// A null Name asks for every time zone. Unmatched names are still reported at the end by
      /// EndProcessingErrorHandled.
      /// </summary>
      private string[] _name;
      /// <summary> 
      /// Specifies the name or key of a valid time zone.  If the information about the time zone identified by this parameter cannot be found, then this cmdlet silently continues with the next available time zone. If this parameter is not specified, then the cmdlet returns all the time zones found on your system.
      /// </summary> 
      [Parameter(Position = 0)]
      public string[] Name
      {
         [DebuggerStepThrough]
         get { return _name; }
         [DebuggerStepThrough]
         set { _name = value; }
      }

      private VIServer[] _server;
      /// <summary> 
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. 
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

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Hosts are the objects processed; the Server parameter is used only to resolve host names.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<CoreSdk.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<CoreSdk.VIObjectCoreInterop>(VMHost);
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Never called; GetVMHostAvailableTimeZoneWorker does the retrieval.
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
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostAvailableTimeZoneWorker class");
      }

      /// <summary>
      /// The not-found check must run before the base call flushes the output cache it reads.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Each requested name is matched against the cached output, and names with no match are
         // reported as errors.
         _outputHelper.ReportErrorIfNotFound(Name);
         base.EndProcessingErrorHandled();
      }
      #region ParallelConnectionExecutor implementation

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       string connectionId,
                                       List<CoreSdk.VIObjectCoreInterop> moList)
      {
         return new GetVMHostAvailableTimeZoneWorker(outputSink,
               connectionId,
               moList.DowncastList<CoreSdk.VIObjectCoreInterop, VIObjectCoreInterop>(),
               _name);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion
   }
}
