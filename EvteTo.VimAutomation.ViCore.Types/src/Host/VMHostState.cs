/*
 * Four host states: connected, disconnected, not responding and maintenance.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public enum VMHostState
    {
        Connected,
        Disconnected,
        NotResponding,
        Maintenance
    }
}
