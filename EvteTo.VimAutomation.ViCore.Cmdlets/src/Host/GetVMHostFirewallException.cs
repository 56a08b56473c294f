using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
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
   /// The Get-VMHostFirewallException cmdlet enables the retrieval of firewall 
   /// exceptions of specified VMHost or a set/subset of its firewall exceptions.
   /// By default returned are all of the VMHost's firewall exceptions,
   /// which could be filtered if needed by Name, i.e. Firewall service names, 
   /// Port number and/or Enabled state.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostFirewallException", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostFirewallException : BaseCmdlet, ParallelConnectionExecutor
   {
      public GetVMHostFirewallException()
      {
         // Enabled is skipped during parameter backup because it is a non-nullable bool over a
         // nullable field; _enabled alone records whether the user set it.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Enabled" });
      }
      #region Parameters

      /// <summary>
      /// Specifies one or more names of firewall services. 
      /// </summary>
      [Parameter(Mandatory = false, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Single or array of VMHosts whose firewall exceptions will be retrieved.
      /// </summary>
      [Parameter(
         Position = 1,
         ValueFromPipeline = true
      )]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(
         new Type[] { typeof(VMHost) }
      )]
      [Util10Ps.Provider.ProviderContext]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// Specifies one or more port numbers. 
      /// This cmdlet returns the firewall exception that correspond to specified services and ports.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 65535)]
      [ValidateNotNullOrEmpty]
      public int[] Port
      {
         get { return _port; }
         set { _port = value; }
      }

      /// <summary>
      /// Specifies whether the firewall is enabled or not.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public Boolean Enabled
      {
         get
         {
            // The getter reports false when Enabled was never set, but the worker gets _enabled
            // itself, so "unset" (null) still means no filter on enabled state.
            return _enabled.GetValueOrDefault();
         }
         set
         {
            _enabled = value;
         }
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

      #endregion


      #region Private member

      /// <summary>
      /// There is no default host array here, unlike the other host cmdlets in this set, so hosts
      /// must come from the parameter, the pipeline or the host context.
      /// </summary>
      private VMHost[] _vmHost;
      private String[] _name;
      private int[] _port;
      private Boolean? _enabled;
      private VIServer[] _server;

      #endregion

      protected override Type[] AffectedObjectTypes { get { return null; } }

      /// <summary>
      /// Each cmdlet fills the same three outputs; only the hosts and the parameter name change
      /// between them.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Get-VMHostFirewallException cmdlet logic is implemented in the GetVMHostFirewallExceptionWorker class
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostFirewallExceptionWorker class");
      }

      /// <summary>
      /// The filters are passed by value; null for any of them means that filter is not applied.
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       String connectionId,
                                       List<VIObjectCoreInterop> moList)
      {
         return new GetVMHostFirewallExceptionWorker(outputSink,
                                                     connectionId,
                                                     CommonUtil.DowncastList<VIObjectCoreInterop,
                                                                             ViCore.Interop.V1.VIObjectCoreInterop>(moList),
                                                     _name,
                                                     _port,
                                                     _enabled);
      }
      public void WriteOutput(Object obj)
      {
         WriteObject(obj);
      }
   }
   /// <summary>
   /// This class gets the VMHost resource and invokes GetVMHostFirewallException API.
   /// </summary>
   public class GetVMHostFirewallExceptionWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string[] _name;
      private readonly int[] _port;
      private readonly Boolean? _enabled;


      public GetVMHostFirewallExceptionWorker(ThreadSafeList outputSink,
                                              String connectionId,
                                              List<ViCore.Interop.V1.VIObjectCoreInterop> moList,
                                              string[] name,
                                              int[] port,
                                              bool? enabled)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _enabled = enabled;
         _port = port;
      }

      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         foreach (VMHostInterop vmHost in moList)
         {
            try
            {
               // Filtering by name, port and enabled state is done inside the service call, not in
               // this loop.
               List<ViCore.Types.V1.Host.VMHostFirewallException> firewallExceptions =
                  Client.SystemManagementService.GetVMHostFirewallExceptions(vmHost, _name, _port, _enabled);
               // The true argument is passed along with the list; its effect is decided by the
               // base WriteOutput overload.
               WriteOutput(firewallExceptions, true);
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // A failure on one host is reported, and the remaining hosts are still queried.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         return null;
      }
   }
}
