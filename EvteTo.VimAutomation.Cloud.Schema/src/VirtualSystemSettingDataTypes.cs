// Schema classes of the OVF virtual system settings (CIM VSSD) and CIM values, written from their users in this project.
namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <summary>
    /// Maps one OVF VirtualSystemSettingData section. The class itself sits in the OVF envelope
    /// namespace, but every named child element is read and written in the CIM settings namespace
    /// held by Cim. Each property has IsNullable=true, so XmlSerializer writes a null property as
    /// an empty element marked xsi:nil instead of leaving it out. On reading, such an element
    /// becomes null.
    /// </summary>
    [global::System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    public class VSSD_Type {
        /// <summary>
        /// Every typed element below uses this namespace. The anonymous classes further down repeat
        /// the same string in their XmlType attributes, so a change here must be made there as
        /// well.
        /// </summary>
        private const string Cim = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData";
        /// <summary>
        /// The three automatic action properties hold cimAnySimpleType values through their own
        /// empty subclasses, declared after this class.
        /// </summary>
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public AutomaticRecoveryAction AutomaticRecoveryAction { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public AutomaticShutdownAction AutomaticShutdownAction { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public AutomaticStartupAction AutomaticStartupAction { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimDateTime AutomaticStartupActionDelay { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimUnsignedShort AutomaticStartupActionSequenceNumber { get; set; }
        /// <summary>
        /// Caption and ChangeableType use the subclasses Caption1 and ChangeableType1 in place of
        /// cimString and cimUnsignedShort. This gives each element its own CLR type in the CIM
        /// namespace.
        /// </summary>
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public Caption1 Caption { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public ChangeableType1 ChangeableType { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString ConfigurationDataRoot { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString ConfigurationFile { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString ConfigurationID { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString ConfigurationName { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimDateTime CreationTime { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString Description { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString ElementName { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimUnsignedLong Generation { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString InstanceID { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString LogDataRoot { get; set; }
        [XmlElement("Notes", Namespace=Cim, IsNullable=true)]
        public cimString[] Notes { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString RecoveryFile { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString SnapshotDataRoot { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString SuspendDataRoot { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString SwapFileDataRoot { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString VirtualSystemIdentifier { get; set; }
        [XmlElement(Namespace=Cim, IsNullable=true)]
        public cimString VirtualSystemType { get; set; }
        /// <summary>
        /// Any takes the child elements that match none of the named properties, and AnyAttr takes
        /// attributes that match nothing. Extra content read from a descriptor is therefore kept in
        /// the object and written back out rather than dropped.
        /// </summary>
        [XmlAnyElement()]
        public global::System.Xml.XmlElement[] Any { get; set; }
        [XmlAnyAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// This class and the four after it add no members to their base. AnonymousType=true marks each
    /// one as an unnamed schema type, so the serializer treats it as the element's inline type
    /// rather than as a named global type.
    /// </summary>
    [global::System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
    public class Caption1 : cimString {
    }

    [global::System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
    public class ChangeableType1 : cimUnsignedShort {
    }

    [global::System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
    public class AutomaticRecoveryAction : cimAnySimpleType {
    }

    [global::System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
    public class AutomaticShutdownAction : cimAnySimpleType {
    }

    [global::System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
    public class AutomaticStartupAction : cimAnySimpleType {
    }

    /// <summary>A CIM date, time or interval, kept as the elements it came with.</summary>
    [global::System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class cimDateTime {
        /// <summary>
        /// With no typed members, every child element of the value lands in Any and every attribute
        /// in AnyAttr. Callers read the date or interval from these nodes themselves, because
        /// nothing here parses it.
        /// </summary>
        [XmlAnyElement()]
        public global::System.Xml.XmlElement[] Any { get; set; }
        [XmlAnyAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Holds a CIM reference the same way as cimDateTime. Nothing is typed, so the content passes
    /// through as raw XmlElement and XmlAttribute nodes and is written back as it was read.
    /// </summary>
    [global::System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class cimReference {
        [XmlAnyElement()]
        public global::System.Xml.XmlElement[] Any { get; set; }
        [XmlAnyAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
