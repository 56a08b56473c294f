/*
 * Read-only file view of a datastore item, adding a nullable length in bytes to the inherited item
 * members.
 */
namespace EvteTo.VimAutomation.Client20.DatastoreManagement
{
   using System;
   using System.ComponentModel;

   public interface DatastoreFileImpl : EvteTo.VimAutomation.Types.DatastoreManagement.DatastoreFile, DatastoreItemImpl
   {
      [Description("Length in bytes for this file.")]
      Nullable<long> Length { get;}
   }
}
