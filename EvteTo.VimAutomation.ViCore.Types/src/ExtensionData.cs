namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Interface for all API objects which are mirroring other API objects.
   /// Exposes extension data.
   /// </summary>
   public interface ExtensionData
   {
      /// <summary>
      /// Gets the API object that is currently mirrored.
      /// </summary>
      object ExtensionData { get; }

      /// <summary>
      /// Locks the updates of the mirrored object.
      /// </summary>
      void LockUpdates();


      /// <summary>
      /// Unlocks the updates of the mirrored object.
      /// </summary>
      void UnlockUpdates();
   }
}
