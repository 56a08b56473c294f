/*
 * Makes a folder that is also an InventoryWrapper: FolderImpl is rebuilt as fully initialized from
 * the item's name, parent id, child type list, moRef, client, custom fields and extension data,
 * and the original is kept for AsDefaultFormat.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using Task = System.Threading.Tasks.Task;

   public class FolderWrapper :
      FolderImpl,
      EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      // This wraps the actual object.
      readonly InventoryItem _baseObject;

      public FolderWrapper(FolderImpl item) :
         base(
            item.Name,
            item.ParentId,
            (System.Collections.Generic.List<string>) item.ChildTypeList,
            item.MoRef,
            (VimClient) ((VIObjectCoreInterop) item).Client,
            ((Util.ReadOnlyDictionary<string, string>) item.CustomFields).SourceDictionary,
            (EvteTo.Vim.Folder) item.ExtensionData)
      {
         this._baseObject = item;
      }

      /// <summary>
      /// Returns the original item rather than this copy.
      /// </summary>
      public Folder AsDefaultFormat => (Folder)this._baseObject;
   }
}
