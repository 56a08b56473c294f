using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
   /// <summary>
   /// Represents a recommendation for a managed entity.
   /// </summary>
   public interface DrsRecommendation : VIObjectCore, ExtensionData
   {
      /// <summary>
      /// Recommendation priority.
      /// </summary>
      int Priority { get; }

      /// <summary>
      /// Recommendation description.
      /// </summary>
      string Recommendation { get; }

      /// <summary>
      /// Recommendation reason.
      /// </summary>
      string Reason { get; }

      /// <summary>
      /// The cluster ID to which the drs recommendation belongs
      /// </summary>
      string ClusterId { get; }

      /// <summary>
      /// The cluster to which the drs recommendation belongs
      /// </summary>
      Inventory.Cluster Cluster { get; }

      /// <summary>
      /// The target entity ID to which the drs recommendation belongs
      /// </summary>
      string TargetId { get; }

      /// <summary>
      /// The target entity to which the drs recommendation belongs
      /// </summary>
      VIObject Target { get; }
   }
}
