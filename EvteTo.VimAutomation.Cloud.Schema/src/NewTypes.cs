namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Xml.Schema;

    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class RootComputeCapacityType : VCloudExtensibleType 
    {
        private ProviderVdcCapacityType cpuField;
        private ProviderVdcCapacityType memoryField;
        private bool isElasticField;
        private bool isElasticFieldSpecified;
        private bool isHAField;
        private bool isHAFieldSpecified;
        public ProviderVdcCapacityType Cpu
        {
            get {
                return cpuField;
            }
            set {
                cpuField = value;
            }
        }
        public ProviderVdcCapacityType Memory
        {
            get {
                return memoryField;
            }
            set {
                memoryField = value;
            }
        }
        public bool IsElastic
        {
            get {
                return isElasticField;
            }
            set {
                isElasticField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool IsElasticSpecified
        {
            get {
                return isElasticFieldSpecified;
            }
            set {
                isElasticFieldSpecified = value;
            }
        }
        public bool IsHA
        {
            get {
                return isHAField;
            }
            set {
                isHAField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool IsHASpecified
        {
            get {
                return isHAFieldSpecified;
            }
            set {
                isHAFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class CapabilitiesType : VCloudExtensibleType 
    {
        private SupportedHardwareVersionsType supportedHardwareVersionsField;
        public SupportedHardwareVersionsType SupportedHardwareVersions
        {
            get {
                return supportedHardwareVersionsField;
            }
            set {
                supportedHardwareVersionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class SupportedHardwareVersionsType : VCloudExtensibleType 
    {
        private string[] supportedHardwareVersionField;
        [XmlElementAttribute("SupportedHardwareVersion")]
        public string[] SupportedHardwareVersion
        {
            get {
                return supportedHardwareVersionField;
            }
            set {
                supportedHardwareVersionField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class AvailableNetworksType : VCloudExtensibleType 
    {
        private ReferenceType[] networkField;
        [XmlElementAttribute("Network")]
        public ReferenceType[] Network
        {
            get {
                return networkField;
            }
            set {
                networkField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class ResourceEntitiesType : VCloudExtensibleType 
    {
        private ResourceReferenceType[] resourceEntityField;
        [XmlElementAttribute("ResourceEntity")]
        public ResourceReferenceType[] ResourceEntity
        {
            get {
                return resourceEntityField;
            }
            set {
                resourceEntityField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class ComputeCapacityType : VCloudExtensibleType 
    {
        private CapacityWithUsageType cpuField;
        private CapacityWithUsageType memoryField;
        public CapacityWithUsageType Cpu
        {
            get {
                return cpuField;
            }
            set {
                cpuField = value;
            }
        }
        public CapacityWithUsageType Memory
        {
            get {
                return memoryField;
            }
            set {
                memoryField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [XmlIncludeAttribute(typeof(CapacityWithUsageType))]
    public class CapacityType : VCloudExtensibleType 
    {
        private string unitsField;
        private long allocatedField;
        private bool allocatedFieldSpecified;
        private long limitField;
        public string Units
        {
            get {
                return unitsField;
            }
            set {
                unitsField = value;
            }
        }
        public long Allocated
        {
            get {
                return allocatedField;
            }
            set {
                allocatedField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool AllocatedSpecified
        {
            get {
                return allocatedFieldSpecified;
            }
            set {
                allocatedFieldSpecified = value;
            }
        }
        public long Limit
        {
            get {
                return limitField;
            }
            set {
                limitField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class CapacityWithUsageType : CapacityType 
    {
        private long usedField;
        private bool usedFieldSpecified;
        private long overheadField;
        private bool overheadFieldSpecified;
        public long Used
        {
            get {
                return usedField;
            }
            set {
                usedField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool UsedSpecified
        {
            get {
                return usedFieldSpecified;
            }
            set {
                usedFieldSpecified = value;
            }
        }
        public long Overhead
        {
            get {
                return overheadField;
            }
            set {
                overheadField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool OverheadSpecified
        {
            get {
                return overheadFieldSpecified;
            }
            set {
                overheadFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class NetworksType : VCloudExtensibleType 
    {
        private ReferenceType[] networkField;
        [XmlElementAttribute("Network")]
        public ReferenceType[] Network
        {
            get {
                return networkField;
            }
            set {
                networkField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class VdcsType : VCloudExtensibleType 
    {
        private ReferenceType[] vdcField;
        [XmlElementAttribute("Vdc")]
        public ReferenceType[] Vdc
        {
            get {
                return vdcField;
            }
            set {
                vdcField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class CatalogsListType : VCloudExtensibleType 
    {
        private ReferenceType[] catalogReferenceField;
        [XmlElementAttribute("CatalogReference")]
        public ReferenceType[] CatalogReference
        {
            get {
                return catalogReferenceField;
            }
            set {
                catalogReferenceField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class GroupsListType : VCloudExtensibleType 
    {
        private ReferenceType[] groupReferenceField;
        [XmlElementAttribute("GroupReference")]
        public ReferenceType[] GroupReference
        {
            get {
                return groupReferenceField;
            }
            set {
                groupReferenceField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class UsersListType : VCloudExtensibleType 
    {
        private ReferenceType[] userReferenceField;
        [XmlElementAttribute("UserReference")]
        public ReferenceType[] UserReference
        {
            get {
                return userReferenceField;
            }
            set {
                userReferenceField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class SmtpServerSettingsType : VCloudExtensibleType 
    {
        private bool isUseAuthenticationField;
        private string hostField;
        private string usernameField;
        private string passwordField;
        public bool IsUseAuthentication
        {
            get {
                return isUseAuthenticationField;
            }
            set {
                isUseAuthenticationField = value;
            }
        }
        public string Host
        {
            get {
                return hostField;
            }
            set {
                hostField = value;
            }
        }
        public string Username
        {
            get {
                return usernameField;
            }
            set {
                usernameField = value;
            }
        }
        public string Password
        {
            get {
                return passwordField;
            }
            set {
                passwordField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class OrgLdapGroupAttributesType : VCloudExtensibleType 
    {
        private string objectClassField;
        private string objectIdentifierField;
        private string groupNameField;
        private string membershipField;
        private string membershipIdentifierField;
        private string backLinkIdentifierField;
        public string ObjectClass
        {
            get {
                return objectClassField;
            }
            set {
                objectClassField = value;
            }
        }
        public string ObjectIdentifier
        {
            get {
                return objectIdentifierField;
            }
            set {
                objectIdentifierField = value;
            }
        }
        public string GroupName
        {
            get {
                return groupNameField;
            }
            set {
                groupNameField = value;
            }
        }
        public string Membership
        {
            get {
                return membershipField;
            }
            set {
                membershipField = value;
            }
        }
        public string MembershipIdentifier
        {
            get {
                return membershipIdentifierField;
            }
            set {
                membershipIdentifierField = value;
            }
        }
        public string BackLinkIdentifier
        {
            get {
                return backLinkIdentifierField;
            }
            set {
                backLinkIdentifierField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class OrgLdapUserAttributesType : VCloudExtensibleType 
    {
        private string objectClassField;
        private string objectIdentifierField;
        private string userNameField;
        private string emailField;
        private string fullNameField;
        private string givenNameField;
        private string surnameField;
        private string telephoneField;
        private string groupMembershipIdentifierField;
        private string groupBackLinkIdentifierField;
        public string ObjectClass
        {
            get {
                return objectClassField;
            }
            set {
                objectClassField = value;
            }
        }
        public string ObjectIdentifier
        {
            get {
                return objectIdentifierField;
            }
            set {
                objectIdentifierField = value;
            }
        }
        public string UserName
        {
            get {
                return userNameField;
            }
            set {
                userNameField = value;
            }
        }
        public string Email
        {
            get {
                return emailField;
            }
            set {
                emailField = value;
            }
        }
        public string FullName
        {
            get {
                return fullNameField;
            }
            set {
                fullNameField = value;
            }
        }
        public string GivenName
        {
            get {
                return givenNameField;
            }
            set {
                givenNameField = value;
            }
        }
        public string Surname
        {
            get {
                return surnameField;
            }
            set {
                surnameField = value;
            }
        }
        public string Telephone
        {
            get {
                return telephoneField;
            }
            set {
                telephoneField = value;
            }
        }
        public string GroupMembershipIdentifier
        {
            get {
                return groupMembershipIdentifierField;
            }
            set {
                groupMembershipIdentifierField = value;
            }
        }
        public string GroupBackLinkIdentifier
        {
            get {
                return groupBackLinkIdentifierField;
            }
            set {
                groupBackLinkIdentifierField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class CustomOrgLdapSettingsType : VCloudExtensibleType 
    {
        private string hostNameField;
        private int portField;
        private bool isSslField;
        private bool isSslFieldSpecified;
        private bool isSslAcceptAllField;
        private bool isSslAcceptAllFieldSpecified;
        private string realmField;
        private string searchBaseField;
        private string userNameField;
        private string passwordField;
        private string authenticationMechanismField;
        private string groupSearchBaseField;
        private bool isGroupSearchBaseEnabledField;
        private string connectorTypeField;
        private OrgLdapUserAttributesType userAttributesField;
        private OrgLdapGroupAttributesType groupAttributesField;
        public string HostName
        {
            get {
                return hostNameField;
            }
            set {
                hostNameField = value;
            }
        }
        public int Port
        {
            get {
                return portField;
            }
            set {
                portField = value;
            }
        }
        public bool IsSsl
        {
            get {
                return isSslField;
            }
            set {
                isSslField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool IsSslSpecified
        {
            get {
                return isSslFieldSpecified;
            }
            set {
                isSslFieldSpecified = value;
            }
        }
        public bool IsSslAcceptAll
        {
            get {
                return isSslAcceptAllField;
            }
            set {
                isSslAcceptAllField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool IsSslAcceptAllSpecified
        {
            get {
                return isSslAcceptAllFieldSpecified;
            }
            set {
                isSslAcceptAllFieldSpecified = value;
            }
        }
        public string Realm
        {
            get {
                return realmField;
            }
            set {
                realmField = value;
            }
        }
        public string SearchBase
        {
            get {
                return searchBaseField;
            }
            set {
                searchBaseField = value;
            }
        }
        public string UserName
        {
            get {
                return userNameField;
            }
            set {
                userNameField = value;
            }
        }
        public string Password
        {
            get {
                return passwordField;
            }
            set {
                passwordField = value;
            }
        }
        public string AuthenticationMechanism
        {
            get {
                return authenticationMechanismField;
            }
            set {
                authenticationMechanismField = value;
            }
        }
        public string GroupSearchBase
        {
            get {
                return groupSearchBaseField;
            }
            set {
                groupSearchBaseField = value;
            }
        }
        public bool IsGroupSearchBaseEnabled
        {
            get {
                return isGroupSearchBaseEnabledField;
            }
            set {
                isGroupSearchBaseEnabledField = value;
            }
        }
        public string ConnectorType
        {
            get {
                return connectorTypeField;
            }
            set {
                connectorTypeField = value;
            }
        }
        public OrgLdapUserAttributesType UserAttributes
        {
            get {
                return userAttributesField;
            }
            set {
                userAttributesField = value;
            }
        }
        public OrgLdapGroupAttributesType GroupAttributes
        {
            get {
                return groupAttributesField;
            }
            set {
                groupAttributesField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class VAppTemplateChildrenType : VCloudExtensibleType 
    {
        private VAppTemplateType[] vmField;
        [XmlElementAttribute("Vm")]
        public VAppTemplateType[] Vm
        {
            get {
                return vmField;
            }
            set {
                vmField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5"), XmlRootAttribute("ResourceEntity", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [XmlIncludeAttribute(typeof(VAppTemplateType))]
    [XmlIncludeAttribute(typeof(NetworkPoolType))]
    [XmlIncludeAttribute(typeof(VELLATRONetworkPoolType))]
    [XmlIncludeAttribute(typeof(FencePoolType))]
    [XmlIncludeAttribute(typeof(VlanPoolType))]
    [XmlIncludeAttribute(typeof(PortGroupPoolType))]
    [XmlIncludeAttribute(typeof(VmType))]
    [XmlIncludeAttribute(typeof(AbstractVAppType))]
    [XmlIncludeAttribute(typeof(VAppType))]
    [XmlIncludeAttribute(typeof(MediaType))]
    public class ResourceEntityType : EntityType 
    {
        private FilesListType filesField;
        private int statusField;
        private bool statusFieldSpecified;
        public FilesListType Files
        {
            get {
                return filesField;
            }
            set {
                filesField = value;
            }
        }
        [XmlAttributeAttribute()]
        public int status
        {
            get {
                return statusField;
            }
            set {
                statusField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool statusSpecified
        {
            get {
                return statusFieldSpecified;
            }
            set {
                statusFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5"), XmlRootAttribute("VAppTemplate", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class VAppTemplateType : ResourceEntityType 
    {
        private OwnerType ownerField;
        private VAppTemplateChildrenType childrenField;
        private object[] itemsField;
        private string vAppScopedLocalIdField;
        private bool ovfDescriptorUploadedField;
        private bool ovfDescriptorUploadedFieldSpecified;
        private bool goldMasterField;
        public VAppTemplateType(){
            this.goldMasterField = false;
        }
        public OwnerType Owner
        {
            get {
                return ownerField;
            }
            set {
                ownerField = value;
            }
        }
        public VAppTemplateChildrenType Children
        {
            get {
                return childrenField;
            }
            set {
                childrenField = value;
            }
        }
        [XmlElementAttribute("NetworkConfigSection", typeof(NetworkConfigSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("LeaseSettingsSection", typeof(LeaseSettingsSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("NetworkConnectionSection", typeof(NetworkConnectionSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("ResourceAllocationSection", typeof(ResourceAllocationSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("GuestCustomizationSection", typeof(GuestCustomizationSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("CustomizationSection", typeof(CustomizationSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("RuntimeInfoSection", typeof(RuntimeInfoSectionType), Namespace="http://www.evteto.com/vcloud/v1.5")]
        [XmlElementAttribute("VirtualHardwareSection", typeof(VirtualHardwareSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("StartupSection", typeof(StartupSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("DiskSection", typeof(DiskSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("DeploymentOptionSection", typeof(DeploymentOptionSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("PropertySection", typeof(PropertySection_Type), Namespace="http://schemas.dmtf.org/ovf/environment/1")]
        [XmlElementAttribute("PlatformSection", typeof(PlatformSection_Type), Namespace="http://schemas.dmtf.org/ovf/environment/1")]
        [XmlElementAttribute("AnnotationSection", typeof(AnnotationSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("Section", typeof(Section_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("OperatingSystemSection", typeof(OperatingSystemSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("ProductSection", typeof(ProductSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("InstallSection", typeof(InstallSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("NetworkSection", typeof(NetworkSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [XmlElementAttribute("EulaSection", typeof(EulaSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        public object[] Items
        {
            get {
                return itemsField;
            }
            set {
                itemsField = value;
            }
        }
        public string VAppScopedLocalId
        {
            get {
                return vAppScopedLocalIdField;
            }
            set {
                vAppScopedLocalIdField = value;
            }
        }
        [XmlAttributeAttribute()]
        public bool ovfDescriptorUploaded
        {
            get {
                return ovfDescriptorUploadedField;
            }
            set {
                ovfDescriptorUploadedField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool ovfDescriptorUploadedSpecified
        {
            get {
                return ovfDescriptorUploadedFieldSpecified;
            }
            set {
                ovfDescriptorUploadedFieldSpecified = value;
            }
        }
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool goldMaster
        {
            get {
                return goldMasterField;
            }
            set {
                goldMasterField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5"), XmlRootAttribute("Owner", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OwnerType : ResourceType 
    {
        private ReferenceType userField;
        public ReferenceType User
        {
            get {
                return userField;
            }
            set {
                userField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class FilesListType : VCloudExtensibleType 
    {
        private FileType[] fileField;
        [XmlElementAttribute("File")]
        public FileType[] File
        {
            get {
                return fileField;
            }
            set {
                fileField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5"), XmlRootAttribute("File", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class FileType : EntityType 
    {
        private long sizeField;
        private bool sizeFieldSpecified;
        private long bytesTransferredField;
        private bool bytesTransferredFieldSpecified;
        private string checksumField;
        [XmlAttributeAttribute()]
        public long size
        {
            get {
                return sizeField;
            }
            set {
                sizeField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool sizeSpecified
        {
            get {
                return sizeFieldSpecified;
            }
            set {
                sizeFieldSpecified = value;
            }
        }
        [XmlAttributeAttribute()]
        public long bytesTransferred
        {
            get {
                return bytesTransferredField;
            }
            set {
                bytesTransferredField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool bytesTransferredSpecified
        {
            get {
                return bytesTransferredFieldSpecified;
            }
            set {
                bytesTransferredFieldSpecified = value;
            }
        }
        [XmlAttributeAttribute(DataType="normalizedString")]
        public string checksum
        {
            get {
                return checksumField;
            }
            set {
                checksumField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [XmlIncludeAttribute(typeof(VELLATRONetworkPoolType))]
    [XmlIncludeAttribute(typeof(FencePoolType))]
    [XmlIncludeAttribute(typeof(VlanPoolType))]
    [XmlIncludeAttribute(typeof(PortGroupPoolType))]
    public class NetworkPoolType : ResourceEntityType 
    {
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42"), SerializableAttribute(), DebuggerStepThroughAttribute(), DesignerCategoryAttribute("code"), XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5"), XmlRootAttribute("VELLATRONetworkPool", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    [XmlIncludeAttribute(typeof(FencePoolType))]
    [XmlIncludeAttribute(typeof(VlanPoolType))]
    [XmlIncludeAttribute(typeof(PortGroupPoolType))]
    public class VELLATRONetworkPoolType : NetworkPoolType 
    {
    }
}
