/*
 * Common read-only storage adapter contract that the Fibre Channel and iSCSI adapter interfaces
 * extend. It holds the device and model names, key, PCI address, driver, bus number, owning host,
 * status and adapter type.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   public interface HbaImpl : EvteTo.VimAutomation.Types.Host.Storage.Hba
   {
      [Description("The name of the storage adapter device.")]
      string Device { get; }

      /// <summary>
      /// Because a key is only distinct within one host's adapter list, combine it with VMHostId to
      /// tell apart adapters from different hosts.
      /// </summary>
      [Description("Identifies a specific host bus adapter instance withing the list of storage adapters for a given host.")]
      string Key { get; }

      [Description("The name of the HBA model.")]
      string Model { get; }

      [Description("The PCI address for the HBA.")]
      string Pci { get; }

      [Description("Driver for this HBA.")]
      string Driver { get; }

      [Description("The device bus number of this HBA.")]
      int Bus { get; }

      [Description("Identifier of the VMHost associated with the HBA.")]
      string VMHostId { get; }

      /// <summary>
      /// Status is a free-form string, while Type is the HbaType enum.
      /// </summary>
      [Description("Status of the HBA.")]
      string Status { get; }

      [Description("Type of the HBA.")]
      HbaType Type { get; }
   }
}
