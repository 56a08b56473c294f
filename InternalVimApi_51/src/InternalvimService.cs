namespace InternalVimApi_51 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InternalvimBinding", Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlSerializerAssemblyAttribute(AssemblyName="InternalVimService51.XmlSerializers")]
    public partial class InternalvimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public event ComputeDiskPartitionInfoForResizeCompletedEventHandler ComputeDiskPartitionInfoForResizeCompleted;
        
        public event UpdateDiskPartitionsCompletedEventHandler UpdateDiskPartitionsCompleted;
        
        public event FormatVmfsCompletedEventHandler FormatVmfsCompleted;
        
        public event MountVmfsVolumeCompletedEventHandler MountVmfsVolumeCompleted;
        
        public event UnmountVmfsVolumeCompletedEventHandler UnmountVmfsVolumeCompleted;
        
        public event DeleteVmfsVolumeStateCompletedEventHandler DeleteVmfsVolumeStateCompleted;
        
        public event RescanVmfsCompletedEventHandler RescanVmfsCompleted;
        
        public event AttachVmfsExtentCompletedEventHandler AttachVmfsExtentCompleted;
        
        public event ExpandVmfsExtentCompletedEventHandler ExpandVmfsExtentCompleted;
        
        public event UpgradeVmfsCompletedEventHandler UpgradeVmfsCompleted;
        
        public event UpgradeVmLayoutCompletedEventHandler UpgradeVmLayoutCompleted;
        
        public event QueryUnresolvedVmfsVolumeCompletedEventHandler QueryUnresolvedVmfsVolumeCompleted;
        
        public event ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesCompleted;
        
        public event UnmountForceMountedVmfsVolumeCompletedEventHandler UnmountForceMountedVmfsVolumeCompleted;
        
        public event RescanHbaCompletedEventHandler RescanHbaCompleted;
        
        public event RescanAllHbaCompletedEventHandler RescanAllHbaCompleted;
        
        public event UpdateSoftwareInternetScsiEnabledCompletedEventHandler UpdateSoftwareInternetScsiEnabledCompleted;
        
        public event UpdateInternetScsiDiscoveryPropertiesCompletedEventHandler UpdateInternetScsiDiscoveryPropertiesCompleted;
        
        public event UpdateInternetScsiAuthenticationPropertiesCompletedEventHandler UpdateInternetScsiAuthenticationPropertiesCompleted;
        
        public event UpdateInternetScsiDigestPropertiesCompletedEventHandler UpdateInternetScsiDigestPropertiesCompleted;
        
        public event UpdateInternetScsiAdvancedOptionsCompletedEventHandler UpdateInternetScsiAdvancedOptionsCompleted;
        
        public event UpdateInternetScsiIPPropertiesCompletedEventHandler UpdateInternetScsiIPPropertiesCompleted;
        
        public event UpdateInternetScsiNameCompletedEventHandler UpdateInternetScsiNameCompleted;
        
        public event UpdateInternetScsiAliasCompletedEventHandler UpdateInternetScsiAliasCompleted;
        
        public event AddInternetScsiSendTargetsCompletedEventHandler AddInternetScsiSendTargetsCompleted;
        
        public event RemoveInternetScsiSendTargetsCompletedEventHandler RemoveInternetScsiSendTargetsCompleted;
        
        public event AddInternetScsiStaticTargetsCompletedEventHandler AddInternetScsiStaticTargetsCompleted;
        
        public event RemoveInternetScsiStaticTargetsCompletedEventHandler RemoveInternetScsiStaticTargetsCompleted;
        
        public event EnableMultipathPathCompletedEventHandler EnableMultipathPathCompleted;
        
        public event DisableMultipathPathCompletedEventHandler DisableMultipathPathCompleted;
        
        public event SetMultipathLunPolicyCompletedEventHandler SetMultipathLunPolicyCompleted;
        
        public event QueryPathSelectionPolicyOptionsCompletedEventHandler QueryPathSelectionPolicyOptionsCompleted;
        
        public event QueryStorageArrayTypePolicyOptionsCompletedEventHandler QueryStorageArrayTypePolicyOptionsCompleted;
        
        public event UpdateScsiLunDisplayNameCompletedEventHandler UpdateScsiLunDisplayNameCompleted;
        
        public event DetachScsiLunCompletedEventHandler DetachScsiLunCompleted;
        
        public event DeleteScsiLunStateCompletedEventHandler DeleteScsiLunStateCompleted;
        
        public event AttachScsiLunCompletedEventHandler AttachScsiLunCompleted;
        
        public event RefreshStorageSystemCompletedEventHandler RefreshStorageSystemCompleted;
        
        public event DiscoverFcoeHbasCompletedEventHandler DiscoverFcoeHbasCompleted;
        
        public event MarkForRemovalCompletedEventHandler MarkForRemovalCompleted;
        
        public event QueryProcessInfoCompletedEventHandler QueryProcessInfoCompleted;
        
        public event RequestIdentityCompletedEventHandler RequestIdentityCompleted;
        
        public event VerifyCredentialCompletedEventHandler VerifyCredentialCompleted;

        public event GenerateReportCompletedEventHandler GenerateReportCompleted;

        public event PrepareSourceCompletedEventHandler PrepareSourceCompleted;

        public event PrepareSourceEx_TaskCompletedEventHandler PrepareSourceEx_TaskCompleted;
        
        public event PrepareDestinationCompletedEventHandler PrepareDestinationCompleted;
        
        public event PrepareDestinationEx_TaskCompletedEventHandler PrepareDestinationEx_TaskCompleted;
        
        public event InitiateDestinationCompletedEventHandler InitiateDestinationCompleted;
        
        public event InitiateSource_TaskCompletedEventHandler InitiateSource_TaskCompleted;
        
        public event InitiateSourceEx_TaskCompletedEventHandler InitiateSourceEx_TaskCompleted;
        
        public event CompleteSourceCompletedEventHandler CompleteSourceCompleted;
        
        public event CompleteDestinationCompletedEventHandler CompleteDestinationCompleted;
        
        public event UpgradeDestination_TaskCompletedEventHandler UpgradeDestination_TaskCompleted;
        
        public event UpdateMemMirrorFlagCompletedEventHandler UpdateMemMirrorFlagCompleted;

        public event UpdateIpConfigCompletedEventHandler UpdateIpConfigCompleted;
        
        public event SelectVnicCompletedEventHandler SelectVnicCompleted;
        
        public event DeselectVnicCompletedEventHandler DeselectVnicCompleted;
        
        public event QueryNetConfigCompletedEventHandler QueryNetConfigCompleted;
        
        public event SelectVnicForNicTypeCompletedEventHandler SelectVnicForNicTypeCompleted;
        
        public event DeselectVnicForNicTypeCompletedEventHandler DeselectVnicForNicTypeCompleted;
        
        public event UpdateAccessCompletedEventHandler UpdateAccessCompleted;
        
        public event RetrieveGrantedServicesCompletedEventHandler RetrieveGrantedServicesCompleted;
        
        public event QueryAccessToServiceCompletedEventHandler QueryAccessToServiceCompleted;
        
        public event QueryOptionsCompletedEventHandler QueryOptionsCompleted;
        
        public event UpdateOptionsCompletedEventHandler UpdateOptionsCompleted;
        
        public event CheckCompliance_TaskCompletedEventHandler CheckCompliance_TaskCompleted;
        
        public event QueryComplianceStatusCompletedEventHandler QueryComplianceStatusCompleted;
        
        public event ClearComplianceStatusCompletedEventHandler ClearComplianceStatusCompleted;
        
        public event QueryExpressionMetadataCompletedEventHandler QueryExpressionMetadataCompleted;
        
        public event RetrieveDescriptionCompletedEventHandler RetrieveDescriptionCompleted;
    }
}
