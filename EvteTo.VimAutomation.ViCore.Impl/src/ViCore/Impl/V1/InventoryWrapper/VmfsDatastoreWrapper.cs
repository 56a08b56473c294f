/*
 * Makes a VMFS datastore that is also an InventoryWrapper by rebuilding VmfsDatastoreImpl from the
 * item's common datastore values plus its file system version, and keeps the original item so
 * AsDefaultFormat returns it.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using Task = System.Threading.Tasks.Task;

   public class VmfsDatastoreWrapper :
      VmfsDatastoreImpl,
      EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      // This wraps the actual object.
      readonly VmfsDatastoreImpl _baseObject;
      /// <summary>
      /// Every argument is read from the item when this runs, so the wrapper holds values from that
      /// moment and does not follow later changes to them.
      /// </summary>
      public VmfsDatastoreWrapper(VmfsDatastoreImpl item) :
         base(
            item.MoRef,
            item.DatacenterId,
            item.ParentFolderId,
            item.Name,
            item.FreeSpaceMB,
            item.CapacityMB,
            item.Accessible,
            item.Type,
            item.StorageIOControlEnabled,
            item.CongestionThresholdMillisecond,
            item.State,
            (VimClient)((VIObjectCoreInterop)item).Client,
            (EvteTo.Vim.Datastore)((Types.V1.ExtensionData)item).ExtensionData,
            item.FileSystemVersion)
      {
         this._baseObject = item;
      }

      /// <summary>
      /// Returns the stored original directly, with no cast.
      /// </summary>
      public VmfsDatastore AsDefaultFormat => this._baseObject;
   }
}
