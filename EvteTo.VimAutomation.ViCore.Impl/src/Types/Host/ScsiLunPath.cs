using TYPES = EvteTo.VimAutomation.ViCore.Types.V1;
namespace EvteTo.VimAutomation.Types.Host
{
   /// <summary>
   /// Preferred may not affect failover.
   /// </summary>
   public interface ScsiLunPath : VIObjectCore
   {
      // Unique identifier of the ScsiLun.
      string ScsiLunId { get; }

      // The name of the ScsiLunPath.
      string Name { get; }

      // If the path is on a Fibre Channel HBA, this string contains the port path of the path in that HBA.
      string LunPath { get; }

      // If the path is on a Fibre Channel HBA, this is the identifier of the fabric to which this path is connected.
      string SanId { get; }

      // Returns the state of the ScsiLunPath
      TYPES.Host.Storage.Scsi.ScsiLunPathState State { get; }

      // If this path is the preferred path to the LUN. Note that this is configurable, but might not have any effect on path failover.
      bool Preferred { get; }

      // Canonical name of the parent ScsiLun.
      string ScsiCanonicalName { get; }
   }
}
