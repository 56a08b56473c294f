/*
 * Read-only path to a SCSI LUN. It links back to the LUN by ScsiLunId and canonical name and
 * reports the path's state and whether it is preferred.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;

   // ScsiLunPath Implementation
   public interface ScsiLunPathImpl : EvteTo.VimAutomation.Types.Host.ScsiLunPath, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string Name { get; }
      string ScsiLunId { get; }
      string LunPath { get; }
      string SanId { get; }
      ScsiLunPathState State { get; }
      bool Preferred { get; }
      string ScsiCanonicalName { get; }
   }
}
