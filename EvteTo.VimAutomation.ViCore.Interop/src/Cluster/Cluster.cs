/*
 * Adds interop interfaces for DRS recommendations and rules. Every rule kind derives from
 * DrsRuleInterop, so a parameter typed DrsRuleInterop accepts affinity, anti-affinity and VM-host
 * affinity rules alike. Recommendations also carry a string Key and extension data.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Cluster
{
   public interface DrsRecommendationInterop : DrsRecommendation, ExtensionData, VIObjectCoreInterop
   {
      string Key { get; }
   }

   public interface DrsRuleInterop : DrsRule, VIObjectCoreInterop
   {
   }

   public interface DrsVMAffinityRuleInterop : DrsVMAffinityRule, DrsRuleInterop
   {
   }

   public interface DrsVMAntiAffinityRuleInterop : DrsVMAntiAffinityRule, DrsRuleInterop
   {
   }

   public interface DrsVMHostAffinityRuleInterop : DrsVMHostAffinityRule, DrsRuleInterop
   {
   }
}
