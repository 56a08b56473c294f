using TYPES = EvteTo.VimAutomation.ViCore.Types.V1;
namespace EvteTo.VimAutomation.Types.Host
{
   /// <summary>
   /// CapacityMB and the path switch thresholds are nullable, so null means unreported rather than
   /// zero.
   /// </summary>
   public interface ScsiLun : VIObjectCore
   {
      // The unique identifier of the ScsiLun
      string Id { get; }

      // Returns a consistent name for the device
      string CanonicalName { get; }

      // The key of the ScsiLun
      string Key { get; }

      // Returns the type of the LUN
      string LunType { get; }

      // Returns the model name of the ScsiLun
      string Model { get; }

      // Serial number of the ScsiLun
      string SerialNumber { get; }

      // Vendor that provides the LUN
      string Vendor { get; }

      // Returns the name used to access the ScsiLun from the service console.
      string ConsoleDeviceName { get; }

      // Capacity of the ScsiLun in MB
      long? CapacityMB { get; }

      // Returns the policy being used for multipathing.
      TYPES.Host.Storage.Scsi.ScsiLunMultipathPolicy MultipathPolicy { get; }

      // The number of paths between the HBA and storage device necessary to switch to another multipathing policy
      int? CommandsToSwitchPath { get; }

      // The number of megabytes that need to be sent over the active path before switching to another path
      int? BlocksToSwitchPath { get; }

      /// <summary>
      /// HostId and VMHostId hold the same host id.
      /// </summary>
      string HostId { get; }
      string VMHostId { get; }
   }
}
