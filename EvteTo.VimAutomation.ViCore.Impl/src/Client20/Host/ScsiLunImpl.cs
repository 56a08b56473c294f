/*
 * Read-only SCSI LUN view with identity and vendor data, a nullable capacity in megabytes and
 * multipath settings. It carries both HostId and VMHostId for its host.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;

   // ScsiLun Implementation
   public interface ScsiLunImpl : EvteTo.VimAutomation.Types.Host.ScsiLun, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string Id { get; }
      string CanonicalName { get; }
      string Key { get; }
      string LunType { get; }
      string Model { get; }
      string SerialNumber { get; }
      string Vendor { get; }
      string ConsoleDeviceName { get; }
      Nullable<long> CapacityMB { get; }
      ScsiLunMultipathPolicy MultipathPolicy { get;}
      /// <summary>
      /// Both path-switch thresholds are nullable, so either one may be unset.
      /// </summary>
      Nullable<int> CommandsToSwitchPath { get;}
      Nullable<int> BlocksToSwitchPath { get;}
      string HostId { get; }
      string VMHostId { get; }
   }
}
