namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Represents the DRS VM affinity rule object.
   /// </summary>
   public interface DrsVMAffinityRule : VIObjectCore
   {
      /// <summary>
      /// Gets the name of the DrsVMAffinity object.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Value indicating whether the DRS policy is active or not.
      /// </summary>
      bool Enabled { get; }

      /// <summary>
      /// Gets the ID of the cluster, containing the DrsVMAffinityRule object.
      /// </summary>
      string ClusterId { get; }

      /// <summary>
      /// Gets a value indicating whether the VMs in the affinity should be kept together.
      /// </summary>
      bool KeepTogether { get; }

      /// <summary>
      /// Gets an array of IDs of the VMs referenced in the DrsVMAffinity object.
      /// </summary>
      string[] VMIds { get; }
   }
}
