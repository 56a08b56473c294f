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
   /// <para type="synopsis">The Remove-VM cmdlet removes the virtual machine from the vCenter Server inventory.
   /// Optionally users can add -DeletePermanently parameter to delete the VM from disk and remove all files belonging to it.</para>
   /// </summary> 
   /// <example>
   /// <code>PS C:\>Get-VM MyVM | Remove-VM</code>
   /// <para>This command retrieves the virtual machine called MyVM and removes it from inventory</para>
   /// </example>
   /// <example>
   /// <code>PS C:\>$vm = Get-VM MyVM</code>
   /// <para>The first command retrieves the virtual machine called MyVM and saves it in the $vm variable.</para>
   /// <code>PS C:\>Remove-VM $vm -DeletePermanently</code>
   /// <para>The second command removes the virtual machine from inventory and deletes it from disk.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "VM", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVM : VMTaskBaseCmdlet
   {
      public RemoveVM()
      {
         // The default name is replaced by the DeletePermanently setter when the switch is bound
         // after construction.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveVm_OperationName_RemoveFromInventory");
      }

      #region Parameters

      bool _deletePermanently;

      /// <summary>
      /// Removes the virtual machine also from the disk.
      /// This will cause deletion of .vmx and virtual disk files!
      /// </summary>
      [Parameter]
      [Alias("DeleteFromDisk")]
      public SwitchParameter DeletePermanently
      {
         get { return _deletePermanently; }
         set
         {
            _deletePermanently = value;
            // This name is formatted into every VM's confirmation prompt, so it must be set before
            // DoWork runs.
            if (_deletePermanently)
            {
               _opName = ResourceHelper.ResourceService.GetString("Core_RemoveVm_OperationName_RemoveFromDisk");
            }
         }
      }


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
      /// Passed to VmService.RemoveVM as its async flag for every confirmed VM.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      #endregion

      #region Methods

      protected override Type[] AffectedObjectTypes { get { return _AffectedObjectTypes; } }

      static readonly Type[] _AffectedObjectTypes = new[] { typeof(VirtualMachine) };

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<InventoryInterop.VirtualMachineInterop> vms = CommonUtil.DowncastList<VIObjectCoreInterop, InventoryInterop.VirtualMachineInterop>(CommonUtil.NullToDefault(moList));
         List<InventoryInterop.VirtualMachineInterop> validatedVms = new List<InventoryInterop.VirtualMachineInterop>();

         // Ask confirmation for all VMs
         foreach (InventoryInterop.VirtualMachineInterop vm in vms)
         {
            String actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_RemoveVm_DoWork_ActionMessage"), _opName, vm.Name);
            // Under -WhatIf this returns false, so no VM is added and the removal loop does
            // nothing.
            bool ok = ShouldProcess(actionMessage, actionMessage, ResourceHelper.ResourceService.GetString("Core_RemoveVm_DoWork_ActionCaption"));
            if (ok)
            {
               validatedVms.Add(vm);
            }
         }

         // Execute the command
         List<TaskInterop> taskList = new List<TaskInterop>(validatedVms.Count);
         // Only VMs confirmed in the first loop reach the server. If the pipeline stops during the
         // prompts, no VM has been removed.
         foreach (InventoryInterop.VirtualMachineInterop vm in validatedVms)
         {
            try
            {
               // Execute the command
               taskList.Add(client.VmService.RemoveVM(vm, DeletePermanently, ShouldRunAsync));
            }
            catch (VimException vEx)
            {
               // One VM's failure is written as a non-terminating error, so the other confirmed
               // VMs are still removed.
               _messageHelper.WriteNonTerminatingError(vEx);
            }
            catch (Exception ex)
            {
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }

         // Can be shorter than validatedVms, because a removal that threw adds no task.
         return taskList;
      }

      #endregion

   }
}
