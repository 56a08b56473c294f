namespace EvteTo.VimAutomation.ViCore.Types.V1.Cluster
{
   /// <summary>
   /// Represents a VM-VM anti-affinity rule.
   /// </summary>
   public interface DrsVMAntiAffinityRule : DrsRule
   {
      /// <summary>
      /// When true, indicates that the VMs should be kept together on the same host when DRS
      /// can make a recommendation to that effect. When false, indicates that the VMs should
      /// be kept on separate hosts when possible.
      /// </summary>
      [System.Obsolete("Use Type instead.")]
      bool KeepTogether { get; }

      /// <summary>
      /// Ids of VMs affected by this rule.
      /// </summary>
      string[] VMIds { get; }
   }
}
