namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// An inventory object that can hold other inventory objects.
   /// </summary>
   public interface VIContainer : VIObject
   {
   }
}
