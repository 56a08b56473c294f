/*
 * Makes a datastore that is also an InventoryWrapper by rebuilding DatastoreImpl from the item's
 * moRef, datacenter and parent ids, name, capacity and free space, accessibility, type, storage
 * I/O control settings, state, client and extension data, while keeping the item itself for
 * AsDefaultFormat.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

   public class DatastoreWrapper :
      DatastoreImpl,
      EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      // This wraps the actual object.
      readonly Sdk.Types.V1.VIObject _baseObject;

      public DatastoreWrapper(DatastoreImpl item) :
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
            (EvteTo.Vim.Datastore)item.ExtensionData
            )
      {
         this._baseObject = item;
      }

      /// <summary>
      /// The cast throws if the stored item is not a Datastore.
      /// </summary>
      public Datastore AsDefaultFormat => (Datastore)this._baseObject;
   }
}
