namespace InternalVimApi_41 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InternalVimBinding", Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlSerializerAssemblyAttribute(AssemblyName="InternalVimService41.XmlSerializers")]
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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

        /// <remarks/>
        public event UnmountForceMountedVmfsVolumeCompletedEventHandler UnmountForceMountedVmfsVolumeCompleted;

        /// <remarks/>
        public event RescanHbaCompletedEventHandler RescanHbaCompleted;

        /// <remarks/>
        public event RescanAllHbaCompletedEventHandler RescanAllHbaCompleted;

        /// <remarks/>
        public event UpdateSoftwareInternetScsiEnabledCompletedEventHandler UpdateSoftwareInternetScsiEnabledCompleted;

        /// <remarks/>
        public event UpdateInternetScsiDiscoveryPropertiesCompletedEventHandler UpdateInternetScsiDiscoveryPropertiesCompleted;

        /// <remarks/>
        public event UpdateInternetScsiAuthenticationPropertiesCompletedEventHandler UpdateInternetScsiAuthenticationPropertiesCompleted;

        /// <remarks/>
        public event UpdateInternetScsiDigestPropertiesCompletedEventHandler UpdateInternetScsiDigestPropertiesCompleted;

        /// <remarks/>
        public event UpdateInternetScsiAdvancedOptionsCompletedEventHandler UpdateInternetScsiAdvancedOptionsCompleted;

        /// <remarks/>
        public event UpdateInternetScsiIPPropertiesCompletedEventHandler UpdateInternetScsiIPPropertiesCompleted;

        /// <remarks/>
        public event UpdateInternetScsiNameCompletedEventHandler UpdateInternetScsiNameCompleted;

        /// <remarks/>
        public event UpdateInternetScsiAliasCompletedEventHandler UpdateInternetScsiAliasCompleted;

        /// <remarks/>
        public event AddInternetScsiSendTargetsCompletedEventHandler AddInternetScsiSendTargetsCompleted;

        /// <remarks/>
        public event RemoveInternetScsiSendTargetsCompletedEventHandler RemoveInternetScsiSendTargetsCompleted;

        /// <remarks/>
        public event AddInternetScsiStaticTargetsCompletedEventHandler AddInternetScsiStaticTargetsCompleted;

        /// <remarks/>
        public event RemoveInternetScsiStaticTargetsCompletedEventHandler RemoveInternetScsiStaticTargetsCompleted;

        /// <remarks/>
        public event EnableMultipathPathCompletedEventHandler EnableMultipathPathCompleted;

        /// <remarks/>
        public event DisableMultipathPathCompletedEventHandler DisableMultipathPathCompleted;

        /// <remarks/>
        public event SetMultipathLunPolicyCompletedEventHandler SetMultipathLunPolicyCompleted;

        /// <remarks/>
        public event QueryPathSelectionPolicyOptionsCompletedEventHandler QueryPathSelectionPolicyOptionsCompleted;

        /// <remarks/>
        public event QueryStorageArrayTypePolicyOptionsCompletedEventHandler QueryStorageArrayTypePolicyOptionsCompleted;

        /// <remarks/>
        public event UpdateScsiLunDisplayNameCompletedEventHandler UpdateScsiLunDisplayNameCompleted;

        /// <remarks/>
        public event RefreshStorageSystemCompletedEventHandler RefreshStorageSystemCompleted;

        /// <remarks/>
        public event QueryProcessInfoCompletedEventHandler QueryProcessInfoCompleted;

        /// <remarks/>
        public event RequestIdentityCompletedEventHandler RequestIdentityCompleted;

        /// <remarks/>
        public event VerifyCredentialCompletedEventHandler VerifyCredentialCompleted;

        /// <remarks/>
        public event GenerateReportCompletedEventHandler GenerateReportCompleted;

        /// <remarks/>
        public event PrepareSourceCompletedEventHandler PrepareSourceCompleted;

        /// <remarks/>
        public event PrepareSourceEx_TaskCompletedEventHandler PrepareSourceEx_TaskCompleted;

        /// <remarks/>
        public event PrepareDestinationCompletedEventHandler PrepareDestinationCompleted;

        /// <remarks/>
        public event PrepareDestinationEx_TaskCompletedEventHandler PrepareDestinationEx_TaskCompleted;

        /// <remarks/>
        public event InitiateDestinationCompletedEventHandler InitiateDestinationCompleted;

        /// <remarks/>
        public event InitiateSource_TaskCompletedEventHandler InitiateSource_TaskCompleted;

        /// <remarks/>
        public event InitiateSourceEx_TaskCompletedEventHandler InitiateSourceEx_TaskCompleted;

        /// <remarks/>
        public event CompleteSourceCompletedEventHandler CompleteSourceCompleted;

        /// <remarks/>
        public event CompleteDestinationCompletedEventHandler CompleteDestinationCompleted;

        /// <remarks/>
        public event UpgradeDestination_TaskCompletedEventHandler UpgradeDestination_TaskCompleted;

        /// <remarks/>
        public event UpdateMemMirrorFlagCompletedEventHandler UpdateMemMirrorFlagCompleted;

        /// <remarks/>
        public event UpdateIpConfigCompletedEventHandler UpdateIpConfigCompleted;

        /// <remarks/>
        public event SelectVnicCompletedEventHandler SelectVnicCompleted;

        /// <remarks/>
        public event DeselectVnicCompletedEventHandler DeselectVnicCompleted;

        /// <remarks/>
        public event QueryNetConfigCompletedEventHandler QueryNetConfigCompleted;

        /// <remarks/>
        public event SelectVnicForNicTypeCompletedEventHandler SelectVnicForNicTypeCompleted;

        /// <remarks/>
        public event DeselectVnicForNicTypeCompletedEventHandler DeselectVnicForNicTypeCompleted;

        /// <remarks/>
        public event QueryOptionsCompletedEventHandler QueryOptionsCompleted;

        /// <remarks/>
        public event UpdateOptionsCompletedEventHandler UpdateOptionsCompleted;

        /// <remarks/>
        public event CheckCompliance_TaskCompletedEventHandler CheckCompliance_TaskCompleted;

        /// <remarks/>
        public event QueryComplianceStatusCompletedEventHandler QueryComplianceStatusCompleted;

        /// <remarks/>
        public event ClearComplianceStatusCompletedEventHandler ClearComplianceStatusCompleted;

        /// <remarks/>
        public event QueryExpressionMetadataCompletedEventHandler QueryExpressionMetadataCompleted;

        /// <remarks/>
        public event DestroyProfileCompletedEventHandler DestroyProfileCompleted;

        /// <remarks/>
        public event AssociateProfileCompletedEventHandler AssociateProfileCompleted;

        /// <remarks/>
        public event DissociateProfileCompletedEventHandler DissociateProfileCompleted;

        /// <remarks/>
        public event CheckProfileCompliance_TaskCompletedEventHandler CheckProfileCompliance_TaskCompleted;

        /// <remarks/>
        public event ExportProfileCompletedEventHandler ExportProfileCompleted;

        /// <remarks/>
        public event CreateProfileCompletedEventHandler CreateProfileCompleted;
    }
}
