/*
 * Host route: destination and gateway addresses with a prefix length, the IP version, and the
 * owning host by id and object.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VMHostRoute : VIObjectCore, ExtensionData
    {
        System.Net.IPAddress Destination { get; }
        System.Net.IPAddress Gateway { get; }
        int PrefixLength { get; }
        IPVersion IPVersion { get; }
        string VMHostId { get; }
        VMHost VMHost { get; }
    }
}
