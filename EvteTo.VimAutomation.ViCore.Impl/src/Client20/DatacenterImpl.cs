/*
 * Read-only view of a datacenter as an inventory item that also gives its parent folder id.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface DatacenterImpl
      : Types.Datacenter, InventoryItemImpl
   {
      string ParentFolderId { get; }
   }
}
