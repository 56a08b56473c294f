/*
 * Defines the Start-VApp cmdlet with Low confirm impact. The class itself only sets the operation
 * name from the resource strings; everything else it does is defined by VAppCmdletBase.
 */
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The EvteTo.VimAutomation.Start-VApp cmdlet will start
   /// Virtual Applications.
   /// </summary>
   [Cmdlet(VerbsLifecycle.Start, "VApp",
      ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class StartVApp : VAppCmdletBase
   {
      #region constructor
      public StartVApp()
      {
         // The operation name is read from the resource strings when the cmdlet object is created.
         _opName = Strings.Core_StartVApp_OperationName;
      }

      #endregion
   }
}
