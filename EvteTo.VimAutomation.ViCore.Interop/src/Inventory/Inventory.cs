/*
 * Builds the inventory interop hierarchy. Every inventory item reaches VIObjectInterop through
 * InventoryItemInterop. Items that hold other objects (clusters, datacenters, folders, resource
 * pools, vApps and hosts) also implement VIContainerInterop, so they can be passed as container
 * filters and destinations. Templates and VMs are items only.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Inventory
{
   /// <summary>
   /// Written in full because, within this namespace tree, the simple name Cluster resolves to the
   /// Interop.V1.Cluster namespace.
   /// </summary>
   public interface ClusterInterop : EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster, VIContainerInterop, InventoryItemInterop
   {
   }

   public interface DatacenterInterop : Datacenter, InventoryItemInterop, VIContainerInterop
   {
      /// <summary>
      /// The host and VM folders come back as FolderInterop objects. The datastore folder is
      /// exposed only as the DatastoreFolderId string, which must be looked up, for example through
      /// MoService.GetMoById, to get an object.
      /// </summary>
      FolderInterop GetHostFolder();
      FolderInterop GetVmFolder();
      string DatastoreFolderId { get; }
   }

   public interface FolderInterop : Folder, InventoryItemInterop, VIContainerInterop
   {
   }

   public interface InventoryItemInterop : InventoryItem, VIObjectInterop
   {
   }

   public interface ResourcePoolInterop : ResourcePool, InventoryItemInterop, VIContainerInterop
   {
   }

   public interface TemplateInterop : Template, InventoryItemInterop
   {
      string HostId { get; }
   }

   public interface VAppInterop : VApp, InventoryItemInterop, VIContainerInterop
   {
   }

   public interface VIContainerInterop : VIContainer, VIObjectInterop
   {
   }

   public interface VirtualMachineInterop : VirtualMachine, InventoryItemInterop
   {
      /// <summary>
      /// Datastore path of the VM's configuration (.vmx) file.
      /// </summary>
      string ConfigurationFile { get; }
   }

   public interface VMHostInterop : VMHost, InventoryItemInterop, VIContainerInterop
   {
      string ApiVersion { get; }
   }
}
