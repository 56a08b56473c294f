/*
 * Read-only vApp container: parent ID, status, and CPU and memory resource settings, each with a
 * shares count, shares level, reservation, limit and expandable-reservation flag. CPU values are
 * in MHz and memory values in MB.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.Types
{
   public interface VApp : VIContainer
   {
      // Id of the parent inventory item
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
