namespace EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement
{
   /// <summary>
   /// Represents the names of the object types to which the custom attribute can be applied.
   /// </summary>
   public enum CustomAttributeTargetType
   {
      /// <summary>
      /// Virtual machine
      /// </summary>
      VirtualMachine,

      /// <summary>
      /// Resource Pool
      /// </summary>
      ResourcePool,

      /// <summary>
      /// Folder
      /// </summary>
      Folder,

      /// <summary>
      /// Host
      /// </summary>
      VMHost,

      /// <summary>
      /// Cluster
      /// </summary>
      Cluster,

      /// <summary>
      /// Datacenter
      /// </summary>
      Datacenter
   }
}
