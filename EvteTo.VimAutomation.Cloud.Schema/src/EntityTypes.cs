// Schema classes of the cloud API (resources, entities, references and tasks), written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>XML namespaces of the schema.</summary>
    internal static class XmlNs {
        /// <summary>
        /// Namespace strings are matched character for character against incoming elements. An
        /// element in any other namespace does not bind to these types and is skipped as unknown by
        /// XmlSerializer.
        /// </summary>
        public const string VCloud = "http://www.evteto.com/vcloud/v1.5";
        public const string Extension = "http://www.evteto.com/vcloud/extension/v1.5";
        /// <summary>
        /// The OVF envelope namespace, used for the ProductSection elements of
        /// ProductSectionListType.
        /// </summary>
        public const string Ovf = "http://schemas.dmtf.org/ovf/envelope/1";
        public const string OvfEnvironment = "http://schemas.dmtf.org/ovf/environment/1";
    }

    // Root of the addressable resources: Link children plus href and type attributes. The
    // XmlInclude list tells XmlSerializer about derived types, so a value declared as ResourceType
    // can be written with xsi:type and read back as its derived class. Serializing, through a
    // base-typed member, a subclass that no include reaches throws InvalidOperationException.
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlInclude(typeof(EntityType))]
    [XmlInclude(typeof(ContainerType))]
    [XmlInclude(typeof(QueryResultType))]
    [XmlInclude(typeof(OrgListType))]
    [XmlInclude(typeof(VimObjectRefListType))]
    [XmlInclude(typeof(BlockingTaskSettingsType))]
    [XmlInclude(typeof(TaskOperationListType))]
    [XmlInclude(typeof(BlockingTaskOperationParamsType))]
    [XmlInclude(typeof(AmqpSettingsTestType))]
    [XmlInclude(typeof(SystemPasswordPolicySettingsType))]
    [XmlInclude(typeof(UberAdminSettingsType))]
    [XmlInclude(typeof(VELLATROExtensionType))]
    [XmlInclude(typeof(VdcReferencesType))]
    [XmlInclude(typeof(VELLATROProviderVdcReferencesType))]
    [XmlInclude(typeof(VELLATROVimServerReferencesType))]
    [XmlInclude(typeof(VELLATROExternalNetworkReferencesType))]
    [XmlInclude(typeof(VELLATRONetworkPoolReferencesType))]
    [XmlInclude(typeof(VELLATROHostReferencesType))]
    [XmlInclude(typeof(ResourcePoolListType))]
    [XmlInclude(typeof(OrganizationResourcePoolSetType))]
    [XmlInclude(typeof(VELLATROProviderVdcResourcePoolSetType))]
    [XmlInclude(typeof(VELLATROProviderVdcResourcePoolType))]
    [XmlInclude(typeof(LicensingReportType))]
    [XmlInclude(typeof(MetadataType))]
    [XmlInclude(typeof(MetadataEntryType))]
    [XmlInclude(typeof(MetadataValueType))]
    [XmlInclude(typeof(SessionType))]
    [XmlInclude(typeof(RasdItemsListType))]
    [XmlInclude(typeof(ProductSectionListType))]
    [XmlInclude(typeof(VAppNetworkConfigurationType))]
    [XmlInclude(typeof(VmObjectRefsListType))]
    public class ResourceType : VCloudExtensibleType {
        // Each link is written as a repeated Link element directly under the resource, with no
        // wrapping element.
        [XmlElement("Link")]
        public LinkType[] Link { get; set; }
        // anyURI only sets the schema type of the attribute; the value is held as a plain string.
        [XmlAttribute(DataType="anyURI")]
        public string href { get; set; }
        [XmlAttribute]
        public string type { get; set; }
    }

    /// <summary>
    /// Adds Description, Tasks, id and name to a resource. XmlRoot names the document element only
    /// when a serializer is built for EntityType itself. Derived types with their own XmlRoot bring
    /// their own element names.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Entity", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(TaskType))]
    [XmlInclude(typeof(TasksListType))]
    [XmlInclude(typeof(OrgType))]
    [XmlInclude(typeof(VdcType))]
    [XmlInclude(typeof(ProviderVdcType))]
    [XmlInclude(typeof(ResourcePoolType))]
    [XmlInclude(typeof(NetworkType))]
    [XmlInclude(typeof(CatalogType))]
    [XmlInclude(typeof(CatalogItemType))]
    [XmlInclude(typeof(GroupType))]
    [XmlInclude(typeof(UserType))]
    [XmlInclude(typeof(RoleType))]
    [XmlInclude(typeof(RightType))]
    [XmlInclude(typeof(VCloudType))]
    [XmlInclude(typeof(DatastoreType))]
    [XmlInclude(typeof(HostType))]
    [XmlInclude(typeof(ServerType))]
    [XmlInclude(typeof(TaskRequestBaseType))]
    public class EntityType : ResourceType {
        /// <summary>
        /// String and class members are written as child elements and left out when null, so an
        /// entity without a description has no Description element.
        /// </summary>
        public string Description { get; set; }
        public TasksInProgressType Tasks { get; set; }
        /// <summary>
        /// id and name are attributes here. ContainerType and QueryResultType declare their own
        /// name attribute because they derive from ResourceType, not EntityType.
        /// </summary>
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string name { get; set; }
    }

    /// <summary>
    /// Carries the same four attributes as an entity but derives from VCloudExtensibleType. It
    /// therefore has no Link children and is not in ResourceType's include list.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Reference", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(LinkType))]
    [XmlInclude(typeof(OrganizationReferenceType))]
    [XmlInclude(typeof(ResourceReferenceType))]
    public class ReferenceType : VCloudExtensibleType {
        [XmlAttribute(DataType="anyURI")]
        public string href { get; set; }
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        [XmlAttribute]
        public string name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Link", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class LinkType : ReferenceType {
        /// <summary>
        /// rel is the one member LinkType adds to a reference.
        /// </summary>
        [XmlAttribute]
        public string rel { get; set; }
    }

    /// <summary>
    /// Adds no members; written through a ReferenceType member, it differs only by its xsi:type.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class OrganizationReferenceType : ReferenceType {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class ResourceReferenceType : ReferenceType {
        /// <summary>
        /// Follows the XmlSerializer Specified pattern: status is written only while
        /// statusSpecified is true, and reading sets the flag only if the attribute was present. So
        /// a status of 0 with the flag false means no status was sent.
        /// </summary>
        [XmlAttribute]
        public int status { get; set; }
        [XmlIgnore]
        public bool statusSpecified { get; set; }
    }

    /// <summary>
    /// Holds the tasks of an entity as repeated Task elements.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class TasksInProgressType : VCloudExtensibleType {
        [XmlElement("Task")]
        public TaskType[] Task { get; set; }
    }

    /// <summary>
    /// A server task as an entity; being an EntityType, it also has a Tasks member of its own.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Task", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class TaskType : EntityType {
        public ReferenceType Owner { get; set; }
        public ErrorType Error { get; set; }
        public ReferenceType User { get; set; }
        public ReferenceType Organization { get; set; }
        /// <summary>
        /// Progress has a Specified flag, so zero progress and no progress are told apart, as with
        /// status above.
        /// </summary>
        public int Progress { get; set; }
        [XmlIgnore]
        public bool ProgressSpecified { get; set; }
        /// <summary>
        /// Typed object, so the serializer writes it with the xsi:type of its runtime class. It can
        /// handle only types it already knows, such as those named by XmlInclude attributes.
        /// </summary>
        public object Params { get; set; }
        /// <summary>
        /// status is a string attribute here, unlike the int status of ResourceReferenceType and
        /// VdcType.
        /// </summary>
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string operation { get; set; }
        [XmlAttribute]
        public string operationName { get; set; }
        /// <summary>
        /// DateTime attributes are written as xsd:dateTime. When a time is absent on read, the
        /// property keeps default(DateTime), which is DateTime.MinValue, and its Specified flag
        /// stays false, so check the flag rather than the value.
        /// </summary>
        [XmlAttribute]
        public DateTime startTime { get; set; }
        [XmlIgnore]
        public bool startTimeSpecified { get; set; }
        [XmlAttribute]
        public DateTime endTime { get; set; }
        [XmlIgnore]
        public bool endTimeSpecified { get; set; }
        [XmlAttribute]
        public DateTime expiryTime { get; set; }
        [XmlIgnore]
        public bool expiryTimeSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("TasksList", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class TasksListType : EntityType {
        /// <summary>
        /// Holds the same repeated Task elements as TasksInProgressType, but under an entity, so
        /// the list has its own href, id and name.
        /// </summary>
        [XmlElement("Task")]
        public TaskType[] Task { get; set; }
    }

    /// <summary>
    /// Paged container: page, pageSize and total each carry a Specified flag and are written only
    /// when set. total is a long, unlike the int page fields.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlInclude(typeof(QueryListType))]
    [XmlInclude(typeof(ReferencesType))]
    public class ContainerType : ResourceType {
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int page { get; set; }
        [XmlIgnore]
        public bool pageSpecified { get; set; }
        [XmlAttribute]
        public int pageSize { get; set; }
        [XmlIgnore]
        public bool pageSizeSpecified { get; set; }
        [XmlAttribute]
        public long total { get; set; }
        [XmlIgnore]
        public bool totalSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("QueryList", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryListType : ContainerType {
    }

    /// <summary>
    /// page and pageSize are strings here, so no Specified flag is needed. A null string attribute
    /// is left out when written and stays null when absent on read.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class QueryResultType : ResourceType {
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string page { get; set; }
        [XmlAttribute]
        public string pageSize { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("References", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class ReferencesType : ContainerType {
        /// <summary>
        /// References are repeated Reference elements, each read as a ReferenceType.
        /// </summary>
        [XmlElement("Reference")]
        public ReferenceType[] Reference { get; set; }
    }

    /// <summary>
    /// An Org element. AdminOrgType extends it with settings and child lists and has its own
    /// AdminOrg root.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Org", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(AdminOrgType))]
    public class OrgType : EntityType {
        public string FullName { get; set; }
        public bool IsEnabled { get; set; }
        [XmlIgnore]
        public bool IsEnabledSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminOrg", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class AdminOrgType : OrgType {
        /// <summary>
        /// When written, these elements follow the OrgType and EntityType elements, because
        /// XmlSerializer writes base-class members first.
        /// </summary>
        public OrgSettingsType Settings { get; set; }
        public UsersListType Users { get; set; }
        public GroupsListType Groups { get; set; }
        public CatalogsListType Catalogs { get; set; }
        public VdcsType Vdcs { get; set; }
        public NetworksType Networks { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("OrgList", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class OrgListType : ResourceType {
        /// <summary>
        /// The list holds plain references rather than full organizations, one Org element each.
        /// </summary>
        [XmlElement("Org")]
        public ReferenceType[] Org { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Vdc", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(AdminVdcType))]
    public class VdcType : EntityType {
        public string AllocationModel { get; set; }
        public CapacityWithUsageType StorageCapacity { get; set; }
        public ComputeCapacityType ComputeCapacity { get; set; }
        public ResourceEntitiesType ResourceEntities { get; set; }
        public AvailableNetworksType AvailableNetworks { get; set; }
        public CapabilitiesType Capabilities { get; set; }
        /// <summary>
        /// NicQuota and NetworkQuota have no Specified flag, so they are always written and read as
        /// 0 when absent. VmQuota can be left out.
        /// </summary>
        public int NicQuota { get; set; }
        public int NetworkQuota { get; set; }
        public int VmQuota { get; set; }
        [XmlIgnore]
        public bool VmQuotaSpecified { get; set; }
        public bool IsEnabled { get; set; }
        [XmlIgnore]
        public bool IsEnabledSpecified { get; set; }
        /// <summary>
        /// An int status attribute guarded by statusSpecified, as in ResourceReferenceType.
        /// </summary>
        [XmlAttribute]
        public int status { get; set; }
        [XmlIgnore]
        public bool statusSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVdc", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class AdminVdcType : VdcType {
        /// <summary>
        /// Each value type added here has its own Specified flag, so an AdminVdc written with some
        /// flags false carries only the values whose flags are true.
        /// </summary>
        public double ResourceGuaranteedMemory { get; set; }
        [XmlIgnore]
        public bool ResourceGuaranteedMemorySpecified { get; set; }
        public double ResourceGuaranteedCpu { get; set; }
        [XmlIgnore]
        public bool ResourceGuaranteedCpuSpecified { get; set; }
        public long VCpuInMhz { get; set; }
        [XmlIgnore]
        public bool VCpuInMhzSpecified { get; set; }
        public bool IsThinProvision { get; set; }
        [XmlIgnore]
        public bool IsThinProvisionSpecified { get; set; }
        /// <summary>
        /// The network pool and the provider vDC are held as references, not as embedded objects.
        /// </summary>
        public ReferenceType NetworkPoolReference { get; set; }
        public ReferenceType ProviderVdcReference { get; set; }
        public bool UsesFastProvisioning { get; set; }
        [XmlIgnore]
        public bool UsesFastProvisioningSpecified { get; set; }
    }

    /// <summary>
    /// The include list names VELLATROProviderVdcType, so a value of that class can be written and
    /// read where ProviderVdcType is declared.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ProviderVdc", Namespace=XmlNs.VCloud, IsNullable=false)]
    [XmlInclude(typeof(VELLATROProviderVdcType))]
    public class ProviderVdcType : EntityType {
        public ProviderVdcCapacityType StorageCapacity { get; set; }
        public RootComputeCapacityType ComputeCapacity { get; set; }
        public AvailableNetworksType AvailableNetworks { get; set; }
        public CapabilitiesType Capabilities { get; set; }
        public VdcsType Vdcs { get; set; }
        public bool IsEnabled { get; set; }
        [XmlIgnore]
        public bool IsEnabledSpecified { get; set; }
        public NetworkPoolReferencesType NetworkPoolReferences { get; set; }
        [XmlAttribute]
        public int status { get; set; }
        [XmlIgnore]
        public bool statusSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Catalog", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class CatalogType : EntityType {
        public OwnerType Owner { get; set; }
        public CatalogItemsType CatalogItems { get; set; }
        /// <summary>
        /// IsPublished is written only while IsPublishedSpecified is true.
        /// </summary>
        public bool IsPublished { get; set; }
        [XmlIgnore]
        public bool IsPublishedSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("CatalogItem", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class CatalogItemType : EntityType {
        /// <summary>
        /// Entity points at the catalogued object by reference. Properties repeat as Property
        /// elements.
        /// </summary>
        public ReferenceType Entity { get; set; }
        [XmlElement("Property")]
        public PropertyType[] Property { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Group", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class GroupType : EntityType {
        public string NameInSource { get; set; }
        public UsersListType UsersList { get; set; }
        public ReferenceType Role { get; set; }
    }

    /// <summary>
    /// Every bool and int in the user has a Specified flag, so only the flagged ones are written.
    /// Strings are left out when null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("User", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class UserType : EntityType {
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
        public bool IsEnabled { get; set; }
        [XmlIgnore]
        public bool IsEnabledSpecified { get; set; }
        public bool IsLocked { get; set; }
        [XmlIgnore]
        public bool IsLockedSpecified { get; set; }
        public string IM { get; set; }
        public string NameInSource { get; set; }
        public bool IsAlertEnabled { get; set; }
        [XmlIgnore]
        public bool IsAlertEnabledSpecified { get; set; }
        public string AlertEmailPrefix { get; set; }
        public string AlertEmail { get; set; }
        public bool IsExternal { get; set; }
        [XmlIgnore]
        public bool IsExternalSpecified { get; set; }
        public bool IsDefaultCached { get; set; }
        [XmlIgnore]
        public bool IsDefaultCachedSpecified { get; set; }
        public bool IsGroupRole { get; set; }
        [XmlIgnore]
        public bool IsGroupRoleSpecified { get; set; }
        public int StoredVmQuota { get; set; }
        [XmlIgnore]
        public bool StoredVmQuotaSpecified { get; set; }
        public int DeployedVmQuota { get; set; }
        [XmlIgnore]
        public bool DeployedVmQuotaSpecified { get; set; }
        public ReferenceType Role { get; set; }
        /// <summary>
        /// A plain string element, left out only when null, like the other strings.
        /// </summary>
        public string Password { get; set; }
        public GroupsListType GroupReferences { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Role", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class RoleType : EntityType {
        public RightReferencesType RightReferences { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Right", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class RightType : EntityType {
        public string Category { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VCloud", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class VCloudType : EntityType {
        /// <summary>
        /// Holds references to organizations, provider vDCs, rights and roles, plus networks, under
        /// the VCloud root.
        /// </summary>
        public OrganizationReferencesType OrganizationReferences { get; set; }
        public ProviderVdcReferencesType ProviderVdcReferences { get; set; }
        public RightReferencesType RightReferences { get; set; }
        public RoleReferencesType RoleReferences { get; set; }
        public NetworksType Networks { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VdcReferences", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class VdcReferencesType : ResourceType {
        [XmlElement("VdcReference")]
        public ReferenceType[] VdcReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Metadata", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class MetadataType : ResourceType {
        /// <summary>
        /// Each entry is a repeated MetadataEntry element with a string Key and Value.
        /// </summary>
        [XmlElement("MetadataEntry")]
        public MetadataEntryType[] MetadataEntry { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class MetadataEntryType : ResourceType {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("MetadataValue", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class MetadataValueType : ResourceType {
        /// <summary>
        /// A single metadata value with its own root element, so one value can be written or read
        /// without its entry.
        /// </summary>
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Session", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class SessionType : ResourceType {
        /// <summary>
        /// user and org are attributes of the Session element and are null when absent.
        /// </summary>
        [XmlAttribute]
        public string user { get; set; }
        [XmlAttribute]
        public string org { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("RasdItemsList", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class RasdItemsListType : ResourceType {
        /// <summary>
        /// Each item is a repeated Item element of RASD_Type. It takes the VCloud namespace of the
        /// list, since no other namespace is given.
        /// </summary>
        [XmlElement("Item")]
        public RASD_Type[] Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ProductSectionList", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class ProductSectionListType : ResourceType {
        /// <summary>
        /// ProductSection elements are in the OVF namespace while the list element is in VCloud. A
        /// ProductSection element in the VCloud namespace would not bind.
        /// </summary>
        [XmlElement("ProductSection", Namespace=XmlNs.Ovf)]
        public ProductSection_Type[] ProductSection { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ControlAccessParams", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class ControlAccessParamsType : VCloudExtensibleType {
        /// <summary>
        /// No Specified flag, so it is always written and is false by default. EveryoneAccessLevel
        /// is a free string.
        /// </summary>
        public bool IsSharedToEveryone { get; set; }
        public string EveryoneAccessLevel { get; set; }
        public AccessSettingsType AccessSettings { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("PublishCatalogParams", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class PublishCatalogParamsType : VCloudExtensibleType {
        /// <summary>
        /// Always written, so every request states true or false.
        /// </summary>
        public bool IsPublished { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("CloneMediaParams", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class CloneMediaParamsType : ParamsType {
        /// <summary>
        /// Source names the media by reference. IsSourceDelete is written only while its Specified
        /// flag is true.
        /// </summary>
        public ReferenceType Source { get; set; }
        public bool IsSourceDelete { get; set; }
        [XmlIgnore]
        public bool IsSourceDeleteSpecified { get; set; }
    }

    /// <summary>
    /// Derives from no schema base, so it has no href, links or extension data; the whole element
    /// is its text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ScreenTicket", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class ScreenTicketType {
        /// <summary>
        /// XmlText makes Value the text content of ScreenTicket, with no child element.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("Media", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class MediaType : ResourceEntityType {
        public OwnerType Owner { get; set; }
        [XmlAttribute]
        public string imageType { get; set; }
        /// <summary>
        /// size has no Specified flag, so it is always written, as 0 when unset. imageType is left
        /// out when null.
        /// </summary>
        [XmlAttribute]
        public long size { get; set; }
    }

    /// <summary>
    /// Holds only what VCloudExtensibleType gives.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class VmQuestionAnswerChoiceType : VCloudExtensibleType {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("SupportedVersions", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class SupportedVersionsType : VCloudExtensibleType {
        /// <summary>
        /// Lists versions as repeated VersionInfo elements under the SupportedVersions root.
        /// </summary>
        [XmlElement("VersionInfo")]
        public VersionInfoType[] VersionInfo { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    public class VersionInfoType : VCloudExtensibleType {
        /// <summary>
        /// Version and LoginUrl are child elements, left out when null.
        /// </summary>
        public string Version { get; set; }
        public string LoginUrl { get; set; }
    }
}
