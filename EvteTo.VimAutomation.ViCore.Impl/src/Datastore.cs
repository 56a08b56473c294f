using System;

namespace EvteTo.VimAutomation.Types
{
/// <summary>
/// DatastoreImpl extends it and declares the same members again.
/// </summary>
public interface Datastore
   : EvteTo.VimAutomation.Types.VIObject
{
   string DatacenterId { get; }

   string ParentFolderId { get; }

   /// <summary>
   /// A path used to browse the files on the datastore.
   /// </summary>
   string DatastoreBrowserPath { get; }

   /// <summary>
   /// Available space on the datastore.
   /// </summary>
   long FreeSpaceMB { get; }

   /// <summary>
   /// Maximum capacity of this datastore, in megabytes.
   /// </summary>
   long CapacityMB { get; }

   /// <summary>
   /// Whether or not the datastore is accessible to the users.
   /// </summary>
   bool Accessible { get; }

   /// <summary>
   /// Gets the datastore type.
   /// </summary>
   string Type { get; }
}
}
