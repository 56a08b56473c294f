/*
 * Distinguishes console virtual NICs from other virtual NICs.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public enum HostVirtualNicType
    {
        ConsoleNic,
        VirtualNic
    }
}
