using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.Types.DatastoreManagement
{
   /// <summary>
   /// Length is null when the item's size is not reported.
   /// </summary>
   public interface DatastoreFile : DatastoreItem
   {
      // The number of bytes for file content.
      long? Length { get; }
   }
}
