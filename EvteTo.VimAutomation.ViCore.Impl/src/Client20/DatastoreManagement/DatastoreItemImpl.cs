/*
 * Read-only contract for any item found on a datastore: its datastore identifier, name, several
 * path forms, item type and modification time. The file and disk-file interfaces build on it, so
 * every member declared here is also part of those interfaces.
 */
namespace EvteTo.VimAutomation.Client20.DatastoreManagement
{
   using System;
   using System.ComponentModel;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

   public interface DatastoreItemImpl : EvteTo.VimAutomation.Types.DatastoreManagement.DatastoreItem
   {
      [Description("ID of the datastore on which this item was found.")]
      string DatastoreId { get;}

      [Description("Name of this item.")]
      string Name { get;}

      [Description("Datastore path to the folder containing this item. Returned path ends with a forward slash ('/').")]
      string FolderPath { get;}

      [Description("Datastore path of this item, including its name. This returned path contains the datastore name in brackets (ex. [my storage] path/to/item.txt).")]
      string DatastoreFullPath { get;}

      [Description("File System path of this item, including its name. This returned path is of the datastore where given item is present.")]
      string FullName { get;}

      [Description("Type of this item (currently file or folder).")]
      DatastoreItemType ItemType { get;}

      /// <summary>
      /// Nullable, so an item may report no modification time; check HasValue before reading it.
      /// </summary>
      [Description("Time when this item was last modified.")]
      Nullable<System.DateTime> LastWriteTime { get;}   
   }
}
