/*
 * Read-only view of a DRS VM rule: name, enabled flag, owning cluster id, KeepTogether flag and
 * member VM ids.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   public interface DrsVMAffinityRuleImpl
      : Types.DrsVMAffinityRule
   {
      string Name { get; }

      bool Enabled { get; }

      string ClusterId { get; }

      bool KeepTogether { get; }

      string[] VMIds { get; }
   }
}
