/*
 * Host bus adapter base: device, key, model, PCI, driver, bus, status and kind, tied to a host by
 * id and object. HbaType names four adapter kinds; only Fibre Channel and iSCSI have subtypes
 * among these files.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public enum HbaType
    {
        Block,
        FibreChannel,
        IScsi,
        ParallelScsi
    }

    public interface Hba : VIObjectCore, NamedObject, ExtensionData
    {
        string Device { get;}

        string Key { get;}

        string Model { get; }

        string Pci { get;}

        string Driver { get;}

        int Bus { get;}

        string VMHostId { get; }

        VMHost VMHost { get; }

        string Status { get;}

        HbaType Type { get;}

        /// <summary>
        /// An array of SCSI Lun UIDs that are accessible via this HBA
        /// </summary>
        string[] ScsiLunUids { get;}
    }
}
