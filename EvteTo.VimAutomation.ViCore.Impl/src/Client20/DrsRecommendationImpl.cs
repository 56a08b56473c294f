/*
 * Read-only view of a DRS recommendation: priority, text, reason, and the ids of the cluster and
 * target it concerns.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface DrsRecommendationImpl
      : Types.DrsRecommendation
   {
      int Priority { get; }

      string Recommendation { get; }

      string Reason { get; }

      string ClusterId { get; }

      string TargetId { get; }
   }
}
