/*
 * Links a bundle URL and a file on the local file system to a host.
 */
using System.IO;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface HostFirmwareBundle
    {
        string Url { get; }
        FileInfo Data { get; }
		VMHost Host { get; }
    }
}
