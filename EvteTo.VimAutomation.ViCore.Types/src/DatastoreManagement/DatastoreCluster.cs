using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    /// <summary>
    /// Represents DatastoreCluster.
    /// </summary>
    public interface DatastoreCluster : StorageResource, DatastoreRelatedObjectBase, ExtensionData
    {
        /// <summary>SDRS Automation Level.</summary>
        DrsAutomationLevel SdrsAutomationLevel { get; }
            
        /// <summary>IO Load balance is Enabled or not.</summary>
        bool IOLoadBalanceEnabled { get; }
            
        /// <summary>Storage IO load balancing threshold value.</summary>
        int? IOLatencyThresholdMillisecond { get; }

        /// <summary>Disk space threshold</summary>
        int? SpaceUtilizationThresholdPercent { get; }
    }
}
