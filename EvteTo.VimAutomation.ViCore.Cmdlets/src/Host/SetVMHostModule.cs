using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VMHostModule = EvteTo.VimAutomation.ViCore.Types.V1.Host.VmHostModule;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Set one of the existing VMkernel modules.</para>
   /// <para type="description">
   /// This cmdlet sets one of the existing VMkernel modules on a EvteTo ESX host.
   /// This cmdlet can be used to change the options used to load a module.
   /// If you only need to configure additional module options while keeping other options unchanged,
   /// you can use the <c>Merge</c> switch.
   /// To get a list of VMkernel modules, use <see cref="GetVMHostModule"/> cmdlet.
   /// </para>
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "VMHostModule", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostModule : BaseCmdlet
   {
      #region Fields

      /// <summary>
      /// One or more modules, each carrying its own host; all get the same options string.
      /// </summary>
      private VMHostModule[] _hostModule;
      /// <summary>
      /// Not null but may be empty; the string is sent as it stands, so an empty string is a value
      /// too.
      /// </summary>
      private string _options;

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">Specifies the VMkernel Modules to be changed.</para>
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
      [ValidateNotNull]
      public VMHostModule[] HostModule
      {
         get { return _hostModule; }
         set { _hostModule = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the VMkernel module options.</para>
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateNotNull]
      [ViParameter(Mandatory = true)]
      public string Options
      {
         // Marked mandatory through ViParameter, so it is checked by the base cmdlet, not by
         // PowerShell's own binding.
         get { return _options; }
         set { _options = value; }
      }

      #endregion

      #region Public Methods

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The modules become the object list that DoWork walks.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_hostModule).ToArray();
         parameterName = "HostModule";
         isServerParameterObnOnly = false;
      }

      public SetVMHostModule()
      {
         // The operation name fills the first slot of each confirmation message.
         _opName = Resources.Strings.Core_SetVMHostModule_OperationName;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client,
                                                  List<VIObjectCoreInterop> moList)
      {
         string ACTION_CAPTION = Resources.Strings.Core_SetVMHostModule_DoWork_ActionCaption;
         // Modules are set one by one, each behind its own confirmation; no error is caught here,
         // so a failure is not handled per module.
         foreach (VmHostModuleInterop module in moList)
         {
            string action = string.Format(Resources.Strings.Core_SetVMHostModule_DoWork_ActionMessage, _opName, module.Name);
            if (ShouldProcess(action, action, ACTION_CAPTION))
            {
               // The updated module from the service is written straight to the pipeline.
               WriteObject(client.SystemManagementService.SetVmHostModule(module, _options));
            }
         }
         // Changes are not run as tasks, so none are handed back.
         return new List<TaskInterop>();
      }
      #endregion
   }
}
