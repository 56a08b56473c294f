/*
 * Shared base for the New- device cmdlets: it takes the target virtual machines from the VM
 * parameter or pipeline plus an optional Server list, and tells the base cmdlet that VM is the
 * source of the managed objects and VirtualMachine the affected type. Subclasses supply
 * CmdletName, which also appears in the obsolete warning, and their own per-machine work.
 */
using EvteTo.VimAutomation.ViCore.Util10.Utils;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public abstract class VirtualDeviceCreator : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Cmdlet parameters
      
      private VirtualMachine[] _vm;
      private VIServer[] _server;


      [Parameter(ValueFromPipeline = true, Position = 0), ViParameter(Mandatory = true)]
      [ValidateNotNull]
      [Obsolete("Passing multiple values to this parameter is obsolete.")]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set
         {
            // More than one machine is still accepted and stored, but an obsolete warning naming
            // the VM parameter and the subclass's CmdletName is registered first.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(String.Format(Strings.Core_PassingMultipleValues_Obsolete, "VM", CmdletName), true);
            }
            _vm = value;
         }
      }
      
	  [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion 
      
      #region Visible methods

      protected abstract string CmdletName { get; }
		
	  protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)	
      {
         // Converts the bound VM array to interop objects and reports "VM" as the parameter they
         // came from, with isServerParameterObnOnly set to true.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vm);
         parameterName = "VM";
         isServerParameterObnOnly = true;
      }
      
      protected override System.Type[] AffectedObjectTypes
      {
         // A new one-element array is built on each read.
         get { return new[] {typeof(VirtualMachine)}; }
      }
      #endregion 
   }
}
