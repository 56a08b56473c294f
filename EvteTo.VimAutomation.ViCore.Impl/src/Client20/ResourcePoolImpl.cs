/*
 * Read-only view of a resource pool as an inventory item with a parent id. It gives the shares
 * level, share count, reservation, expandable flag and limit twice, first for CPU in MHz and then
 * for memory in MB.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface ResourcePoolImpl
      : Types.ResourcePool, InventoryItemImpl
   {
      string ParentId { get; }

      SharesLevel CpuSharesLevel { get; }

      int NumCpuShares { get; }

      long CpuReservationMHz { get; }

      bool CpuExpandableReservation { get; }

      long CpuLimitMHz { get; }

      SharesLevel MemSharesLevel { get; }

      int NumMemShares { get; }

      long MemReservationMB { get; }

      bool MemExpandableReservation { get; }

      long MemLimitMB { get; }
   }
}
