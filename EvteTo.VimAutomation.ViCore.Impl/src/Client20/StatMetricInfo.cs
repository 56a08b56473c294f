namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Legacy view of a statistics metric (counter id, unit and description).
   /// </summary>
   public interface StatMetricInfo
   {
   }
}
