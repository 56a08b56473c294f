// Schema classes of the cloud API (types of the extension (system administration) API), written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Root element VELLATROProviderVdc. XmlSerializer writes the members inherited from
    /// ProviderVdcType first and then the members below, in the order they are declared here, so
    /// moving a property changes the element order on the wire.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROProviderVdc", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROProviderVdcType : ProviderVdcType {
        /// <summary>
        /// XmlArrayItem makes a wrapper: the array becomes one DataStoreRefs element with one
        /// VimObjectRef child per item, and a null array writes no DataStoreRefs element at all.
        /// </summary>
        [XmlArrayItem("VimObjectRef", IsNullable=false)]
        public VimObjectRefType[] DataStoreRefs { get; set; }
        [XmlArrayItem("VimObjectRef", IsNullable=false)]
        public VimObjectRefType[] ResourcePoolRefs { get; set; }
        /// <summary>
        /// XmlElement flattens the array instead, so each reference is a sibling VimServer element
        /// with no wrapper, and a null or empty array writes nothing.
        /// </summary>
        [XmlElement("VimServer")]
        public ReferenceType[] VimServer { get; set; }
        /// <summary>
        /// Nested use ignores the XmlRoot name of VELLATROHostReferencesType, so this is written as
        /// a HostReferences element holding repeated HostReference children.
        /// </summary>
        public VELLATROHostReferencesType HostReferences { get; set; }
        public string HighestSupportedHardwareVersion { get; set; }
    }

    /// <summary>
    /// Has no XmlRoot, so it only appears nested and takes the name of the member that holds it,
    /// such as the ResourcePool items of ResourcePoolListType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    public class ResourcePoolType : EntityType {
        public string MoRef { get; set; }
        public string VimObjectType { get; set; }
        [XmlArrayItem("VimObjectRef", IsNullable=false)]
        public VimObjectRefType[] DataStoreRefs { get; set; }
    }

    /// <summary>
    /// Holds a VimServerRef reference plus a MoRef and VimObjectType string. Many arrays in this
    /// file use it as their item type, named VimObjectRef unless the holding member names it
    /// otherwise.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VimObjectRef", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VimObjectRefType : VCloudExtensibleType {
        public ReferenceType VimServerRef { get; set; }
        public string MoRef { get; set; }
        public string VimObjectType { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VimObjectRefList", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VimObjectRefListType : ResourceType {
        /// <summary>
        /// Flat: each reference is a direct VimObjectRef child of VimObjectRefList, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("VimObjectRef")]
        public VimObjectRefType[] VimObjectRef { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROExternalNetwork", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROExternalNetworkType : ExternalNetworkType {
        /// <summary>
        /// Written after the members inherited from ExternalNetworkType, as one element with the
        /// VimObjectRefType shape.
        /// </summary>
        public VimObjectRefType VimPortGroupRef { get; set; }
    }

    /// <summary>
    /// Root element Datastore. Most value-type members have a matching XmlIgnore'd Specified flag,
    /// and only the Threshold members have none.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("Datastore", Namespace=XmlNs.Extension, IsNullable=false)]
    public class DatastoreType : EntityType {
        public bool Enabled { get; set; }
        /// <summary>
        /// XmlSerializer writes Enabled only while EnabledSpecified is true, and on reading it sets
        /// the flag to true when the element is present. If Enabled is set to true but the flag is
        /// left false, no Enabled element is sent. The flag itself never appears in XML.
        /// </summary>
        [XmlIgnore]
        public bool EnabledSpecified { get; set; }
        public bool Busy { get; set; }
        [XmlIgnore]
        public bool BusySpecified { get; set; }
        public string DatastoreFsType { get; set; }
        public string VcDisplayName { get; set; }
        public VimObjectRefType VimObjectRef { get; set; }
        /// <summary>
        /// The GB and MB figures are separate members with separate flags. Setting TotalCapacityGb
        /// = 500 with its flag does not fill TotalCapacityMb, and only the members whose flags are
        /// set are written.
        /// </summary>
        public double TotalCapacityGb { get; set; }
        [XmlIgnore]
        public bool TotalCapacityGbSpecified { get; set; }
        public double UsedCapacityGb { get; set; }
        [XmlIgnore]
        public bool UsedCapacityGbSpecified { get; set; }
        public double UsedCapacityPercent { get; set; }
        [XmlIgnore]
        public bool UsedCapacityPercentSpecified { get; set; }
        public double RequestedStorageGb { get; set; }
        [XmlIgnore]
        public bool RequestedStorageGbSpecified { get; set; }
        public double ProvisionedSpaceGb { get; set; }
        [XmlIgnore]
        public bool ProvisionedSpaceGbSpecified { get; set; }
        public double TotalCapacityMb { get; set; }
        [XmlIgnore]
        public bool TotalCapacityMbSpecified { get; set; }
        public double UsedCapacityMb { get; set; }
        [XmlIgnore]
        public bool UsedCapacityMbSpecified { get; set; }
        public double RequestedStorageMb { get; set; }
        [XmlIgnore]
        public bool RequestedStorageMbSpecified { get; set; }
        public double ProvisionedSpaceMb { get; set; }
        [XmlIgnore]
        public bool ProvisionedSpaceMbSpecified { get; set; }
        /// <summary>
        /// These two ints have no Specified flag, so they are always written, as 0 when unset.
        /// </summary>
        public int ThresholdYellowGb { get; set; }
        public int ThresholdRedGb { get; set; }
        public string MountHost { get; set; }
        public string MountDirectory { get; set; }
        public string SystemMessages { get; set; }
        /// <summary>
        /// Written as an attribute of the Datastore element. HostType, by contrast, carries
        /// VimPropertyPageUrl as a child element.
        /// </summary>
        [XmlAttribute]
        public string vimPropertyPageUrl { get; set; }
    }

    /// <summary>
    /// Root element Host. None of its value-type members has a Specified flag, so every bool and
    /// number is always written. An unset MemTotal, for example, goes out as 0.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("Host", Namespace=XmlNs.Extension, IsNullable=false)]
    public class HostType : EntityType {
        public bool Ready { get; set; }
        public bool Available { get; set; }
        public bool Enabled { get; set; }
        public bool Busy { get; set; }
        public bool EnableHostForHostSpanning { get; set; }
        public string CpuType { get; set; }
        public int NumOfCpusPackages { get; set; }
        public int NumOfCpusLogical { get; set; }
        public long CpuTotal { get; set; }
        public double MemUsed { get; set; }
        public double MemTotal { get; set; }
        public string HostOsName { get; set; }
        public string HostOsVersion { get; set; }
        public string SystemMessages { get; set; }
        public string VmMoRef { get; set; }
        public string VimPropertyPageUrl { get; set; }
    }

    /// <summary>
    /// Base of both server kinds. XmlInclude lets a member typed ServerType carry a
    /// ShieldManagerType or a VimServerType, which is written with xsi:type and read back as that
    /// subclass.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlInclude(typeof(ShieldManagerType))]
    [XmlInclude(typeof(VimServerType))]
    public class ServerType : EntityType {
        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("ShieldManager", Namespace=XmlNs.Extension, IsNullable=false)]
    public class ShieldManagerType : ServerType {
        /// <summary>
        /// Reference element that names a VimServer.
        /// </summary>
        public ReferenceType AssociatedVimServer { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VimServer", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VimServerType : ServerType {
        public string Uuid { get; set; }
        public bool IsConnected { get; set; }
        /// <summary>
        /// Only IsConnected has a flag, so IsEnabled is always written and IsConnected only when
        /// this flag is true.
        /// </summary>
        [XmlIgnore]
        public bool IsConnectedSpecified { get; set; }
        public bool IsEnabled { get; set; }
        public string ShieldManagerHost { get; set; }
        public string ShieldManagerUserName { get; set; }
    }

    /// <summary>
    /// Base of task requests. XmlInclude lets a member typed TaskRequestBaseType hold a
    /// BlockingTaskType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlInclude(typeof(BlockingTaskType))]
    public class TaskRequestBaseType : EntityType {
        public ReferenceType Organization { get; set; }
        public ReferenceType TaskOwner { get; set; }
        public ReferenceType User { get; set; }
        /// <summary>
        /// DateTime attributes are written in XML dateTime form. With no Specified flag,
        /// createdTime and timeoutDate are always written, as DateTime.MinValue when unset.
        /// </summary>
        [XmlAttribute]
        public DateTime createdTime { get; set; }
        [XmlAttribute]
        public string timeoutAction { get; set; }
        [XmlAttribute]
        public DateTime timeoutDate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("BlockingTask", Namespace=XmlNs.Extension, IsNullable=false)]
    public class BlockingTaskType : TaskRequestBaseType {
        /// <summary>
        /// The status attribute is added to the inherited attributes and elements.
        /// </summary>
        [XmlAttribute]
        public string status { get; set; }
    }

    /// <summary>
    /// When nested, BlockingTaskOperations is named after this member and holds repeated Operation
    /// strings. TimeoutInMilliseconds has no flag and is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("BlockingTaskSettings", Namespace=XmlNs.Extension, IsNullable=false)]
    public class BlockingTaskSettingsType : ResourceType {
        public string TimeoutAction { get; set; }
        public TaskOperationListType BlockingTaskOperations { get; set; }
        /// <summary>
        /// Milliseconds, so 300000 stands for 300 seconds.
        /// </summary>
        public long TimeoutInMilliseconds { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("BlockingTaskOperations", Namespace=XmlNs.Extension, IsNullable=false)]
    public class TaskOperationListType : ResourceType {
        /// <summary>
        /// Each string becomes one Operation element, in array order.
        /// </summary>
        [XmlElement("Operation")]
        public string[] Operation { get; set; }
    }

    /// <summary>
    /// XmlInclude lets BlockingTaskUpdateProgressParamsType be passed wherever this base is
    /// expected. Message is written only when it is not null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("BlockingTaskOperationParams", Namespace=XmlNs.Extension, IsNullable=false)]
    [XmlInclude(typeof(BlockingTaskUpdateProgressParamsType))]
    public class BlockingTaskOperationParamsType : ResourceType {
        public string Message { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("BlockingTaskUpdateProgressParams", Namespace=XmlNs.Extension, IsNullable=false)]
    public class BlockingTaskUpdateProgressParamsType : BlockingTaskOperationParamsType {
        public long TimeoutValueInMilliseconds { get; set; }
        /// <summary>
        /// Without this flag a progress update carries only Message. A nonzero
        /// TimeoutValueInMilliseconds is not sent unless the flag is true.
        /// </summary>
        [XmlIgnore]
        public bool TimeoutValueInMillisecondsSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("AmqpSettingsTest", Namespace=XmlNs.Extension, IsNullable=false)]
    public class AmqpSettingsTestType : ResourceType {
        /// <summary>
        /// Valid has no flag, so it is always written, as false when unset.
        /// </summary>
        public bool Valid { get; set; }
    }

    /// <summary>
    /// Declares no members, so its content is only what ResourceType supplies, under this root
    /// name.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("SystemPasswordPolicySettings", Namespace=XmlNs.Extension, IsNullable=false)]
    public class SystemPasswordPolicySettingsType : ResourceType {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("UberAdminSettings", Namespace=XmlNs.Extension, IsNullable=false)]
    public class UberAdminSettingsType : ResourceType {
        /// <summary>
        /// DebugMode is always written, as false when unset.
        /// </summary>
        public bool DebugMode { get; set; }
    }

    /// <summary>
    /// Declares no members beyond ResourceType and carries only its root name VELLATROExtension.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROExtension", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROExtensionType : ResourceType {
    }

    /// <summary>
    /// This and the three following reference lists share one shape: repeated ReferenceType
    /// elements with no wrapper, named by XmlElement.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROProviderVdcReferences", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROProviderVdcReferencesType : ResourceType {
        [XmlElement("ProviderVdcReference")]
        public ReferenceType[] ProviderVdcReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROVimServerReferences", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROVimServerReferencesType : ResourceType {
        [XmlElement("VimServerReference")]
        public ReferenceType[] VimServerReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROExternalNetworkReferences", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROExternalNetworkReferencesType : ResourceType {
        [XmlElement("ExternalNetworkReference")]
        public ReferenceType[] ExternalNetworkReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATRONetworkPoolReferences", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATRONetworkPoolReferencesType : ResourceType {
        [XmlElement("NetworkPoolReference")]
        public ReferenceType[] NetworkPoolReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROHostReferences", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROHostReferencesType : ResourceType {
        /// <summary>
        /// Items are written as HostReference elements. Inside VELLATROProviderVdcType the element
        /// that holds them is named HostReferences.
        /// </summary>
        [XmlElement("HostReference")]
        public ReferenceType[] HostReference { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("ResourcePoolList", Namespace=XmlNs.Extension, IsNullable=false)]
    public class ResourcePoolListType : ResourceType {
        /// <summary>
        /// Each pool is a direct ResourcePool child, in array order.
        /// </summary>
        [XmlElement("ResourcePool")]
        public ResourcePoolType[] ResourcePool { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("OrganizationResourcePoolSet", Namespace=XmlNs.Extension, IsNullable=false)]
    public class OrganizationResourcePoolSetType : ResourceType {
        /// <summary>
        /// The elements are named ResourcePoolVimObjectRef, not VimObjectRef, although their type
        /// is VimObjectRefType.
        /// </summary>
        [XmlElement("ResourcePoolVimObjectRef")]
        public VimObjectRefType[] ResourcePoolVimObjectRef { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VELLATROProviderVdcResourcePoolSet", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VELLATROProviderVdcResourcePoolSetType : ResourceType {
        /// <summary>
        /// Flat list of the pool entries defined next.
        /// </summary>
        [XmlElement("VELLATROProviderVdcResourcePool")]
        public VELLATROProviderVdcResourcePoolType[] VELLATROProviderVdcResourcePool { get; set; }
    }

    /// <summary>
    /// Has no XmlRoot and only appears inside VELLATROProviderVdcResourcePoolSet. Enabled has no
    /// flag and is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    public class VELLATROProviderVdcResourcePoolType : ResourceType {
        public VimObjectRefType ResourcePoolVimObjectRef { get; set; }
        public ReferenceType ResourcePoolRef { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// The primary attribute is written only while primarySpecified is true. When reading a
        /// document without it, both stay false, so the flag tells an absent attribute from an
        /// explicit false.
        /// </summary>
        [XmlAttribute]
        public bool primary { get; set; }
        [XmlIgnore]
        public bool primarySpecified { get; set; }
    }

    /// <summary>
    /// Root element LicensingReport: repeated Sample children plus three attributes. reportDate has
    /// no flag and is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("LicensingReport", Namespace=XmlNs.Extension, IsNullable=false)]
    public class LicensingReportType : ResourceType {
        [XmlElement("Sample")]
        public LicensingReportSampleType[] Sample { get; set; }
        [XmlAttribute]
        public string productSerialNumber { get; set; }
        [XmlAttribute]
        public string signature { get; set; }
        [XmlAttribute]
        public DateTime reportDate { get; set; }
    }

    /// <summary>
    /// Derives from nothing, so it has no ResourceType members. It has two wrapped arrays,
    /// ManagedServerMetrics of ManagedServer and VirtualMachineMetrics of VirtualMachine, and an
    /// observationDate attribute that is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("Sample", Namespace=XmlNs.Extension, IsNullable=false)]
    public class LicensingReportSampleType {
        [XmlArrayItem("ManagedServer", IsNullable=false)]
        public LicensingManagedServerType[] ManagedServerMetrics { get; set; }
        [XmlArrayItem("VirtualMachine", IsNullable=false)]
        public LicensingVirtualMachineType[] VirtualMachineMetrics { get; set; }
        [XmlAttribute]
        public DateTime observationDate { get; set; }
    }

    /// <summary>
    /// cpu and memoryInstalled are int attributes with no flag, so they are always written, as 0
    /// when unset.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("ManagedServer", Namespace=XmlNs.Extension, IsNullable=false)]
    public class LicensingManagedServerType {
        public VimObjectRefType VimObjectRef { get; set; }
        [XmlAttribute]
        public int cpu { get; set; }
        [XmlAttribute]
        public int memoryInstalled { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VirtualMachine", Namespace=XmlNs.Extension, IsNullable=false)]
    public class LicensingVirtualMachineType {
        /// <summary>
        /// The memory figure is the attribute memory here, while the managed server calls it
        /// memoryInstalled.
        /// </summary>
        public VimObjectRefType VimObjectRef { get; set; }
        [XmlAttribute]
        public int cpu { get; set; }
        [XmlAttribute]
        public int memory { get; set; }
    }

    /// <summary>
    /// Root element PrepareHostParams: Username and Password as two child string elements, each
    /// left out when null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("PrepareHostParams", Namespace=XmlNs.Extension, IsNullable=false)]
    public class PrepareHostParamsType : VCloudExtensibleType {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Typed as the concrete subclasses, so no xsi:type is needed. The elements are named VimServer
    /// and ShieldManager after the members, and a null ShieldManager writes no element.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("RegisterVimServerParams", Namespace=XmlNs.Extension, IsNullable=false)]
    public class RegisterVimServerParamsType : VCloudExtensibleType {
        public VimServerType VimServer { get; set; }
        public ShieldManagerType ShieldManager { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VmVimInfo", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VmVimInfoType : VCloudExtensibleType {
        /// <summary>
        /// Wraps a single VmVimObjectRef element.
        /// </summary>
        public VimObjectRefType VmVimObjectRef { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Extension)]
    [XmlRoot("VmObjectRefsList", Namespace=XmlNs.Extension, IsNullable=false)]
    public class VmObjectRefsListType : ResourceType {
        /// <summary>
        /// Each reference is a direct VmObjectRef child, in array order.
        /// </summary>
        [XmlElement("VmObjectRef")]
        public VimObjectRefType[] VmObjectRef { get; set; }
    }
}
