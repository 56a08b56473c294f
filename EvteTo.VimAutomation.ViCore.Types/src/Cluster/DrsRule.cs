using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
   /// <summary>
   /// Represents the base class for all DRS rules.
   /// </summary>
   public interface DrsRule : ResourceSchedulingRule, ExtensionData
   {
      /// <summary>
      /// Unique identifier for this rule.
      /// </summary>
      int Key { get; }

      /// <summary>
      /// The cluster the rule belongs to
      /// </summary>
      Inventory.Cluster Cluster { get; }

      /// <summary>
      /// The uid of the cluster the rule belongs to
      /// </summary>
      [System.Obsolete("Use Cluster.Uid instead.")]
      string ClusterUid { get; }

      /// <summary>
      /// The clusterId the rule belongs to
      /// </summary>
      [System.Obsolete("Use Cluster.Id instead.")]
      string ClusterId { get; }

      /// <summary>
      /// Unique identifier for this rule.
      /// </summary>
      string Uid { get; }
   }
}
