namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Datacenters sit under folders, hence the folder parent id.
   /// </summary>
   public interface Datacenter : VIContainer
   {
      // Id of the parent folder
      string ParentFolderId { get; }
   }
}
