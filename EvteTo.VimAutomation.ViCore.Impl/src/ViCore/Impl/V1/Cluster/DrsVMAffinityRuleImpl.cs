/*
 * Represents a DRS VM-affinity rule by handing the shared rule data to DrsRuleImpl with the fixed
 * VMAffinity rule type. It keeps the keep-together flag and the VM id array for the interop
 * properties. The Client property looks up the owning client through the service factory by
 * connection id each time it is read, instead of holding a reference to it.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Cluster
{
    using System;

    using EvteTo.Vim;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
    using EvteTo.VimAutomation.Sdk.Util10Ps;
    using EvteTo.VimAutomation.ViCore.Impl.Resources;

    using VimClient = EvteTo.VimAutomation.ViCore.Impl.V1.VimClient;
    using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

    /// <summary>
    /// VM affinity rule. The base type is always passed Together, whatever keepTogether says. The
    /// flag is only surfaced through the obsolete KeepTogether.
    /// </summary>
    public class DrsVMAffinityRuleImpl : DrsRuleImpl
                                       , DrsVMAffinityRuleInterop
    {
        private readonly bool _keepTogether;
        /// <summary>
        /// Stored as passed, so VMIds hands back the caller's own array, and changes to it on
        /// either side are visible to both.
        /// </summary>
        private readonly string[] _vmIdList;

        #region DrsVMAffinityRuleInterop Members

        [System.Obsolete("Use Type instead.")]
        public bool KeepTogether
        {
            get 
            {
                // Every read of the obsolete property emits a deprecation warning through the
                // cmdlet message helper before returning the value.
                BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.ViCore_DrsVMAffinityRuleImpl_KeepTogether_Obsolete, true);
                return _keepTogether; 
            }
        }
        
        public String[] VMIds
        {
            get { return _vmIdList; }
        }

        #endregion

        #region ctr

        internal DrsVMAffinityRuleImpl(VimClient client, int key, String name, bool enabled, bool mandatory,
            String clusterID, String clusterUid, bool keepTogether, String[] vmIdList, ClusterRuleInfo extensionData)
            :base(key, name, enabled, mandatory, clusterID, clusterUid, ResourceSchedulingRuleType.VMAffinity, 
            extensionData, client, "DrsVMAffinityRule")
        {
             _vmIdList = vmIdList;
             _keepTogether = keepTogether;
        }
        
        #endregion

        #region VIObjectCoreInterop/InventoryItemInterop Members

        /// <summary>
        /// As an explicit interface member it is reachable only through a VIObjectCoreInterop
        /// reference, which is how ContainerGetter casts objects before reading Client.
        /// </summary>
        VIAutomation VIObjectCoreInterop.Client
        {
            // The result can change between reads if the client manager's mapping for
            // _connectionId changes.
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        #endregion
    }
}
