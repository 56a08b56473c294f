using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
    /// <summary>
    /// A connection to a cloud server.
    /// </summary>
    public partial interface CIServer : VIConnection
    {
    }

    /// <summary>
    /// A cloud organization.
    /// </summary>
    public partial interface Org : VIObject
    {
    }

    /// <summary>
    /// A network of the cloud provider that organizations connect to.
    /// </summary>
    public partial interface ExternalNetwork : VIObject
    {
    }
}
