namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents an object that carries a version.
   /// </summary>
   public interface Versionable
   {
      /// <summary>
      /// Gets the ID of the object.
      /// </summary>
      string Id { get; }

      /// <summary>
      /// Gets or sets the version of the object.
      /// </summary>
      ulong Version { get; set; }
   }
}
