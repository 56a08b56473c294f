/*
 * Wraps an existing resource pool in a new, fully loaded ResourcePoolImpl built from the item's
 * current property values, while keeping the original item for AsDefaultFormat. Reading those
 * values runs the item's Initialize, so wrapping a promise fetches it from the server first.
 */
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using ManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
using ResourcePool = EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.ResourcePoolImpl;
using ResourcePoolWrapperDefaultImpl = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class ResourcePoolWrapper : ResourcePool, Interop.V1.InventoryWrapper
   {
      private readonly InventoryItem _baseObject;
         
      /// <summary>
      /// Custom fields are passed as the source dictionary behind the item's read-only dictionary,
      /// so CustomFields must be that read-only type or the cast throws.
      /// </summary>
      public ResourcePoolWrapper(ResourcePool item)
         : base(item.Name, item.MoRef, (VimClient)((VIObjectCoreInterop)item).Client,
         item.CpuExpandableReservation, item.CpuLimitMHz, item.CpuReservationMHz, item.NumCpuShares, 
         item.CpuSharesLevel, item.MemExpandableReservation, item.MemLimitMB, item.MemReservationMB, 
         item.MemSharesLevel, item.NumMemShares, item.ParentId, (Dictionary<string, string>)((Util.ReadOnlyDictionary<string,string>)item.CustomFields).SourceDictionary, (Vim.ResourcePool)item.ExtensionData)
      {
         _baseObject = item;
      }

      /// <summary>
      /// Returns the wrapped original item, not this copy, cast to the public ResourcePool type.
      /// </summary>
      public ResourcePoolWrapperDefaultImpl AsDefaultFormat { [DebuggerStepThrough] get { return (ResourcePoolWrapperDefaultImpl)_baseObject; } }
   }
}
