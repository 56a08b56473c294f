using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using InventoryInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

   /// <summary>
   /// <para type="synopsis">The Remove-VApp cmdlet removes the vApp from the vCenter Server inventory.</para>
   /// <para type="description">The cmdlet also supports the -DeletePermanently parameter to delete the vApp from disk and remove all files - meaning that the .ovf and .mf will be removed.</para>
   /// </summary> 
   /// <example>
   /// <code>PS C:\>Get-VApp MyvApp | Remove-VApp</code>
   /// <para>This command retrieves the vApp called MyvApp and removes it from inventory</para>
   /// </example>
   /// <example>
   /// <code>PS C:\>$vApp = Get-VApp MyvApp</code>
   /// <para>The first command retrieves the vApp called MyvApp and saves it in the $vApp variable.</para>
   /// <code>PS C:\>Remove-VApp $vApp -DeletePermanently</code>
   /// <para>The second command removes the vApp from inventory and deletes it from disk.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "VApp", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVApp : VAppCmdletBase
   {
      public RemoveVApp()
      {
         // The default name is replaced by the DeletePermanently setter, which runs after
         // construction when the switch is bound.
         _opName = Resources.Strings.Core_RemoveVApp_OperationName_RemoveFromInventory;
      }

      #region Parameters

      bool _deletePermanently;

      /// <summary>
      /// Removes the vApp also from disk.
      /// This will cause removal of vApp files - .ovf and .mf!
      /// </summary>
      [Parameter]
      [Alias("DeleteFromDisk")]
      public SwitchParameter DeletePermanently
      {
         get { return _deletePermanently; }
         set
         {
            _deletePermanently = value;
            if (_deletePermanently)
            {
               _opName = Resources.Strings.Core_RemoveVApp_OperationName_RemoveFromDisk;
            }
         }
      }

      #endregion

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<InventoryInterop.VAppInterop> vapps = CommonUtil.DowncastList<VIObjectCoreInterop, InventoryInterop.VAppInterop>(CommonUtil.NullToDefault(moList));
         List<InventoryInterop.VAppInterop> validatedVapps = new List<InventoryInterop.VAppInterop>();

         // Ask confirmation for all vApps
         foreach (InventoryInterop.VAppInterop vapp in vapps)
         {
            String actionMessage = string.Format(Resources.Strings.Core_RemoveVApp_DoWork_ActionMessage, _opName, vapp.Name);
            // ShouldProcess also returns false under -WhatIf, so vApps only described there never
            // reach validatedVapps.
            bool ok = ShouldProcess(actionMessage, actionMessage, Resources.Strings.Core_RemoveVApp_DoWork_ActionCaption);
            if (ok)
            {
               validatedVapps.Add(vapp);
            }
         }

         // No removal starts until every prompt has been answered. Capacity is an upper bound,
         // because a failed removal adds no task.
         List<TaskInterop> taskList = new List<TaskInterop>(validatedVapps.Count);
         foreach (InventoryInterop.VAppInterop vapp in validatedVapps)
         {
            try
            {
               // Execute the command
               taskList.Add(client.VappService.RemoveVApp(vapp, DeletePermanently, ShouldRunAsync));
            }
            catch (VimException vEx)
            {
               // Each vApp's failure is reported as a non-terminating error, and the loop goes on
               // with the next vApp.
               _messageHelper.WriteNonTerminatingError(vEx);
            }
            catch (Exception ex)
            {
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }

         // May hold fewer tasks than validatedVapps if some removals threw.
         return taskList;
      }
   }
}
