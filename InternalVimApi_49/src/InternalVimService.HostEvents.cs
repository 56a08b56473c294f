namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event CreateUserCompletedEventHandler CreateUserCompleted;
        
        /// <remarks/>
        public event UpdateUserCompletedEventHandler UpdateUserCompleted;
        
        /// <remarks/>
        public event CreateGroupCompletedEventHandler CreateGroupCompleted;
        
        /// <remarks/>
        public event RemoveUserCompletedEventHandler RemoveUserCompleted;
        
        /// <remarks/>
        public event RemoveGroupCompletedEventHandler RemoveGroupCompleted;
        
        /// <remarks/>
        public event AssignUserToGroupCompletedEventHandler AssignUserToGroupCompleted;
        
        /// <remarks/>
        public event UnassignUserFromGroupCompletedEventHandler UnassignUserFromGroupCompleted;
        
        /// <remarks/>
        public event LowLevelCreateVm_TaskCompletedEventHandler LowLevelCreateVm_TaskCompleted;
        
        /// <remarks/>
        public event DeleteVm_TaskCompletedEventHandler DeleteVm_TaskCompleted;
        
        /// <remarks/>
        public event LLPMReconfigVM_TaskCompletedEventHandler LLPMReconfigVM_TaskCompleted;
        
        /// <remarks/>
        public event ReloadDisks_TaskCompletedEventHandler ReloadDisks_TaskCompleted;
        
        /// <remarks/>
        public event LowLevelConsolidateDisks_TaskCompletedEventHandler LowLevelConsolidateDisks_TaskCompleted;
        
        /// <remarks/>
        public event RelayoutSnapshots_TaskCompletedEventHandler RelayoutSnapshots_TaskCompleted;
        
        /// <remarks/>
        public event ReconfigureServiceConsoleReservationCompletedEventHandler ReconfigureServiceConsoleReservationCompleted;
        
        /// <remarks/>
        public event ReconfigureVirtualMachineReservationCompletedEventHandler ReconfigureVirtualMachineReservationCompleted;
        
        /// <remarks/>
        public event UpdateNetworkConfigCompletedEventHandler UpdateNetworkConfigCompleted;
        
        /// <remarks/>
        public event UpdateDnsConfigCompletedEventHandler UpdateDnsConfigCompleted;
        
        /// <remarks/>
        public event UpdateIpRouteConfigCompletedEventHandler UpdateIpRouteConfigCompleted;
        
        /// <remarks/>
        public event UpdateConsoleIpRouteConfigCompletedEventHandler UpdateConsoleIpRouteConfigCompleted;
        
        /// <remarks/>
        public event UpdateIpRouteTableConfigCompletedEventHandler UpdateIpRouteTableConfigCompleted;
        
        /// <remarks/>
        public event AddVirtualSwitchCompletedEventHandler AddVirtualSwitchCompleted;
        
        /// <remarks/>
        public event RemoveVirtualSwitchCompletedEventHandler RemoveVirtualSwitchCompleted;
        
        /// <remarks/>
        public event UpdateVirtualSwitchCompletedEventHandler UpdateVirtualSwitchCompleted;
        
        /// <remarks/>
        public event AddPortGroupCompletedEventHandler AddPortGroupCompleted;
        
        /// <remarks/>
        public event RemovePortGroupCompletedEventHandler RemovePortGroupCompleted;
        
        /// <remarks/>
        public event UpdatePortGroupCompletedEventHandler UpdatePortGroupCompleted;
        
        /// <remarks/>
        public event UpdatePhysicalNicLinkSpeedCompletedEventHandler UpdatePhysicalNicLinkSpeedCompleted;
        
        /// <remarks/>
        public event QueryNetworkHintCompletedEventHandler QueryNetworkHintCompleted;
        
        /// <remarks/>
        public event AddVirtualNicCompletedEventHandler AddVirtualNicCompleted;
        
        /// <remarks/>
        public event RemoveVirtualNicCompletedEventHandler RemoveVirtualNicCompleted;
        
        /// <remarks/>
        public event UpdateVirtualNicCompletedEventHandler UpdateVirtualNicCompleted;
        
        /// <remarks/>
        public event AddServiceConsoleVirtualNicCompletedEventHandler AddServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RemoveServiceConsoleVirtualNicCompletedEventHandler RemoveServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event UpdateServiceConsoleVirtualNicCompletedEventHandler UpdateServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RestartServiceConsoleVirtualNicCompletedEventHandler RestartServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RefreshNetworkSystemCompletedEventHandler RefreshNetworkSystemCompleted;
        
        /// <remarks/>
        public event UpdateIpSecConfigCompletedEventHandler UpdateIpSecConfigCompleted;
        
        /// <remarks/>
        public event UpdateConsoleIpSecConfigCompletedEventHandler UpdateConsoleIpSecConfigCompleted;
        
        /// <remarks/>
        public event CheckHostPatch_TaskCompletedEventHandler CheckHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event ScanHostPatch_TaskCompletedEventHandler ScanHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event ScanHostPatchV2_TaskCompletedEventHandler ScanHostPatchV2_TaskCompleted;
        
        /// <remarks/>
        public event StageHostPatch_TaskCompletedEventHandler StageHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event InstallHostPatch_TaskCompletedEventHandler InstallHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event InstallHostPatchV2_TaskCompletedEventHandler InstallHostPatchV2_TaskCompleted;
        
        /// <remarks/>
        public event UninstallHostPatch_TaskCompletedEventHandler UninstallHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event QueryHostPatch_TaskCompletedEventHandler QueryHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event RefreshCompletedEventHandler RefreshCompleted;
        
        /// <remarks/>
        public event UpdatePassthruConfigCompletedEventHandler UpdatePassthruConfigCompleted;
        
        /// <remarks/>
        public event ConfigurePowerPolicyCompletedEventHandler ConfigurePowerPolicyCompleted;
        
        /// <remarks/>
        public event UpdateServicePolicyCompletedEventHandler UpdateServicePolicyCompleted;
        
        /// <remarks/>
        public event StartServiceCompletedEventHandler StartServiceCompleted;
        
        /// <remarks/>
        public event StopServiceCompletedEventHandler StopServiceCompleted;
        
        /// <remarks/>
        public event RestartServiceCompletedEventHandler RestartServiceCompleted;
        
        /// <remarks/>
        public event UninstallServiceCompletedEventHandler UninstallServiceCompleted;
        
        /// <remarks/>
        public event RefreshServicesCompletedEventHandler RefreshServicesCompleted;
        
        /// <remarks/>
        public event ReconfigureSnmpAgentCompletedEventHandler ReconfigureSnmpAgentCompleted;
        
        /// <remarks/>
        public event SendTestNotificationCompletedEventHandler SendTestNotificationCompleted;
        
        /// <remarks/>
        public event RetrieveDiskPartitionInfoCompletedEventHandler RetrieveDiskPartitionInfoCompleted;
        
        /// <remarks/>
        public event ComputeDiskPartitionInfoCompletedEventHandler ComputeDiskPartitionInfoCompleted;
        
        /// <remarks/>
        public event ComputeDiskPartitionInfoForResizeCompletedEventHandler ComputeDiskPartitionInfoForResizeCompleted;
        
        /// <remarks/>
        public event UpdateDiskPartitionsCompletedEventHandler UpdateDiskPartitionsCompleted;
        
        /// <remarks/>
        public event FormatVmfsCompletedEventHandler FormatVmfsCompleted;
        
        /// <remarks/>
        public event MountVmfsVolumeCompletedEventHandler MountVmfsVolumeCompleted;
        
        /// <remarks/>
        public event UnmountVmfsVolumeCompletedEventHandler UnmountVmfsVolumeCompleted;
        
        /// <remarks/>
        public event RescanVmfsCompletedEventHandler RescanVmfsCompleted;
        
        /// <remarks/>
        public event AttachVmfsExtentCompletedEventHandler AttachVmfsExtentCompleted;
        
        /// <remarks/>
        public event ExpandVmfsExtentCompletedEventHandler ExpandVmfsExtentCompleted;
        
        /// <remarks/>
        public event UpgradeVmfsCompletedEventHandler UpgradeVmfsCompleted;
        
        /// <remarks/>
        public event UpgradeVmLayoutCompletedEventHandler UpgradeVmLayoutCompleted;
        
        /// <remarks/>
        public event QueryUnresolvedVmfsVolumeCompletedEventHandler QueryUnresolvedVmfsVolumeCompleted;
        
        /// <remarks/>
        public event ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesCompleted;
    }
}
