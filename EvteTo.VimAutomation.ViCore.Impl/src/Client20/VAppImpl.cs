/*
 * Read-only view of a vApp that is both an inventory item and a VIContainer. It gives a parent id,
 * a status, and CPU and memory shares, reservations, expandable flags and limits. The CPU members
 * are spelled "Mhz", unlike the "MHz" used by ResourcePoolImpl.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   public interface VAppImpl
      : Types.VApp, InventoryItemImpl, Types.VIContainer
   {
      string ParentId { get; }

      VAppStatus Status { get; }

      int NumCpuShares { get; }

      long CpuReservationMhz { get; }

      bool CpuExpandableReservation { get; }

      long CpuLimitMhz { get; }

      SharesLevel CpuSharesLevel { get; }

      int NumMemShares { get; }

      long MemReservationMB { get; }

      bool MemExpandableReservation { get; }

      long MemLimitMB { get; }

      SharesLevel MemSharesLevel { get; }
   }
}
