/*
 * Implements the Remove-Snapshot cmdlet by describing its input, with no removal call of its own.
 * The bound snapshots become the object list, Snapshot is the affected type and the RunAsync
 * switch feeds ShouldRunAsync. The RemoveChildren switch is stored as a bool next to them.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System.Collections.Generic;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;

   /// <summary>
   /// This cmdlet removes snapshot from Virtual Machine.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "Snapshot", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess=true)]
   public class RemoveSnapshot : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private Types.V1.VM.Snapshot[] _snapshot;
      private bool _removeChildren;
      private bool _runAsync;

      #region CmdletParameters

      /// <summary>
      /// Mandatory is set on the PowerShell Parameter attribute itself, and ValidateNotNull rejects
      /// a null value at binding.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ValidateNotNull]
      public Types.V1.VM.Snapshot[] Snapshot
      {
         get { return _snapshot; }
         set { _snapshot = value; }
      }

      [Parameter]
      public SwitchParameter RemoveChildren
      {
         get { return _removeChildren; }
         // The setter stores the switch as a plain bool through SwitchParameter's implicit
         // conversion.
         set { _removeChildren = value; }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      protected override bool ShouldRunAsync
      {
         get
         {
            // Reports the RunAsync switch as the asynchronous flag the base class reads.
            return _runAsync;
         }
      }

      #endregion CmdletParameters

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Snapshot);
         parameterName = "Snapshot";
         // The flag is false, and this cmdlet declares no Server parameter.
         isServerParameterObnOnly = false;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Types.V1.VM.Snapshot) }; }
      }
   }
}
