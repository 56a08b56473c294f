/*
 * Copies the state of an existing VAppImpl into a new object through the base constructor that
 * marks it initialized, and keeps the original so AsDefaultFormat can hand it back.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class VAppWrapper : VAppImpl, EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      /// <summary>
      /// Base VAppImpl object wrapped by this class.
      /// </summary>
      private readonly EvteTo.VimAutomation.ViCore.Types.V1.Inventory.InventoryItem _baseObject;

      /// <summary>
      /// Reading properties such as ParentId and Status runs Initialize on the item, so an
      /// uninitialized item is loaded before copying. The custom-field casts throw
      /// InvalidCastException unless CustomFields wraps a Dictionary.
      /// </summary>
      public VAppWrapper(VAppImpl item)
         : base(item.MoRef,
            item.Name,
            (Dictionary<string, string>)((ReadOnlyDictionary<string, string>)item.CustomFields).SourceDictionary,
            (VimClient)((VIObjectCoreInterop)item).Client,
            item.ParentId, item.Status, item.NumCpuShares, item.CpuReservationMhz,
            item.CpuExpandableReservation, item.CpuLimitMhz, item.CpuSharesLevel,
            item.NumMemShares, item.MemReservationMB, item.MemExpandableReservation,
            item.MemLimitMB, item.MemSharesLevel, (EvteTo.Vim.VirtualApp)item.ExtensionData)
      {
         // Holds the original item, not this copy, so later changes to either object stay
         // separate.
         _baseObject = item;
      }

      /// <summary>
      /// Returns the wrapped base object in its default format.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp AsDefaultFormat
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp)_baseObject; }
      }
   }
}
