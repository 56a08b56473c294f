/*
 * Physical host NIC with bit rate, duplex mode and optional wake-on-LAN support.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public interface PhysicalNic : HostNic
    {
        long BitRatePerSec { get; }

        bool FullDuplex { get; }

        bool? WakeOnLanSupported { get; }
    }
}
