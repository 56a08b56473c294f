namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Display name; not unique, so match objects by Id or Uid.
   /// </summary>
   public interface NamedObject
   {
      // User-friendly name of the VIObject
      string Name { get; }
   }
}
