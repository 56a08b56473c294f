namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
   /// <summary>
   /// Represents a VM-Host affinity rule.
   /// </summary>
   public interface DrsVMHostAffinityRule : DrsRule
   {
      /// <summary>
      /// Ids of VMs affected by this rule.
      /// </summary>
      string[] VMIds { get; }

      /// <summary>
      /// Ids of hosts affine to VMs affected by this rule. Affinity results in a 
      /// recommendation to run the affected VMs on these hosts.
      /// </summary>
      string[] AffineHostIds { get; }

      /// <summary>
      /// Ids of hosts anti-affine to VMs affected by this rule. Anti-affinity 
      /// results in a recommendation not to run the affected VMs on these hosts.
      /// </summary>
      string[] AntiAffineHostIds { get; }
   }
}
