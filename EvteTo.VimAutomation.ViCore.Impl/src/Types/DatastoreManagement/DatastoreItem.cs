using System;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.Types.DatastoreManagement
{
   /// <summary>
   /// FullName joins the datastore path and Name, so [ds] dir/Win7.vmdk splits into
   /// DatastoreFullPath [ds] dir/ and Name Win7.vmdk.
   /// </summary>
   public interface DatastoreItem : VIObjectCore
   {
      // The ID of the datastore containing the item
      string DatastoreId { get; }

      // Short name of the item (e.g. "Win7.vmdk")
      string Name { get; }

      // The path inside the datastore where the item should be stored.
      // In DatastoreFS terminology is referred to as Folder path.
      string FolderPath { get; }

      // Inside the datastore the path has the following syntax:
      // [DataStore_Name] "relative_path/to/item/".
      string DatastoreFullPath { get; }

      // The full name of the item with the following syntax:
      // [DataStore_Name] "relative_path/to/item/item_name.item_extension"
      string FullName { get; }

      // Returns the item type
      DatastoreItemType ItemType { get; }

      // Last modification time of the item
      DateTime? LastWriteTime { get; }
   }
}
