namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// The IsChildType flags state which kinds of children the folder may hold; more than one can be
   /// true.
   /// </summary>
   public interface Folder : VIContainer
   {
      // Id of the parent folder
      string ParentId { get; }

      // Can contain virtual machines or templates
      bool IsChildTypeVm { get; }

      // Can contain thing like hosts or resource pools
      bool IsChildTypeComputeResource { get; }

      // Can contain datacenters
      bool IsChildTypeDatacenter { get; }

      // Can contain datastores
      bool IsChildTypeDatastore { get; }      
   }
}
