using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// CPU values are in MHz and memory values in MB. Shares count only against sibling pools.
   /// </summary>
   public interface ResourcePool : VIContainer
   {
      // Id of the parent resource pool
      string ParentId { get; }

      /// <summary>
      /// NumCpuShares follows from this level unless the level is custom.
      /// </summary>
      SharesLevel CpuSharesLevel { get; }      
      int NumCpuShares { get; }
      long CpuReservationMHz { get; }
      bool CpuExpandableReservation { get; }
      long CpuLimitMHz { get; }

      /// <summary>
      /// Defines the memory shares level for this resource pool.
      /// </summary>
      SharesLevel MemSharesLevel { get; }

      int NumMemShares { get; }
      long MemReservationMB { get; }
      bool MemExpandableReservation { get; }
      long MemLimitMB { get; }
   }
}
