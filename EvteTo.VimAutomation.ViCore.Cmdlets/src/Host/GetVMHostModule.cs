/*
 * Lists the VMkernel modules of each requested VMHost, optionally narrowed by module name, and
 * writes every module as a separate pipeline object. The cmdlet class collects Name, VMHost and
 * Server. Target connections come from Server through ConnectionListFromParameter, and the hosts
 * reach the base class through GetMoListFromCmdletParameter. CreateWorker then builds a
 * GetVMHostModuleWorker that carries the same name filter for a given connection id. The worker
 * asks SystemManagementService for each host's modules and streams them out, reporting server
 * errors per host without aborting the loop.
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
   /// The Get-VMHostModule gets VMkernel module for specified VMHosts. 
   /// By default returned are all of the VMHosts' modules, 
   /// which could be filtered if needed only those of a given 
   /// set/subset with names as criterion.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostModule")]
   public class GetVMHostModule : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// Indicates the names of the modules to return
      /// </summary>
      [Parameter(Mandatory = false, Position = 0)]
      [ValidateNotNullOrEmpty]
      public String[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Indicates the VMHosts for which to return the modules.
      /// </summary>
      [Parameter(
         Position = 1,
         ValueFromPipeline = true
      )]
      [Alias("Host")]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(VMHost) })]
      [Util10Ps.Provider.ProviderContext]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// The servers to connect.
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion


      #region Private members

      /// <summary>
      /// Defaults to the shared DefaultVmHostValue.ArrayInstance instead of null, so an unbound
      /// VMHost still yields an array for MoHelper.ConvertToVersion.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;
      /// <summary>
      /// Stays null unless Name is bound; ValidateNotNullOrEmpty ensures that a bound value is
      /// never an empty array.
      /// </summary>
      private String[] _name; //Name of the module
      #endregion

      /// <summary>
      /// Connections are taken from the Server parameter; unlike the other cmdlets here, Server
      /// also accepts pipeline input in this cmdlet.
      /// </summary>
      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      /// <summary>
      /// No affected object types are declared, so this returns null.
      /// </summary>
      protected override Type[] AffectedObjectTypes { get { return null; } }

      /// <summary>
      /// Reports the hosts under the parameter name VMHost and sets the server flag to false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Get-VMHostModule cmdlet logic is implemented in the GetVMHostModuleWorker class
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws; the module lookup is done by GetVMHostModuleWorker.DoWork through
         // CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostModuleWorker class");
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       String connectionId,
                                       List<VIObjectCoreInterop> moList)
      {
         // The same _name array reference goes to every worker created, so each connection applies
         // an identical module filter.
         return new GetVMHostModuleWorker(outputSink,
                                          connectionId,
                                          CommonUtil.DowncastList<VIObjectCoreInterop,
                                                                  ViCore.Interop.V1.VIObjectCoreInterop>(moList),
                                                                  _name);
      }
      /// <summary>
      /// Writes the given object to the PowerShell pipeline via WriteObject.
      /// </summary>
      public void WriteOutput(Object obj)
      {
         WriteObject(obj);
      }
   }
   /// <summary>
   /// This class gets the VMHost resource and invokes GetVmHostModule API.
   /// </summary>
   public class GetVMHostModuleWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      /// <summary>
      /// Holds the name filter for the worker's whole lifetime; it is assigned once in the
      /// constructor and may be null.
      /// </summary>
      private readonly string[] _name;

      public GetVMHostModuleWorker(ThreadSafeList outputSink,
                                             String connectionId,
                                             List<ViCore.Interop.V1.VIObjectCoreInterop> moList, string[] name)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
      }

      /// <summary>
      /// Returns null, so the caller receives no task list; all results leave through WriteOutput.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The foreach cast to VMHostInterop happens outside the try, so a non-host element ends
         // DoWork with InvalidCastException.
         foreach (VMHostInterop vmHost in moList)
         {
            try
            {
               // The host object and the filter are passed as given; when Name was not supplied,
               // the service receives null for the filter.
               IEnumerable<VmHostModuleInterop> modules =
                  Client.SystemManagementService.GetVmHostModule(vmHost, _name);

               // Each module is written as its own output object rather than as one collection; an
               // empty result writes nothing for that host.
               foreach (VmHostModuleInterop module in modules)
               {
                  WriteOutput(module);
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // A VimException from the query or from enumerating the modules is sent to
               // ErrorService and the next host is processed; modules already written for this
               // host stay in the output.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         return null;
      }
   }
}
