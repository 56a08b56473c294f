namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Legacy view of a compute resource (host or cluster).
   /// </summary>
   public interface ComputeResourceImpl
      : InventoryItemImpl
   {
   }
}
