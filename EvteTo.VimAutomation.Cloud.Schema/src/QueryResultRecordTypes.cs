// Schema classes of the cloud API (records of query results), written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// One row of an AdminAllocatedExternalAddressRecord result. Like every class in this group, it
    /// derives from QueryResultRecordType, lives in XmlNs.VCloud and maps each property to an
    /// unqualified attribute, so the attribute names in the XML are exactly the property names,
    /// case included.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminAllocatedExternalAddressRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminAllocatedExternalAddressRecordType : QueryResultRecordType {
        /// <summary>
        /// Kept as text. Deserialization does no address parsing, so whatever string the server
        /// sends is accepted unchanged.
        /// </summary>
        [XmlAttribute]
        public string ipAddress { get; set; }
        [XmlAttribute]
        public string linkedNetwork { get; set; }
        [XmlAttribute]
        public string network { get; set; }
        [XmlAttribute]
        public string org { get; set; }
    }

    /// <summary>
    /// AdminCatalogItemRecord row. Every value-typed attribute here has a Specified companion;
    /// string attributes need none, because null already marks them absent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminCatalogItemRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminCatalogItemRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalog { get; set; }
        [XmlAttribute]
        public string catalogName { get; set; }
        /// <summary>
        /// Parsed as an xs:dateTime. Text that is not a valid date and time makes deserialization
        /// of the whole result fail, not just this field.
        /// </summary>
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        /// <summary>
        /// XmlSerializer sets this to true only when creationDate was present, and it writes
        /// creationDate only while this is true. When false, creationDate holds default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public string entity { get; set; }
        [XmlAttribute]
        public string entityName { get; set; }
        [XmlAttribute]
        public string entityType { get; set; }
        /// <summary>
        /// Example: isExpired="false" leaves isExpired false and isExpiredSpecified true, while a
        /// missing attribute leaves both false. Only the Specified flag tells the two cases apart.
        /// </summary>
        [XmlAttribute]
        public bool isExpired { get; set; }
        [XmlIgnore]
        public bool isExpiredSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// AdminCatalogRecord row, with media and template counts as int next to owner and org strings.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminCatalogRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminCatalogRecordType : QueryResultRecordType {
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isShared { get; set; }
        [XmlIgnore]
        public bool isSharedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// An int, so attribute text above 2147483647 fails deserialization. An absent attribute
        /// reads as 0 with numberOfMediaSpecified false.
        /// </summary>
        [XmlAttribute]
        public int numberOfMedia { get; set; }
        [XmlIgnore]
        public bool numberOfMediaSpecified { get; set; }
        /// <summary>
        /// Named numberOfTemplates here, whereas QueryResultCatalogRecordType uses
        /// numberOfVAppTemplates. Because names must match exactly, each class fills only from its
        /// own spelling.
        /// </summary>
        [XmlAttribute]
        public int numberOfTemplates { get; set; }
        [XmlIgnore]
        public bool numberOfTemplatesSpecified { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
    }

    /// <summary>
    /// AdminGroupRecord row. isReadOnly is the only value-typed attribute and so the only one with
    /// a Specified flag.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminGroupRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminGroupRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isReadOnly { get; set; }
        [XmlIgnore]
        public bool isReadOnlySpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string roleName { get; set; }
    }

    /// <summary>
    /// AdminMediaRecord row, covering catalog placement, busy and published flags and the stored
    /// size.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminMediaRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminMediaRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalog { get; set; }
        [XmlAttribute]
        public string catalogItem { get; set; }
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        /// <summary>
        /// A long, so a size such as 5000000000, beyond the int range, is held intact. It is
        /// written back only while storageBSpecified is true.
        /// </summary>
        [XmlAttribute]
        public long storageB { get; set; }
        [XmlIgnore]
        public bool storageBSpecified { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// AdminOrgNetworkRecord row. The addressing attributes dns1, dns2, gateway and netmask stay as
    /// unparsed strings.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminOrgNetworkRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminOrgNetworkRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string dns1 { get; set; }
        [XmlAttribute]
        public string dns2 { get; set; }
        [XmlAttribute]
        public string gateway { get; set; }
        [XmlAttribute]
        public string ipScopeId { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        /// <summary>
        /// Paired with isIpScopeInheritedSpecified. A record without the attribute reads as false
        /// with the flag false, which is not the same as an explicit false.
        /// </summary>
        [XmlAttribute]
        public bool isIpScopeInherited { get; set; }
        [XmlIgnore]
        public bool isIpScopeInheritedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string netmask { get; set; }
        [XmlAttribute]
        public string networkPool { get; set; }
        [XmlAttribute]
        public string networkPoolName { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
    }

    /// <summary>
    /// AdminShadowVMRecord row: string attributes carrying the primary-prefixed names next to
    /// shadowVApp, plus busy, deleted and published flags, each with its own Specified pair.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminShadowVMRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminShadowVMRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string datastoreName { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string primaryVAppName { get; set; }
        [XmlAttribute]
        public string primaryVAppTemplate { get; set; }
        [XmlAttribute]
        public string primaryVM { get; set; }
        [XmlAttribute]
        public string primaryVMCatalog { get; set; }
        [XmlAttribute]
        public string primaryVMOwner { get; set; }
        [XmlAttribute]
        public string primaryVmName { get; set; }
        [XmlAttribute]
        public string shadowVApp { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminTaskRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminTaskRecordType : QueryResultRecordType {
        /// <summary>
        /// The verbatim identifier is needed because object is a C# keyword; the XML attribute is
        /// still called object.
        /// </summary>
        [XmlAttribute]
        public string @object { get; set; }
        [XmlAttribute]
        public string cellName { get; set; }
        /// <summary>
        /// endDate and startDate have separate flags. An element that has startDate but no endDate
        /// ends up with startDateSpecified true, endDateSpecified false and endDate at
        /// DateTime.MinValue.
        /// </summary>
        [XmlAttribute]
        public DateTime endDate { get; set; }
        [XmlIgnore]
        public bool endDateSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string objectName { get; set; }
        [XmlAttribute]
        public string objectType { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public DateTime startDate { get; set; }
        [XmlIgnore]
        public bool startDateSpecified { get; set; }
        [XmlAttribute]
        public string status { get; set; }
    }

    /// <summary>
    /// AdminUserRecord row. Its quotas, ranks and VM counts are all int, and each has its own
    /// Specified flag, so they can be present or absent independently.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminUserRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminUserRecordType : QueryResultRecordType {
        [XmlAttribute]
        public int deployedVMQuota { get; set; }
        [XmlIgnore]
        public bool deployedVMQuotaSpecified { get; set; }
        /// <summary>
        /// A rank is read like any other int. A missing attribute yields 0 with
        /// deployedVMQuotaRankSpecified false, so a caller sorting by rank must check the flag
        /// before trusting 0.
        /// </summary>
        [XmlAttribute]
        public int deployedVMQuotaRank { get; set; }
        [XmlIgnore]
        public bool deployedVMQuotaRankSpecified { get; set; }
        [XmlAttribute]
        public string fullName { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isLdapUser { get; set; }
        [XmlIgnore]
        public bool isLdapUserSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfDeployedVMs { get; set; }
        [XmlIgnore]
        public bool numberOfDeployedVMsSpecified { get; set; }
        [XmlAttribute]
        public int numberOfStoredVMs { get; set; }
        [XmlIgnore]
        public bool numberOfStoredVMsSpecified { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public int storedVMQuota { get; set; }
        [XmlIgnore]
        public bool storedVMQuotaSpecified { get; set; }
        [XmlAttribute]
        public int storedVMQuotaRank { get; set; }
        [XmlIgnore]
        public bool storedVMQuotaRankSpecified { get; set; }
    }

    /// <summary>
    /// AdminVAppNetworkRecord row. It carries network addressing strings plus the owning vApp and
    /// org.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVAppNetworkRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminVAppNetworkRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string dns1 { get; set; }
        [XmlAttribute]
        public string dns2 { get; set; }
        [XmlAttribute]
        public string dnsSuffix { get; set; }
        [XmlAttribute]
        public string gateway { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isIpScopeInherited { get; set; }
        [XmlIgnore]
        public bool isIpScopeInheritedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string netmask { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string vApp { get; set; }
        /// <summary>
        /// Spelled vappName, with a lower-case a. QueryResultVAppNetworkRecordType uses vAppName.
        /// Attribute matching is case-sensitive, so each class reads only its own spelling.
        /// </summary>
        [XmlAttribute]
        public string vappName { get; set; }
    }

    /// <summary>
    /// AdminVAppRecord row, with allocation figures, state flags and the owning vdc and org.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVAppRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminVAppRecordType : QueryResultRecordType {
        /// <summary>
        /// An int here, while the vdc record classes hold cpuAllocationMhz as long. Values above
        /// 2147483647 therefore fail in this class but not in those.
        /// </summary>
        [XmlAttribute]
        public int cpuAllocationMhz { get; set; }
        [XmlIgnore]
        public bool cpuAllocationMhzSpecified { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isInMaintenanceMode { get; set; }
        [XmlIgnore]
        public bool isInMaintenanceModeSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public int memoryAllocationMB { get; set; }
        [XmlIgnore]
        public bool memoryAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfVMs { get; set; }
        [XmlIgnore]
        public bool numberOfVMsSpecified { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        /// <summary>
        /// A long in KB, while the media records carry storageB. The unit belongs to the attribute
        /// name, and no conversion happens during deserialization.
        /// </summary>
        [XmlAttribute]
        public long storageKB { get; set; }
        [XmlIgnore]
        public bool storageKBSpecified { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// AdminVAppTemplateRecord row, with catalog placement, owner and eight bool state attributes,
    /// each with a Specified pair.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVAppTemplateRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminVAppTemplateRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalog { get; set; }
        [XmlAttribute]
        public string catalogItem { get; set; }
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isExpired { get; set; }
        [XmlIgnore]
        public bool isExpiredSpecified { get; set; }
        /// <summary>
        /// isGoldMaster is read like the other flags. A missing attribute leaves it false with
        /// isGoldMasterSpecified false.
        /// </summary>
        [XmlAttribute]
        public bool isGoldMaster { get; set; }
        [XmlIgnore]
        public bool isGoldMasterSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// AdminVMRecord row: hardware and tools version numbers, memory and CPU counts, placement
    /// strings and state flags.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVMRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminVMRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public string container { get; set; }
        [XmlAttribute]
        public string containerName { get; set; }
        [XmlAttribute]
        public string datastoreName { get; set; }
        [XmlAttribute]
        public string guestOs { get; set; }
        /// <summary>
        /// An int. Attribute text must be a plain integer, so a value with letters in it fails
        /// deserialization instead of being truncated.
        /// </summary>
        [XmlAttribute]
        public int hardwareVersion { get; set; }
        [XmlIgnore]
        public bool hardwareVersionSpecified { get; set; }
        [XmlAttribute]
        public string hostName { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVAppTemplate { get; set; }
        [XmlIgnore]
        public bool isVAppTemplateSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public int memoryMB { get; set; }
        [XmlIgnore]
        public bool memoryMBSpecified { get; set; }
        /// <summary>
        /// moref is kept as an opaque string and never parsed.
        /// </summary>
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string networkName { get; set; }
        [XmlAttribute]
        public int numberOfCpus { get; set; }
        [XmlIgnore]
        public bool numberOfCpusSpecified { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        /// <summary>
        /// Written back only while vmToolsVersionSpecified is true. An absent attribute reads as 0.
        /// </summary>
        [XmlAttribute]
        public int vmToolsVersion { get; set; }
        [XmlIgnore]
        public bool vmToolsVersionSpecified { get; set; }
    }

    /// <summary>
    /// AdminVdcRecord row. CPU, memory and storage allocation, limit and used figures are all long,
    /// and each has its own Specified flag.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AdminVdcRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAdminVdcRecordType : QueryResultRecordType {
        [XmlAttribute]
        public long cpuAllocationMhz { get; set; }
        [XmlIgnore]
        public bool cpuAllocationMhzSpecified { get; set; }
        /// <summary>
        /// Example: an element with cpuLimitMhz="0" and no cpuUsedMhz gives both properties the
        /// value 0. Only cpuLimitMhzSpecified is true, so the flags, not the values, show which
        /// figure was sent.
        /// </summary>
        [XmlAttribute]
        public long cpuLimitMhz { get; set; }
        [XmlIgnore]
        public bool cpuLimitMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuUsedMhz { get; set; }
        [XmlIgnore]
        public bool cpuUsedMhzSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isSystemVdc { get; set; }
        [XmlIgnore]
        public bool isSystemVdcSpecified { get; set; }
        [XmlAttribute]
        public long memoryAllocationMB { get; set; }
        [XmlIgnore]
        public bool memoryAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryLimitMB { get; set; }
        [XmlIgnore]
        public bool memoryLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryUsedMB { get; set; }
        [XmlIgnore]
        public bool memoryUsedMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string networkPool { get; set; }
        [XmlAttribute]
        public int numberOfMedia { get; set; }
        [XmlIgnore]
        public bool numberOfMediaSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVAppTemplates { get; set; }
        [XmlIgnore]
        public bool numberOfVAppTemplatesSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVApps { get; set; }
        [XmlIgnore]
        public bool numberOfVAppsSpecified { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string providerVdc { get; set; }
        [XmlAttribute]
        public string providerVdcName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public long storageAllocationMB { get; set; }
        [XmlIgnore]
        public bool storageAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long storageLimitMB { get; set; }
        [XmlIgnore]
        public bool storageLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long storageUsedMB { get; set; }
        [XmlIgnore]
        public bool storageUsedMBSpecified { get; set; }
    }

    /// <summary>
    /// AllocatedExternalAddressRecord row: the same three string attributes as the admin variant,
    /// without org.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("AllocatedExternalAddressRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultAllocatedExternalAddressRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string ipAddress { get; set; }
        [XmlAttribute]
        public string linkedNetwork { get; set; }
        [XmlAttribute]
        public string network { get; set; }
    }

    /// <summary>
    /// BlockingTaskRecord row, with creation and expiration times, status strings and the owning
    /// task.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("BlockingTaskRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultBlockingTaskRecordType : QueryResultRecordType {
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        /// <summary>
        /// Parsed as an xs:dateTime, with expirationTimeSpecified recording whether the attribute
        /// was present.
        /// </summary>
        [XmlAttribute]
        public DateTime expirationTime { get; set; }
        [XmlIgnore]
        public bool expirationTimeSpecified { get; set; }
        [XmlAttribute]
        public string jobStatus { get; set; }
        [XmlAttribute]
        public string operationName { get; set; }
        [XmlAttribute]
        public string originatingOrg { get; set; }
        [XmlAttribute]
        public string originatingOrgName { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string task { get; set; }
        [XmlAttribute]
        public string timeoutAction { get; set; }
    }

    /// <summary>
    /// CatalogItemRecord row. It matches the admin catalog-item record except that there is no org
    /// attribute, so an org value in the XML matches no property here.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("CatalogItemRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultCatalogItemRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalog { get; set; }
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public string entity { get; set; }
        [XmlAttribute]
        public string entityName { get; set; }
        [XmlAttribute]
        public string entityType { get; set; }
        [XmlAttribute]
        public bool isExpired { get; set; }
        [XmlIgnore]
        public bool isExpiredSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVdcEnabled { get; set; }
        [XmlIgnore]
        public bool isVdcEnabledSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// CatalogRecord row, with creation date, published and shared flags, and media and vApp
    /// template counts.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("CatalogRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultCatalogRecordType : QueryResultRecordType {
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isShared { get; set; }
        [XmlIgnore]
        public bool isSharedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfMedia { get; set; }
        [XmlIgnore]
        public bool numberOfMediaSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVAppTemplates { get; set; }
        [XmlIgnore]
        public bool numberOfVAppTemplatesSpecified { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
    }

    /// <summary>
    /// CellRecord row: build date, name, primary address and version text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("CellRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultCellRecordType : QueryResultRecordType {
        [XmlAttribute]
        public DateTime buildDate { get; set; }
        [XmlIgnore]
        public bool buildDateSpecified { get; set; }
        /// <summary>
        /// isActive is an int, not a bool. Attribute text must be an integer such as 1; text such
        /// as true fails deserialization.
        /// </summary>
        [XmlAttribute]
        public int isActive { get; set; }
        [XmlIgnore]
        public bool isActiveSpecified { get; set; }
        /// <summary>
        /// isEvteToVc is also an int with its own Specified flag, and it is read the same way as
        /// isActive.
        /// </summary>
        [XmlAttribute]
        public int isEvteToVc { get; set; }
        [XmlIgnore]
        public bool isEvteToVcSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string primaryIp { get; set; }
        [XmlAttribute]
        public string version { get; set; }
    }

    /// <summary>
    /// DatastoreProviderVdcRelationRecord row, holding storage figures as float next to datastore,
    /// providerVdc and moref strings.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("DatastoreProviderVdcRelationRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultDatastoreProviderVdcRelationRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string datastore { get; set; }
        [XmlAttribute]
        public string datastoreType { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string providerVdc { get; set; }
        /// <summary>
        /// A float, so fractional text such as 1536.5 is read exactly. Float keeps about seven
        /// significant digits, so 123456789 is stored as 123456792.
        /// </summary>
        [XmlAttribute]
        public float provisionedStorageMB { get; set; }
        [XmlIgnore]
        public bool provisionedStorageMBSpecified { get; set; }
        [XmlAttribute]
        public float requestedStorageMB { get; set; }
        [XmlIgnore]
        public bool requestedStorageMBSpecified { get; set; }
        [XmlAttribute]
        public float storageMB { get; set; }
        [XmlIgnore]
        public bool storageMBSpecified { get; set; }
        [XmlAttribute]
        public float storageUsedMB { get; set; }
        [XmlIgnore]
        public bool storageUsedMBSpecified { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// DatastoreRecord row. It has the same storage attribute names as the relation record, but
    /// they are typed long, so fractional text such as 1536.5 fails deserialization here.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("DatastoreRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultDatastoreRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string datastoreType { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// A count of provider vdcs as int; absent reads as 0 with numberOfProviderVdcsSpecified
        /// false.
        /// </summary>
        [XmlAttribute]
        public int numberOfProviderVdcs { get; set; }
        [XmlIgnore]
        public bool numberOfProviderVdcsSpecified { get; set; }
        [XmlAttribute]
        public long provisionedStorageMB { get; set; }
        [XmlIgnore]
        public bool provisionedStorageMBSpecified { get; set; }
        [XmlAttribute]
        public long requestedStorageMB { get; set; }
        [XmlIgnore]
        public bool requestedStorageMBSpecified { get; set; }
        [XmlAttribute]
        public long storageMB { get; set; }
        [XmlIgnore]
        public bool storageMBSpecified { get; set; }
        [XmlAttribute]
        public long storageUsedMB { get; set; }
        [XmlIgnore]
        public bool storageUsedMBSpecified { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// DvSwitchRecord row: moref, name and two vc-prefixed strings, plus isVCEnabled with its
    /// Specified flag.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("DvSwitchRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultDvSwitchRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isVCEnabled { get; set; }
        [XmlIgnore]
        public bool isVCEnabledSpecified { get; set; }
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// EventRecord row, giving the entity, event type, org and user name strings with a timestamp
    /// and an integer status.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("EventRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultEventRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string entity { get; set; }
        [XmlAttribute]
        public string entityName { get; set; }
        [XmlAttribute]
        public string entityType { get; set; }
        /// <summary>
        /// eventStatus is an integer read as-is; an absent attribute gives 0 with
        /// eventStatusSpecified false.
        /// </summary>
        [XmlAttribute]
        public int eventStatus { get; set; }
        [XmlIgnore]
        public bool eventStatusSpecified { get; set; }
        [XmlAttribute]
        public string eventType { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public DateTime timeStamp { get; set; }
        [XmlIgnore]
        public bool timeStampSpecified { get; set; }
        [XmlAttribute]
        public string userName { get; set; }
    }

    /// <summary>
    /// GroupRecord row: name, roleName and isReadOnly, without the org attribute that the admin
    /// group record adds.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("GroupRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultGroupRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isReadOnly { get; set; }
        [XmlIgnore]
        public bool isReadOnlySpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string roleName { get; set; }
    }

    /// <summary>
    /// HostRecord row. It has nine bool state attributes, each paired with its own Specified flag,
    /// plus a VM count, an OS version string and an integer state.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("HostRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultHostRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isCrossHostEnabled { get; set; }
        [XmlIgnore]
        public bool isCrossHostEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isHung { get; set; }
        [XmlIgnore]
        public bool isHungSpecified { get; set; }
        [XmlAttribute]
        public bool isInMaintenanceMode { get; set; }
        [XmlIgnore]
        public bool isInMaintenanceModeSpecified { get; set; }
        [XmlAttribute]
        public bool isPendingUpgrade { get; set; }
        [XmlIgnore]
        public bool isPendingUpgradeSpecified { get; set; }
        [XmlAttribute]
        public bool isPrepared { get; set; }
        [XmlIgnore]
        public bool isPreparedSpecified { get; set; }
        [XmlAttribute]
        public bool isSupported { get; set; }
        [XmlIgnore]
        public bool isSupportedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfVMs { get; set; }
        [XmlIgnore]
        public bool numberOfVMsSpecified { get; set; }
        [XmlAttribute]
        public string osVersion { get; set; }
        /// <summary>
        /// state is an int. The serializer stores the number unchanged and maps it to no names.
        /// </summary>
        [XmlAttribute]
        public int state { get; set; }
        [XmlIgnore]
        public bool stateSpecified { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// MediaRecord row. It matches the admin media record but has no isVdcEnabled attribute.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("MediaRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultMediaRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalog { get; set; }
        [XmlAttribute]
        public string catalogItem { get; set; }
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string owner { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public long storageB { get; set; }
        [XmlIgnore]
        public bool storageBSpecified { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// NetworkPoolRecord row with just name, isBusy and networkPoolType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("NetworkPoolRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultNetworkPoolRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// networkPoolType is an int read as a plain number; absent reads as 0 with
        /// networkPoolTypeSpecified false.
        /// </summary>
        [XmlAttribute]
        public int networkPoolType { get; set; }
        [XmlIgnore]
        public bool networkPoolTypeSpecified { get; set; }
    }

    /// <summary>
    /// NetworkRecord row: DNS, gateway, netmask and ipScopeId strings with isBusy. It has no org or
    /// pool attributes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("NetworkRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultNetworkRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string dns1 { get; set; }
        [XmlAttribute]
        public string dns2 { get; set; }
        [XmlAttribute]
        public string dnsSuffix { get; set; }
        [XmlAttribute]
        public string gateway { get; set; }
        [XmlAttribute]
        public string ipScopeId { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string netmask { get; set; }
    }

    /// <summary>
    /// OrgNetworkRecord row. It adds the network pool, org and inherited-scope flag to the plain
    /// network fields.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("OrgNetworkRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultOrgNetworkRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string dns1 { get; set; }
        [XmlAttribute]
        public string dns2 { get; set; }
        [XmlAttribute]
        public string dnsSuffix { get; set; }
        [XmlAttribute]
        public string gateway { get; set; }
        [XmlAttribute]
        public string ipScopeId { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isIpScopeInherited { get; set; }
        [XmlIgnore]
        public bool isIpScopeInheritedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string netmask { get; set; }
        [XmlAttribute]
        public string networkPool { get; set; }
        [XmlAttribute]
        public string networkPoolName { get; set; }
        [XmlAttribute]
        public string org { get; set; }
    }

    /// <summary>
    /// OrgVdcRecord row. It has the same long CPU, memory and storage figures as AdminVdcRecord,
    /// adds numberOfDatastores and has no org or networkPool attribute.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("OrgVdcRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultOrgVdcRecordType : QueryResultRecordType {
        [XmlAttribute]
        public long cpuAllocationMhz { get; set; }
        [XmlIgnore]
        public bool cpuAllocationMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuLimitMhz { get; set; }
        [XmlIgnore]
        public bool cpuLimitMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuUsedMhz { get; set; }
        [XmlIgnore]
        public bool cpuUsedMhzSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isSystemVdc { get; set; }
        [XmlIgnore]
        public bool isSystemVdcSpecified { get; set; }
        [XmlAttribute]
        public long memoryAllocationMB { get; set; }
        [XmlIgnore]
        public bool memoryAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryLimitMB { get; set; }
        [XmlIgnore]
        public bool memoryLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryUsedMB { get; set; }
        [XmlIgnore]
        public bool memoryUsedMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// A datastore count as int, present only in this vdc record and in the VELLATRO provider
        /// record.
        /// </summary>
        [XmlAttribute]
        public int numberOfDatastores { get; set; }
        [XmlIgnore]
        public bool numberOfDatastoresSpecified { get; set; }
        [XmlAttribute]
        public int numberOfMedia { get; set; }
        [XmlIgnore]
        public bool numberOfMediaSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVAppTemplates { get; set; }
        [XmlIgnore]
        public bool numberOfVAppTemplatesSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVApps { get; set; }
        [XmlIgnore]
        public bool numberOfVAppsSpecified { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string providerVdc { get; set; }
        [XmlAttribute]
        public string providerVdcName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public long storageAllocationMB { get; set; }
        [XmlIgnore]
        public bool storageAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long storageLimitMB { get; set; }
        [XmlIgnore]
        public bool storageLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long storageUsedMB { get; set; }
        [XmlIgnore]
        public bool storageUsedMBSpecified { get; set; }
    }

    /// <summary>
    /// OrgVdcResourcePoolRelationRecord row. It has only three string attributes, so none needs a
    /// Specified flag.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("OrgVdcResourcePoolRelationRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultOrgVdcResourcePoolRelationRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string resourcePoolMoref { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
    }

    /// <summary>
    /// PortgroupRecord row: network, moref and portgroupType strings, isVCEnabled, and an integer
    /// scopeType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("PortgroupRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultPortgroupRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isVCEnabled { get; set; }
        [XmlIgnore]
        public bool isVCEnabledSpecified { get; set; }
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string network { get; set; }
        [XmlAttribute]
        public string networkName { get; set; }
        [XmlAttribute]
        public string portgroupType { get; set; }
        /// <summary>
        /// scopeType is stored as a raw int; absent reads as 0 with scopeTypeSpecified false.
        /// </summary>
        [XmlAttribute]
        public int scopeType { get; set; }
        [XmlIgnore]
        public bool scopeTypeSpecified { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// ProviderVdcResourcePoolRelationRecord row. Its CPU and memory reservation figures are long,
    /// and each has its own Specified flag.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ProviderVdcResourcePoolRelationRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultProviderVdcResourcePoolRelationRecordType : QueryResultRecordType {
        [XmlAttribute]
        public long cpuReservationAllocationMhz { get; set; }
        [XmlIgnore]
        public bool cpuReservationAllocationMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuReservationLimitMhz { get; set; }
        [XmlIgnore]
        public bool cpuReservationLimitMhzSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        /// <summary>
        /// isPrimary follows the same pairing. Reading isPrimary="true" sets both isPrimary and
        /// isPrimarySpecified.
        /// </summary>
        [XmlAttribute]
        public bool isPrimary { get; set; }
        [XmlIgnore]
        public bool isPrimarySpecified { get; set; }
        [XmlAttribute]
        public long memoryReservationAllocationMB { get; set; }
        [XmlIgnore]
        public bool memoryReservationAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryReservationLimitMB { get; set; }
        [XmlIgnore]
        public bool memoryReservationLimitMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfVMs { get; set; }
        [XmlIgnore]
        public bool numberOfVMsSpecified { get; set; }
        [XmlAttribute]
        public string providerVdc { get; set; }
        [XmlAttribute]
        public string resourcePoolMoref { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// ResourcePoolRecord row: moref, name, isDeleted and two vc-prefixed strings.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("ResourcePoolRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultResourcePoolRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public string moref { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string vc { get; set; }
        [XmlAttribute]
        public string vcName { get; set; }
    }

    /// <summary>
    /// RightRecord row with two strings, category and name, and no value-typed attributes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("RightRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultRightRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string category { get; set; }
        [XmlAttribute]
        public string name { get; set; }
    }

    /// <summary>
    /// RoleRecord row: name and isReadOnly.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("RoleRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultRoleRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isReadOnly { get; set; }
        [XmlIgnore]
        public bool isReadOnlySpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
    }

    /// <summary>
    /// StrandedUserRecord row: user names, isInSync, and deployed and stored VM counts as int.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("StrandedUserRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultStrandedUserRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string fullName { get; set; }
        [XmlAttribute]
        public bool isInSync { get; set; }
        [XmlIgnore]
        public bool isInSyncSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfDeployedVMs { get; set; }
        [XmlIgnore]
        public bool numberOfDeployedVMsSpecified { get; set; }
        [XmlAttribute]
        public int numberOfStoredVMs { get; set; }
        [XmlIgnore]
        public bool numberOfStoredVMsSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("TaskRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultTaskRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string @object { get; set; }
        /// <summary>
        /// endDate and startDate are independent. A TaskRecord without either attribute reads with
        /// both Specified flags false.
        /// </summary>
        [XmlAttribute]
        public DateTime endDate { get; set; }
        [XmlIgnore]
        public bool endDateSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string objectName { get; set; }
        [XmlAttribute]
        public string objectType { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgName { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public DateTime startDate { get; set; }
        [XmlIgnore]
        public bool startDateSpecified { get; set; }
        [XmlAttribute]
        public string status { get; set; }
    }

    /// <summary>
    /// UserRecord row: the admin user record without the rank attributes or org.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("UserRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultUserRecordType : QueryResultRecordType {
        [XmlAttribute]
        public int deployedVMQuota { get; set; }
        [XmlIgnore]
        public bool deployedVMQuotaSpecified { get; set; }
        [XmlAttribute]
        public string fullName { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isLdapUser { get; set; }
        [XmlIgnore]
        public bool isLdapUserSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfDeployedVMs { get; set; }
        [XmlIgnore]
        public bool numberOfDeployedVMsSpecified { get; set; }
        [XmlAttribute]
        public int numberOfStoredVMs { get; set; }
        [XmlIgnore]
        public bool numberOfStoredVMsSpecified { get; set; }
        [XmlAttribute]
        public int storedVMQuota { get; set; }
        [XmlIgnore]
        public bool storedVMQuotaSpecified { get; set; }
    }

    /// <summary>
    /// VAppNetworkRecord row. It includes ipScopeId, which the admin vApp network record does not
    /// map.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VAppNetworkRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVAppNetworkRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string dns1 { get; set; }
        [XmlAttribute]
        public string dns2 { get; set; }
        [XmlAttribute]
        public string dnsSuffix { get; set; }
        [XmlAttribute]
        public string gateway { get; set; }
        [XmlAttribute]
        public string ipScopeId { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isIpScopeInherited { get; set; }
        [XmlIgnore]
        public bool isIpScopeInheritedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string netmask { get; set; }
        [XmlAttribute]
        public string vApp { get; set; }
        /// <summary>
        /// Spelled vAppName with a capital A. A vappName attribute would match no property here.
        /// </summary>
        [XmlAttribute]
        public string vAppName { get; set; }
    }

    /// <summary>
    /// VAppOrgNetworkRelationRecord row. All its attributes are strings passed through as sent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VAppOrgNetworkRelationRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVAppOrgNetworkRelationRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string configurationType { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string orgNetwork { get; set; }
        [XmlAttribute]
        public string orgNetworkName { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
    }

    /// <summary>
    /// VAppRecord row: state flags including isPublic, plus creation date, owner and vdc strings.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VAppRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVAppRecordType : QueryResultRecordType {
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isInMaintenanceMode { get; set; }
        [XmlIgnore]
        public bool isInMaintenanceModeSpecified { get; set; }
        [XmlAttribute]
        public bool isPublic { get; set; }
        [XmlIgnore]
        public bool isPublicSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// VAppTemplateRecord row. It is the admin template record without catalog, catalogItem,
    /// isExpired or isVdcEnabled.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VAppTemplateRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVAppTemplateRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public DateTime creationDate { get; set; }
        [XmlIgnore]
        public bool creationDateSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public bool isGoldMaster { get; set; }
        [XmlIgnore]
        public bool isGoldMasterSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string org { get; set; }
        [XmlAttribute]
        public string ownerName { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
        [XmlAttribute]
        public string vdcName { get; set; }
    }

    /// <summary>
    /// VELLATROProviderVdcRecord row. It has long CPU, memory and storage figures, datastore and
    /// vdc counts, and a per-vCPU rating.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VELLATROProviderVdcRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVELLATROProviderVdcRecordType : QueryResultRecordType {
        [XmlAttribute]
        public long cpuAllocationMhz { get; set; }
        [XmlIgnore]
        public bool cpuAllocationMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuLimitMhz { get; set; }
        [XmlIgnore]
        public bool cpuLimitMhzSpecified { get; set; }
        [XmlAttribute]
        public long cpuUsedMhz { get; set; }
        [XmlIgnore]
        public bool cpuUsedMhzSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public long memoryAllocationMB { get; set; }
        [XmlIgnore]
        public bool memoryAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryLimitMB { get; set; }
        [XmlIgnore]
        public bool memoryLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long memoryUsedMB { get; set; }
        [XmlIgnore]
        public bool memoryUsedMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfDatastores { get; set; }
        [XmlIgnore]
        public bool numberOfDatastoresSpecified { get; set; }
        [XmlAttribute]
        public int numberOfVdcs { get; set; }
        [XmlIgnore]
        public bool numberOfVdcsSpecified { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public long storageAllocationMB { get; set; }
        [XmlIgnore]
        public bool storageAllocationMBSpecified { get; set; }
        [XmlAttribute]
        public long storageLimitMB { get; set; }
        [XmlIgnore]
        public bool storageLimitMBSpecified { get; set; }
        [XmlAttribute]
        public long storageUsedMB { get; set; }
        [XmlIgnore]
        public bool storageUsedMBSpecified { get; set; }
        /// <summary>
        /// vcpuRatingMhz is an int, even though the CPU figures above are long, so rating values
        /// are limited to the int range.
        /// </summary>
        [XmlAttribute]
        public int vcpuRatingMhz { get; set; }
        [XmlIgnore]
        public bool vcpuRatingMhzSpecified { get; set; }
    }

    /// <summary>
    /// VMRecord row. It is the admin VM record without host, moref, datastore, vc or tools version,
    /// but it adds isBusy and isInMaintenanceMode.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VMRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVMRecordType : QueryResultRecordType {
        [XmlAttribute]
        public string catalogName { get; set; }
        [XmlAttribute]
        public string container { get; set; }
        [XmlAttribute]
        public string containerName { get; set; }
        [XmlAttribute]
        public string guestOs { get; set; }
        [XmlAttribute]
        public int hardwareVersion { get; set; }
        [XmlIgnore]
        public bool hardwareVersionSpecified { get; set; }
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isDeleted { get; set; }
        [XmlIgnore]
        public bool isDeletedSpecified { get; set; }
        [XmlAttribute]
        public bool isDeployed { get; set; }
        [XmlIgnore]
        public bool isDeployedSpecified { get; set; }
        [XmlAttribute]
        public bool isInMaintenanceMode { get; set; }
        [XmlIgnore]
        public bool isInMaintenanceModeSpecified { get; set; }
        [XmlAttribute]
        public bool isPublished { get; set; }
        [XmlIgnore]
        public bool isPublishedSpecified { get; set; }
        [XmlAttribute]
        public bool isVAppTemplate { get; set; }
        [XmlIgnore]
        public bool isVAppTemplateSpecified { get; set; }
        [XmlAttribute]
        public int memoryMB { get; set; }
        [XmlIgnore]
        public bool memoryMBSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int numberOfCpus { get; set; }
        [XmlIgnore]
        public bool numberOfCpusSpecified { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        [XmlAttribute]
        public string vdc { get; set; }
    }

    /// <summary>
    /// VirtualCenterRecord row: name, status, url, userName, uuid, version and vsmIP strings, with
    /// isBusy and isEnabled flags.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.VCloud)]
    [XmlRoot("VirtualCenterRecord", Namespace=XmlNs.VCloud, IsNullable=false)]
    public class QueryResultVirtualCenterRecordType : QueryResultRecordType {
        [XmlAttribute]
        public bool isBusy { get; set; }
        [XmlIgnore]
        public bool isBusySpecified { get; set; }
        [XmlAttribute]
        public bool isEnabled { get; set; }
        [XmlIgnore]
        public bool isEnabledSpecified { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string status { get; set; }
        /// <summary>
        /// url and the other strings here are stored as text; nothing is parsed as a URI or address
        /// during deserialization.
        /// </summary>
        [XmlAttribute]
        public string url { get; set; }
        [XmlAttribute]
        public string userName { get; set; }
        [XmlAttribute]
        public string uuid { get; set; }
        [XmlAttribute]
        public string vcVersion { get; set; }
        [XmlAttribute]
        public string vsmIP { get; set; }
    }
}
