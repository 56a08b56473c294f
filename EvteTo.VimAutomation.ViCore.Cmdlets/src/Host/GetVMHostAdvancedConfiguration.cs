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
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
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
   /// Deprecated in favour of Get-AdvancedSetting; it still works but also emits an obsolete
   /// warning.
   /// </summary>
   [Obsolete("Use Get-AdvancedSetting cmdlet instead.")]
   [Cmdlet(VerbsCommon.Get, "VMHostAdvancedConfiguration", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostAdvancedConfiguration : BaseCmdlet,
      ParallelConnectionExecutor
   {
      #region Parameters

      private string[] _name;
      /// <summary> 
      /// Specifies the name of an advanced option. To see the list of available options, run the Get-AdvancedSetting cmdlet. The Name parameter takes precedence over the Key parameter. 
      /// </summary> 
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         [DebuggerStepThrough]
         get { return _name; }
         [DebuggerStepThrough]
         set { _name = value; }
      }

      /// <summary>
      /// Starts as the default-host placeholder, so when no host is given the host comes from
      /// context instead of being null.
      /// </summary>
      private VMHost[] _vmHost = Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
      /// <summary> 
      /// Specifies the hosts whose advanced configuration you want to retrieve. 
      /// </summary> 
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      [ProviderContext(SearchUp = true)]
      [ValidateNotNullOrEmpty]
      [Alias("Host")]
      [ViParameter(Mandatory = true)]
      public VMHost[] VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
         [DebuggerStepThrough]
         set { _vmHost = value; }
      }

      private VIServer[] _server;
      /// <summary> 
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer. 
      /// </summary> 
      [Parameter(ValueFromPipeline = true)]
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
      /// Tells the base class which parameter holds the hosts. Servers are used only to resolve
      /// host names, not as a separate target list.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<CoreSdk.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<CoreSdk.VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = true;
      }

      protected override void BeforeDoWork(VIConnection connection, List<CoreSdk.VIObjectCoreInterop> moList)
      {
         base.BeforeDoWork(connection, moList);
         // Registered on each connection's pass so the deprecation warning reaches the user
         // alongside the output.
         RegisterObsoleteWarning(Strings.ViCore_GetVMHostAdvancedConfiguration_ObsoleteWarning, false);
      }

      // override DoWork to avoid a warning when compiling
      // this cmdlet worker
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Never called; GetVMHostAdvancedConfigurationWorker does the work.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostAdvancedConfigurationWorker class");
      }

      #region ParallelConnectionExecutor implementation
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       string connectionId,
                                       List<CoreSdk.VIObjectCoreInterop> moList)
      {
         // Only the option names are passed; a null Name is handed to the worker unchanged.
         return new GetVMHostAdvancedConfigurationWorker(outputSink,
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
