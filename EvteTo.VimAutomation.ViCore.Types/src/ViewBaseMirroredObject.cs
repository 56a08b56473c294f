namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Interface for all API objects which are mirroring other API objects
   /// </summary>
   public interface ViewBaseMirroredObject
   {
      /// <summary>
      /// Gets the API object that is currently mirrored.
      /// </summary>
      object GetVIView(string[] properties);
   }
}
