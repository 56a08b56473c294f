/*
 * Builds a VirtualMachineImpl copy of an existing virtual machine by passing each of its values to
 * the base constructor, so the wrapper behaves as a full VirtualMachineImpl. It keeps the source
 * item so that AsDefaultFormat returns that item as a VirtualMachine.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class VirtualMachineWrapper : EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VirtualMachineImpl, EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      private readonly Types.V1.Inventory.InventoryItem _baseObject;

      /// <summary>
      /// Custom fields are unwrapped to their backing dictionary, so item.CustomFields must be a
      /// Util.ReadOnlyDictionary whose SourceDictionary is a Dictionary&lt;string, string&gt;;
      /// otherwise the cast throws InvalidCastException and construction fails.
      /// </summary>
      public VirtualMachineWrapper(Inventory.VirtualMachineImpl item)
        : base(
            item.Id, 
            item.Name, 
            item.PowerState,
            item.Notes, 
            item.NumCpu,
            item.MemoryMB,            
            item.VMHostId,
            item.FolderId,
            item.ResourcePoolId,            
            (VimClient)((VIObjectCoreInterop)item).Client,
            item.DatastoreIdList,
            (Dictionary<string, string>)((Util.ReadOnlyDictionary<string, string>)item.CustomFields).SourceDictionary,
            item.HARestartPriority,
            item.HAIsolationResponse,
            item.DrsAutomationLevel,
            item.ParentClusterId,
            item.VMSwapfilePolicy,
            item.Version,
            item.PersistentId,
            item.UsedSpaceGB,
            item.ProvisionedSpaceGB,
          (EvteTo.Vim.VirtualMachine)item.ExtensionData)
      {
         _baseObject = item;
      }

      /// <summary>
      /// Hides the base AsDefaultFormat and returns the wrapped source item, cast back to
      /// VirtualMachine, rather than this object.
      /// </summary>
      public new Types.V1.Inventory.VirtualMachine AsDefaultFormat
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (Types.V1.Inventory.VirtualMachine)_baseObject; }
      }
   }
}
