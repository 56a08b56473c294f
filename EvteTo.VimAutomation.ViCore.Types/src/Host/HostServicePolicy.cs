/*
 * Names the three service policy values: automatic, on and off.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public enum HostServicePolicy
    {
        Automatic,
        On,
        Off
    }
}
