using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// The members here hide the same members inherited from Datastore; a class that implements both
   /// can give them separately.
   /// </summary>
   public interface DatastoreImpl
      : Types.Datastore
   {
      string DatacenterId { get; }

      string ParentFolderId { get; }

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
