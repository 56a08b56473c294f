/*
 * Read-only view of an inventory folder with its parent id and four flags, one per child type: VM,
 * compute resource, datacenter or datastore.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface FolderImpl
      : Types.Folder, InventoryItemImpl
   {
      string ParentId { get; }

      bool IsChildTypeVm { get; }

      bool IsChildTypeComputeResource { get; }

      bool IsChildTypeDatacenter { get; }

      bool IsChildTypeDatastore { get; }
   }
}
