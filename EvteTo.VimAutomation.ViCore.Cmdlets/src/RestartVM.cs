using System;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System.Management.Automation;

   /// <summary>
   /// <para type="synopsis">Restarts virtual machines.</para>
   /// <para type="description">The Restart-VM cmdlet restarts the specified virtual machines.</para>
   /// </summary>
   /// <example>
   ///   <code>PS C:\> Restart-VM –VM $myVMlist</code>
   ///   <para>This command restarts the virtual machines stored in the $myVMlist variable.</para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Restart, "VM", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RestartVM : VMTaskBaseCmdlet
   {
      /// <summary>
      /// Sets only the operation name, the affected type and the async switch. The restart itself
      /// comes from VMTaskBaseCmdlet.
      /// </summary>
      public RestartVM()
      {
         _opName = Resources.Strings.Core_RestartVm_Ctor_OperationName;
      }

      protected override Type[] AffectedObjectTypes { get { return _AffectedObjectTypes; } }

      private static Type[] _AffectedObjectTypes = new[] { typeof(VirtualMachine) };

      bool _runAsync;

      /// <summary>
      /// <para type="description">Run the command asynchronously and return immediately.
      /// The result of the execution can be queried through the dollar question (?) variable or through GetTask-related cmdlets</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// False unless -RunAsync is given. With ConfirmImpact High, the default $ConfirmPreference
      /// prompts before each restart.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }
   }
}
