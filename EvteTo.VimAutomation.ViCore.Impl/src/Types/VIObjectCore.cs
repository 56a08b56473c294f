namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Root contract; Uid is never null or empty.
   /// </summary>
   public interface VIObjectCore
   {
      /// <summary>
      /// Uid is a string value that uniquely identifies a VIObject object among all VIObject
      /// objects. Every VIObject object has non-empty non-null Uid property.
      /// </summary>
      string Uid { get; }
   }
}
