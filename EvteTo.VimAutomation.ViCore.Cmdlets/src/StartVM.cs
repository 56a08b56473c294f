/*
 * Defines the Start-VM cmdlet, built on VMTaskBaseCmdlet, with Low confirm impact. The constructor
 * loads the operation name from the resource service by key. The RunAsync switch is reported to
 * the base class through ShouldRunAsync, and VirtualMachine is given as the affected object type.
 */
#region Using Directives

using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsLifecycle.Start, "VM",
      ConfirmImpact = ConfirmImpact.Low,
      SupportsShouldProcess = true)]
   public class StartVM : VMTaskBaseCmdlet
   {
      #region constructor

      public StartVM()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_StartVm_Ctor_OperationName");

      }

      #endregion

      #region private fields

      /// <summary>
      /// Stays false unless -RunAsync is passed.
      /// </summary>
      private bool _runAsync;

      #endregion
      
      #region Cmdlet Parameters

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// The base class reads this override; it simply returns the value of the RunAsync switch.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      #endregion

      #region BaseCmdlet Overrides
      protected override Type[] AffectedObjectTypes
      {
         // A new one-element array is built on each read, holding the VirtualMachine inventory
         // type.
         get { return new[] { typeof(ViCore.Types.V1.Inventory.VirtualMachine) }; }
      }

      #endregion
   }
}
