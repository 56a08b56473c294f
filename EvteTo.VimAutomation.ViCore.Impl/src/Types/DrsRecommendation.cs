namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Gets the recommendations, made by the DRS subsystem.
   /// </summary>
   public interface DrsRecommendation : VIObjectCore
   {
      /// <summary>
      /// Gets the Distributed Resource Scheduler (DRS) priority level of the recommendation.
      /// </summary>
      int Priority { get; }

      /// <summary>
      /// Gets the recommended move as suggested by the DRS subsystem.
      /// </summary>
      string Recommendation { get; }

      /// <summary>
      /// Gets the reason why the DRS subsystem decided this recommendation is applicable.
      /// </summary>
      string Reason { get; }

      /// <summary>
      /// Gets the ID of the cluster that the recommendation belongs to.
      /// </summary>
      string ClusterId { get; }

      /// <summary>
      /// Gets the ID of the entity to which this object applies.
      /// </summary>
      string TargetId { get; }
   }
}
