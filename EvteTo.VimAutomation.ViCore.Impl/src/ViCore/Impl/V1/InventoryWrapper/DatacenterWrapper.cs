/*
 * Makes a datacenter that is also an InventoryWrapper: the base DatacenterImpl is rebuilt as fully
 * initialized from the item's name, moRef, parent folder id, client, custom fields and extension
 * data, and the item itself is kept for AsDefaultFormat.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using Task = System.Threading.Tasks.Task;
   using Impl.V1.Inventory;

   public class DatacenterWrapper :
      DatacenterImpl,
      EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      // This wraps the actual object.
      readonly InventoryItem _baseObject;

      public DatacenterWrapper(DatacenterImpl item) :
         base(
            item.Name,
            item.MoRef,
            null,
            null,
            item.ParentFolderId,
            null,
            (VimClient)((VIObjectCoreInterop)item).Client,
            ((Util.ReadOnlyDictionary<string, string>)item.CustomFields).SourceDictionary,
            (EvteTo.Vim.Datacenter)item.ExtensionData)
      {
         this._baseObject = item;
      }

      /// <summary>
      /// Returns the wrapped original item, not this copy.
      /// </summary>
      public Datacenter AsDefaultFormat => (Datacenter)this._baseObject;
   }
}
