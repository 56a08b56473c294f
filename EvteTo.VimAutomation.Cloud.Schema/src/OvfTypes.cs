// Schema classes of the cloud API (OVF envelope and environment sections), written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of an OVF descriptor: XmlSerializer reads and writes it as the Envelope element in the
    /// XmlNs.Ovf namespace, carrying file references, top-level sections, one content tree and any
    /// string bundles. IsNullable=false means a null root is never written as an xsi:nil element.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("Envelope", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class EnvelopeType {
        /// <summary>
        /// Has no XmlElement override, so it maps to a References child element in the type's own
        /// namespace, XmlNs.Ovf.
        /// </summary>
        public References_Type References { get; set; }
        /// <summary>
        /// Each XmlElement attribute binds one element name and namespace to a concrete section
        /// class. On reading, the element's name picks the class; on writing, the object's runtime
        /// type picks the name. All sections stay in this one array in document order. OVF sections
        /// are matched in XmlNs.Ovf and the vCloud sections in XmlNs.VCloud, so an element with a
        /// listed name in the other namespace is not bound here.
        /// </summary>
        [XmlElement("AnnotationSection", typeof(AnnotationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("CustomizationSection", typeof(CustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("DeploymentOptionSection", typeof(DeploymentOptionSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("DiskSection", typeof(DiskSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("EulaSection", typeof(EulaSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("GuestCustomizationSection", typeof(GuestCustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("InstallSection", typeof(InstallSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("LeaseSettingsSection", typeof(LeaseSettingsSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConfigSection", typeof(NetworkConfigSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConnectionSection", typeof(NetworkConnectionSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkSection", typeof(NetworkSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("OperatingSystemSection", typeof(OperatingSystemSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ProductSection", typeof(ProductSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ResourceAllocationSection", typeof(ResourceAllocationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("RuntimeInfoSection", typeof(RuntimeInfoSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("StartupSection", typeof(StartupSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("VirtualHardwareSection", typeof(VirtualHardwareSection_Type), Namespace=XmlNs.Ovf)]
        public Section_Type[] Items { get; set; }
        /// <summary>
        /// Holds the single content root. The element name decides whether a VirtualSystem_Type or
        /// a VirtualSystemCollection_Type is created. Writing a Content_Type of any other runtime
        /// type throws, because only these two are mapped.
        /// </summary>
        [XmlElement("VirtualSystem", typeof(VirtualSystem_Type))]
        [XmlElement("VirtualSystemCollection", typeof(VirtualSystemCollection_Type))]
        public Content_Type Item { get; set; }
        /// <summary>
        /// One entry per Strings element. Each bundle holds Msg texts keyed by msgid.
        /// </summary>
        [XmlElement("Strings")]
        public Strings_Type[] Strings { get; set; }
        /// <summary>
        /// Written as xml:lang, qualified with the reserved XML namespace rather than the OVF one.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang { get; set; }
        /// <summary>
        /// Collects attributes that match no property. The serializer writes them back out, so
        /// extension attributes survive a read and write cycle.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// The File list of the descriptor. Child elements other than File land in Any instead of being
    /// dropped.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class References_Type {
        [XmlElement("File")]
        public File_Type[] File { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class File_Type {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        /// <summary>
        /// Form=Qualified with no Namespace puts the attribute in the type's namespace, XmlNs.Ovf,
        /// so it is written with the OVF prefix rather than unqualified.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string id { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string href { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Abstract base of the content tree, so it is never instantiated itself. The XmlInclude
    /// attributes register both subclasses, so the serializer can create either one where a
    /// Content_Type is expected.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlInclude(typeof(VirtualSystem_Type))]
    [XmlInclude(typeof(VirtualSystemCollection_Type))]
    public abstract class Content_Type {
        public Msg_Type Info { get; set; }
        public Msg_Type Name { get; set; }
        /// <summary>
        /// Unlike EnvelopeType.Items, this array is object[] and also accepts nested VirtualSystem
        /// and VirtualSystemCollection elements. A collection can therefore hold systems and
        /// further collections to any depth, mixed with sections in document order. Callers must
        /// test each entry's runtime type.
        /// </summary>
        [XmlElement("AnnotationSection", typeof(AnnotationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("CustomizationSection", typeof(CustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("DeploymentOptionSection", typeof(DeploymentOptionSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("DiskSection", typeof(DiskSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("EulaSection", typeof(EulaSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("GuestCustomizationSection", typeof(GuestCustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("InstallSection", typeof(InstallSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("LeaseSettingsSection", typeof(LeaseSettingsSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConfigSection", typeof(NetworkConfigSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConnectionSection", typeof(NetworkConnectionSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkSection", typeof(NetworkSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("OperatingSystemSection", typeof(OperatingSystemSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ProductSection", typeof(ProductSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ResourceAllocationSection", typeof(ResourceAllocationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("RuntimeInfoSection", typeof(RuntimeInfoSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("StartupSection", typeof(StartupSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("VirtualHardwareSection", typeof(VirtualHardwareSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("VirtualSystem", typeof(VirtualSystem_Type))]
        [XmlElement("VirtualSystemCollection", typeof(VirtualSystemCollection_Type))]
        public object[] Items { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string id { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Empty subclass whose only role is to give the VirtualSystem element its own runtime type and
    /// root mapping.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("VirtualSystem", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class VirtualSystem_Type : Content_Type {
    }

    /// <summary>
    /// Empty subclass for VirtualSystemCollection; its children live in the inherited Items array.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("VirtualSystemCollection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class VirtualSystemCollection_Type : Content_Type {
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("Strings", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class Strings_Type {
        [XmlElement("Msg")]
        public Strings_TypeMsg[] Msg { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string fileRef { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class Strings_TypeMsg {
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string msgid { get; set; }
        /// <summary>
        /// The element's text content is the message itself, and msgid is the key it is looked up
        /// by.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// DiskSection: one Disk entry per virtual disk. Unrecognised children go to Any.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("DiskSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class DiskSection_Type : Section_Type {
        [XmlElement("Disk")]
        public VirtualDiskDesc_Type[] Disk { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class VirtualDiskDesc_Type {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string diskId { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string fileRef { get; set; }
        /// <summary>
        /// Kept as text, so the serializer does no numeric parsing here; capacityAllocationUnits is
        /// likewise passed through unchanged.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string capacity { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string capacityAllocationUnits { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string format { get; set; }
        /// <summary>
        /// Written only while populatedSizeSpecified is true. On reading, the flag is set only if
        /// the attribute was present. So a value of 0 with the flag false means the attribute was
        /// absent, not that its size is zero.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public long populatedSize { get; set; }
        [XmlIgnore]
        public bool populatedSizeSpecified { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string parentRef { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("NetworkSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class NetworkSection_Type : Section_Type {
        [XmlElement("Network")]
        public NetworkSection_TypeNetwork[] Network { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class NetworkSection_TypeNetwork {
        public Msg_Type Description { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string name { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("OperatingSystemSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class OperatingSystemSection_Type : Section_Type {
        public Msg_Type Description { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        /// <summary>
        /// A ushort with no Specified companion. It is therefore always written (as 0 when never
        /// set), and attribute text outside 0 to 65535 makes deserialization fail.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public ushort id { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string version { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("EulaSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class EulaSection_Type : Section_Type {
        public Msg_Type License { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// ProductSection: product and vendor names as localisable Msg_Type values, with version and
    /// URL fields as cimString.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("ProductSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class ProductSection_Type : Section_Type {
        public Msg_Type Product { get; set; }
        public Msg_Type Vendor { get; set; }
        public cimString Version { get; set; }
        public cimString FullVersion { get; set; }
        public cimString ProductUrl { get; set; }
        public cimString VendorUrl { get; set; }
        public cimString AppUrl { get; set; }
        [XmlElement("Icon")]
        public ProductSection_TypeIcon[] Icon { get; set; }
        /// <summary>
        /// Category headings and Property entries share one array in document order. Properties
        /// that follow a Category in the XML keep that position here.
        /// </summary>
        [XmlElement("Category", typeof(Msg_Type))]
        [XmlElement("Property", typeof(ProductSection_TypeProperty))]
        public object[] Items { get; set; }
        /// <summary>
        /// The verbatim identifier is needed because class is a C# keyword; the attribute is still
        /// named "class" in the XML.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string @class { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string instance { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class ProductSection_TypeIcon {
        /// <summary>
        /// height and width are written only when their Specified flags are true. An icon without
        /// them reads as 0 with the flags false.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public ushort height { get; set; }
        [XmlIgnore]
        public bool heightSpecified { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public ushort width { get; set; }
        [XmlIgnore]
        public bool widthSpecified { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string mimeType { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string fileRef { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class ProductSection_TypeProperty {
        public Msg_Type Label { get; set; }
        public Msg_Type Description { get; set; }
        /// <summary>
        /// The Value child elements are separate from the value attribute further down. Both can be
        /// present at once, and each is serialized independently.
        /// </summary>
        [XmlElement("Value")]
        public PropertyConfigurationValue_Type[] Value { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string key { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string type { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string qualifiers { get; set; }
        /// <summary>
        /// userConfigurable and password are plain bools with no Specified companion. Both are
        /// always written, as false when unset, and a missing attribute reads back as false.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public bool userConfigurable { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string value { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public bool password { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    public class PropertyConfigurationValue_Type {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string value { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string configuration { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// VirtualHardwareSection: the System descriptor plus one RASD_Type per Item element. Extra
    /// children are kept in Any.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.Ovf)]
    [XmlRoot("VirtualHardwareSection", Namespace=XmlNs.Ovf, IsNullable=false)]
    public class VirtualHardwareSection_Type : Section_Type {
        public VSSD_Type System { get; set; }
        [XmlElement("Item")]
        public RASD_Type[] Item { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string id { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string transport { get; set; }
    }

    /// <summary>
    /// Root of an OVF environment document: the Environment element in XmlNs.OvfEnvironment,
    /// holding sections and per-entity data.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.OvfEnvironment)]
    [XmlRoot("Environment", Namespace=XmlNs.OvfEnvironment, IsNullable=false)]
    public class Environment_Type {
        /// <summary>
        /// The first seventeen mappings repeat the envelope's section list with the same
        /// namespaces. PlatformSection, PropertySection and Section carry no Namespace, so they
        /// take XmlNs.OvfEnvironment from this type.
        /// </summary>
        [XmlElement("AnnotationSection", typeof(AnnotationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("CustomizationSection", typeof(CustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("DeploymentOptionSection", typeof(DeploymentOptionSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("DiskSection", typeof(DiskSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("EulaSection", typeof(EulaSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("GuestCustomizationSection", typeof(GuestCustomizationSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("InstallSection", typeof(InstallSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("LeaseSettingsSection", typeof(LeaseSettingsSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConfigSection", typeof(NetworkConfigSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkConnectionSection", typeof(NetworkConnectionSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("NetworkSection", typeof(NetworkSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("OperatingSystemSection", typeof(OperatingSystemSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ProductSection", typeof(ProductSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("ResourceAllocationSection", typeof(ResourceAllocationSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("RuntimeInfoSection", typeof(RuntimeInfoSectionType), Namespace=XmlNs.VCloud)]
        [XmlElement("StartupSection", typeof(StartupSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("VirtualHardwareSection", typeof(VirtualHardwareSection_Type), Namespace=XmlNs.Ovf)]
        [XmlElement("PlatformSection", typeof(PlatformSection_Type))]
        [XmlElement("PropertySection", typeof(PropertySection_Type))]
        [XmlElement("Section", typeof(Section_Type1))]
        public object[] Items { get; set; }
        /// <summary>
        /// One entry per Entity child element, kept apart from the Items sections.
        /// </summary>
        [XmlElement("Entity")]
        public Entity_Type[] Entity { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string id { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Abstract base of the environment sections, separate from Section_Type. Because it is
    /// abstract, a bare Section element can only be read when an xsi:type names
    /// PlatformSection_Type or PropertySection_Type.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.OvfEnvironment)]
    [XmlRoot("Section", Namespace=XmlNs.OvfEnvironment, IsNullable=false)]
    [XmlInclude(typeof(PlatformSection_Type))]
    [XmlInclude(typeof(PropertySection_Type))]
    public abstract class Section_Type1 {
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.OvfEnvironment)]
    [XmlRoot("PlatformSection", Namespace=XmlNs.OvfEnvironment, IsNullable=false)]
    public class PlatformSection_Type : Section_Type1 {
        public cimString Kind { get; set; }
        public cimString Version { get; set; }
        public cimString Vendor { get; set; }
        public cimString Locale { get; set; }
        /// <summary>
        /// Written as a Timezone element only while TimezoneSpecified is true; a missing element
        /// reads as 0 with the flag false.
        /// </summary>
        public int Timezone { get; set; }
        [XmlIgnore]
        public bool TimezoneSpecified { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// PropertySection: flat key and value pairs, plus any unrecognised children in Any.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=XmlNs.OvfEnvironment)]
    [XmlRoot("PropertySection", Namespace=XmlNs.OvfEnvironment, IsNullable=false)]
    public class PropertySection_Type : Section_Type1 {
        [XmlElement("Property")]
        public PropertySection_TypeProperty[] Property { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=XmlNs.OvfEnvironment)]
    public class PropertySection_TypeProperty {
        /// <summary>
        /// key and value are plain strings in XmlNs.OvfEnvironment. Duplicate keys are kept as
        /// separate array entries, and none is merged.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string key { get; set; }
        [XmlAttribute(Form=XmlSchemaForm.Qualified)]
        public string value { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
