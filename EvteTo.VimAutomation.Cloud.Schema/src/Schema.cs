/*
 * Maps OVF envelope XML to and from plain .NET objects through XmlSerializer. It covers startup,
 * install and resource-allocation sections, deployment configurations, and the CIM typed-value
 * wrappers used inside resource items. The classes have no logic beyond constructor defaults;
 * their serialization attributes decide element versus attribute, namespace qualification, nil
 * handling and which values are left out. Data comes in when a section element is deserialized
 * into StartupSection_Type, InstallSection_Type or ResourceAllocationSection_Type. Their Item
 * arrays hold item objects, which in turn hold cimString, cimBoolean and numeric wrappers.
 * Unclaimed elements and attributes are captured in Any and AnyAttr arrays so extension content is
 * carried through a read and write.
 */
namespace EvteTo.VimAutomation.Cloud.Schema
{
    /// <summary>
    /// Anonymous schema type, with no named XML type of its own, for one selectable configuration:
    /// a label, a description, an id and a default flag. The class-level attributes repeat on every
    /// type in this namespace. Serializable allows field-based runtime serialization,
    /// DebuggerStepThrough makes the debugger step over the accessors, and DesignerCategory("code")
    /// keeps designers from treating the class as a component.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    public class DeploymentOptionSection_TypeConfiguration {
        
        /// <summary>
        /// Label and Description are child elements without IsNullable, so a null value is simply
        /// left out of the output rather than written as a nil element.
        /// </summary>
        private Msg_Type labelField;
        
        private Msg_Type descriptionField;
        
        /// <summary>
        /// Backs a qualified attribute with no DefaultValue; a null id is omitted on write, and any
        /// non-null string is always written.
        /// </summary>
        private string idField;
        
        private bool defaultField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Sets the flag to false to match DefaultValue(false) on the property. The serializer
        /// omits the attribute when the value equals that DefaultValue, and on read an absent
        /// attribute leaves this constructor value in place, so the two must stay equal for an
        /// omitted attribute to read back as what was written.
        /// </summary>
        public DeploymentOptionSection_TypeConfiguration() {
            this.defaultField = false;
        }
        
        public Msg_Type Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public Msg_Type Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Form=Qualified binds the attribute to the envelope namespace, so it is written with a
        /// namespace prefix. An unprefixed id attribute does not match this property and is picked
        /// up by AnyAttr instead.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool @default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        /// <summary>
        /// Receives every attribute on the element that no named property claims, including
        /// attributes from foreign namespaces, and writes them back out unchanged on serialization.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <summary>
    /// Section listing per-entity start and stop settings, derived from Section_Type. XmlRoot
    /// allows an instance to be read or written as a standalone StartupSection document element in
    /// the envelope namespace.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    [global::System.Xml.Serialization.XmlRootAttribute("StartupSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
    public class StartupSection_Type : Section_Type {
        
        /// <summary>
        /// Each array entry becomes a sibling Item element directly under the section, with no
        /// wrapping element, and array order is document order. Three entries therefore produce
        /// three consecutive Item elements.
        /// </summary>
        private StartupSection_TypeItem[] itemField;
        
        /// <summary>
        /// Holds child elements that do not match Item, so unknown extension content survives a
        /// read-then-write cycle.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;
        
        [global::System.Xml.Serialization.XmlElementAttribute("Item")]
        public StartupSection_TypeItem[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute()]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of the startup sequence, with all of its data carried as qualified attributes and
    /// none as child elements. The constructor seeds the optional values so that a fresh item
    /// matches every DefaultValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    public class StartupSection_TypeItem {
        
        private string idField;
        
        /// <summary>
        /// The order value has no DefaultValue, so it is always written, even when it is 0; a
        /// missing order attribute also reads as 0.
        /// </summary>
        private ushort orderField;
        
        /// <summary>
        /// The delays are ushort, which limits them to 0 through 65535. A larger or negative number
        /// in the XML makes deserialization fail rather than wrap around.
        /// </summary>
        private ushort startDelayField;
        
        /// <summary>
        /// The waitingForGuest value is written only when true, since false is its DefaultValue.
        /// </summary>
        private bool waitingForGuestField;
        
        private ushort stopDelayField;
        
        /// <summary>
        /// The actions are free-form strings, not an enum, so any text is accepted on read and
        /// passed through unchanged on write.
        /// </summary>
        private string startActionField;
        
        private string stopActionField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The seeded values mirror each DefaultValue below, so only changed values are written.
        /// For example, an item with id set, order 2 and startDelay 30 is written with id, order
        /// and startDelay only. Setting stopAction to anything other than powerOff adds that
        /// attribute as well.
        /// </summary>
        public StartupSection_TypeItem() {
            this.startDelayField = ((ushort)(0));
            this.waitingForGuestField = false;
            this.stopDelayField = ((ushort)(0));
            this.startActionField = "powerOn";
            this.stopActionField = "powerOff";
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public ushort order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        /// <summary>
        /// The type-plus-string form builds a ushort 0. A bare 0 literal would be an int, which
        /// never equals the ushort property value, so the attribute would be written every time.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(ushort), "0")]
        public ushort startDelay {
            get {
                return this.startDelayField;
            }
            set {
                this.startDelayField = value;
            }
        }
        
        /// <summary>
        /// A false value is omitted, so an item written with false and read back gets false from
        /// the constructor.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool waitingForGuest {
            get {
                return this.waitingForGuestField;
            }
            set {
                this.waitingForGuestField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(ushort), "0")]
        public ushort stopDelay {
            get {
                return this.stopDelayField;
            }
            set {
                this.stopDelayField = value;
            }
        }
        
        /// <summary>
        /// The comparison with the default is an exact, case-sensitive string match, so a value
        /// such as PowerOn is still written.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute("powerOn")]
        public string startAction {
            get {
                return this.startActionField;
            }
            set {
                this.startActionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute("powerOff")]
        public string stopAction {
            get {
                return this.stopActionField;
            }
            set {
                this.stopActionField = value;
            }
        }
        
        /// <summary>
        /// Attributes on an Item element that none of the named properties claim are kept here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <summary>
    /// Install section with one qualified attribute and open element content. No named child
    /// element property exists, so every child element lands in Any.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    [global::System.Xml.Serialization.XmlRootAttribute("InstallSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
    public class InstallSection_Type : Section_Type {
        
        private global::System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// The ushort range is 0 through 65535; out-of-range text fails to deserialize.
        /// </summary>
        private ushort initialBootStopDelayField;
        
        /// <summary>
        /// Seeds 0 to match the DefaultValue on the property, so a zero delay is left out on write
        /// and a missing attribute reads as 0.
        /// </summary>
        public InstallSection_Type() {
            this.initialBootStopDelayField = ((ushort)(0));
        }
        
        /// <summary>
        /// Collects all child elements of the section, in document order.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyElementAttribute()]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(ushort), "0")]
        public ushort initialBootStopDelay {
            get {
                return this.initialBootStopDelayField;
            }
            set {
                this.initialBootStopDelayField = value;
            }
        }
    }
    
    /// <summary>
    /// Section that carries resource items. Each Item child is read as RASD_Type, whose base class
    /// supplies the CIM setting elements.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    [global::System.Xml.Serialization.XmlRootAttribute("ResourceAllocationSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
    public class ResourceAllocationSection_Type : Section_Type {
        
        /// <summary>
        /// Typed as RASD_Type rather than its base class, so every Item element is read into the
        /// subclass together with its required, configuration and bound attributes. Entries are
        /// written as consecutive Item elements with no wrapper.
        /// </summary>
        private RASD_Type[] itemField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        [global::System.Xml.Serialization.XmlElementAttribute("Item")]
        public RASD_Type[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// Child elements other than Item are preserved here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyElementAttribute()]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    /// <summary>
    /// Resource allocation setting record: each CIM property is an optional child element wrapped
    /// in a typed value class, so the element can carry extra attributes alongside its text.
    /// XmlInclude(typeof(RASD_Type)) lets a base-typed reference hold that subclass, which is then
    /// written with an xsi:type marker naming it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData")]
    [global::System.Xml.Serialization.XmlRootAttribute("CIM_ResourceAllocationSettingData", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=false)]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(RASD_Type))]
    public class CIM_ResourceAllocationSettingData_Type {
        
        private cimString addressField;
        
        private cimString addressOnParentField;
        
        private cimString allocationUnitsField;
        
        private cimBoolean automaticAllocationField;
        
        private cimBoolean automaticDeallocationField;
        
        private Caption captionField;
        
        private ChangeableType changeableTypeField;
        
        private cimString configurationNameField;
        
        /// <summary>
        /// Connection and HostResource are the only repeated properties here. Each array entry
        /// becomes its own element with no wrapper.
        /// </summary>
        private cimString[] connectionField;
        
        private ConsumerVisibility consumerVisibilityField;
        
        private cimString descriptionField;
        
        private cimString elementNameField;
        
        private cimUnsignedLong generationField;
        
        private cimString[] hostResourceField;
        
        private cimString instanceIDField;
        
        private cimUnsignedLong limitField;
        
        private MappingBehavior mappingBehaviorField;
        
        private cimString otherResourceTypeField;
        
        private cimString parentField;
        
        private cimString poolIDField;
        
        private cimUnsignedLong reservationField;
        
        private cimString resourceSubTypeField;
        
        private ResourceType1 resourceTypeField;
        
        private cimUnsignedLong virtualQuantityField;
        
        private cimString virtualQuantityUnitsField;
        
        private cimUnsignedInt weightField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// IsNullable=true makes a null value serialize as an empty element marked xsi:nil="true"
        /// instead of being dropped, and a nil element reads back as null. The same holds for every
        /// other property marked this way in the class.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString AddressOnParent {
            get {
                return this.addressOnParentField;
            }
            set {
                this.addressOnParentField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString AllocationUnits {
            get {
                return this.allocationUnitsField;
            }
            set {
                this.allocationUnitsField = value;
            }
        }
        
        /// <summary>
        /// The boolean wrappers hold a bool, so absence is expressed only by a null wrapper, which
        /// this property writes as a nil element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimBoolean AutomaticAllocation {
            get {
                return this.automaticAllocationField;
            }
            set {
                this.automaticAllocationField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimBoolean AutomaticDeallocation {
            get {
                return this.automaticDeallocationField;
            }
            set {
                this.automaticDeallocationField = value;
            }
        }
        
        /// <summary>
        /// Caption has its own anonymous subclass of cimString, so the element is read into that
        /// type. ChangeableType, ConsumerVisibility, MappingBehavior and ResourceType follow the
        /// same pattern.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Caption Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChangeableType ChangeableType {
            get {
                return this.changeableTypeField;
            }
            set {
                this.changeableTypeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString ConfigurationName {
            get {
                return this.configurationNameField;
            }
            set {
                this.configurationNameField = value;
            }
        }
        
        /// <summary>
        /// With IsNullable on an array, a null entry is written as a nil Connection element rather
        /// than skipped.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Connection", IsNullable=true)]
        public cimString[] Connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConsumerVisibility ConsumerVisibility {
            get {
                return this.consumerVisibilityField;
            }
            set {
                this.consumerVisibilityField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Unlike most properties here, ElementName and InstanceID are not marked nullable, so a
        /// null value is left out of the output entirely instead of being written as a nil element.
        /// </summary>
        public cimString ElementName {
            get {
                return this.elementNameField;
            }
            set {
                this.elementNameField = value;
            }
        }
        
        /// <summary>
        /// Generation, Limit, Reservation and VirtualQuantity use the unsigned 64-bit wrapper.
        /// Their text must parse as a whole number from 0 up to 18446744073709551615, or
        /// deserialization fails.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimUnsignedLong Generation {
            get {
                return this.generationField;
            }
            set {
                this.generationField = value;
            }
        }
        
        /// <summary>
        /// Repeated like Connection: each entry is a separate HostResource element, and null
        /// entries become nil elements.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("HostResource", IsNullable=true)]
        public cimString[] HostResource {
            get {
                return this.hostResourceField;
            }
            set {
                this.hostResourceField = value;
            }
        }
        
        /// <summary>
        /// Null is omitted, as with ElementName.
        /// </summary>
        public cimString InstanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimUnsignedLong Limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MappingBehavior MappingBehavior {
            get {
                return this.mappingBehaviorField;
            }
            set {
                this.mappingBehaviorField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString OtherResourceType {
            get {
                return this.otherResourceTypeField;
            }
            set {
                this.otherResourceTypeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString PoolID {
            get {
                return this.poolIDField;
            }
            set {
                this.poolIDField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimUnsignedLong Reservation {
            get {
                return this.reservationField;
            }
            set {
                this.reservationField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString ResourceSubType {
            get {
                return this.resourceSubTypeField;
            }
            set {
                this.resourceSubTypeField = value;
            }
        }
        
        /// <summary>
        /// The element is named after the property, ResourceType, not after the class
        /// ResourceType1.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ResourceType1 ResourceType {
            get {
                return this.resourceTypeField;
            }
            set {
                this.resourceTypeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimUnsignedLong VirtualQuantity {
            get {
                return this.virtualQuantityField;
            }
            set {
                this.virtualQuantityField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimString VirtualQuantityUnits {
            get {
                return this.virtualQuantityUnitsField;
            }
            set {
                this.virtualQuantityUnitsField = value;
            }
        }
        
        /// <summary>
        /// The unsigned 32-bit wrapper accepts text from 0 to 4294967295.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public cimUnsignedInt Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <summary>
        /// Child elements not matched by any named property are collected here, so extension
        /// content survives a round trip.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyElementAttribute()]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// Unclaimed attributes on the setting element itself are collected here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <summary>
    /// Resource item used for Item entries. It adds three qualified attributes to the inherited CIM
    /// elements. Its XmlRoot names an Item element in a separate namespace, and that root applies
    /// only when an instance is serialized as the document element.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
    [global::System.Xml.Serialization.XmlRootAttribute("Item", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class RASD_Type : CIM_ResourceAllocationSettingData_Type {
        
        /// <summary>
        /// Initialized to true by the constructor to match DefaultValue(true). The attribute
        /// therefore appears in output only when it is false, and an item without it reads as
        /// required.
        /// </summary>
        private bool requiredField;
        
        /// <summary>
        /// The configuration and bound values are plain strings; a null value leaves the attribute
        /// out.
        /// </summary>
        private string configurationField;
        
        private string boundField;
        
        private global::System.Xml.XmlAttribute[] anyAttr1Field;
        
        /// <summary>
        /// Must keep seeding true while the DefaultValue is true; otherwise an omitted attribute
        /// would read back differently from what was written.
        /// </summary>
        public RASD_Type() {
            this.requiredField = true;
        }
        
        /// <summary>
        /// For example, setting required to false writes a prefixed required attribute with the
        /// text false; leaving it true writes nothing.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        public bool required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string bound {
            get {
                return this.boundField;
            }
            set {
                this.boundField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr1 {
            get {
                return this.anyAttr1Field;
            }
            set {
                this.anyAttr1Field = value;
            }
        }
    }
    
    /// <summary>
    /// Text-valued CIM wrapper: the string is the element's text and any attributes on the element
    /// go to AnyAttr. The XmlInclude entries let a cimString reference hold qualifierString,
    /// qualifierSArray or cimChar16, which are written with xsi:type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlRootAttribute("OtherResourceType", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(qualifierString))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(qualifierSArray))]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(cimChar16))]
    public class cimString {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        private string valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// Character content of the element maps here, so an element whose text is x yields Value
        /// "x". No trimming or parsing is applied.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// A cimString that also carries a boolean qualifier attribute. Its own XmlInclude lets a
    /// qualifierString reference hold qualifierSArray.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(qualifierSArray))]
    public class qualifierString : cimString {
        
        /// <summary>
        /// There is no DefaultValue and the field is a value type, so the qualifier attribute is
        /// written on every instance, as false when it was never set.
        /// </summary>
        private bool qualifierField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool qualifier {
            get {
                return this.qualifierField;
            }
            set {
                this.qualifierField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds no members. The only difference from qualifierString is its distinct XML type name,
    /// which appears as the xsi:type of its instances.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class qualifierSArray : qualifierString {
    }
    
    /// <summary>
    /// Adds no members over cimString, and no length check is made on Value here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class cimChar16 : cimString {
    }
    
    /// <summary>
    /// Boolean CIM wrapper. On read the text must be true, false, 1 or 0, and anything else makes
    /// deserialization fail. On write it is always the lowercase word true or false.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlRootAttribute("AutomaticAllocation", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(qualifierBoolean))]
    public class cimBoolean {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// There is no unset state for the text. An absent value is expressed by the whole wrapper
        /// being null, which an owning nullable property writes as a nil element.
        /// </summary>
        private bool valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// An empty element has no parsable text and fails to read; use a nil element for a missing
        /// value instead.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public bool Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// A cimBoolean that also carries the qualifier attribute.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class qualifierBoolean : cimBoolean {
        
        /// <summary>
        /// Always written, since the type has no DefaultValue and the field is a value type.
        /// </summary>
        private bool qualifierField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool qualifier {
            get {
                return this.qualifierField;
            }
            set {
                this.qualifierField = value;
            }
        }
    }
    
    /// <summary>
    /// Anonymous element type for the Caption element; it keeps cimString's text-plus-attributes
    /// shape without change.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    public class Caption : cimString {
    }
    
    /// <summary>
    /// Its text parses as a ushort from 0 to 65535; which numbers are meaningful is not checked
    /// here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    public class ChangeableType : cimUnsignedShort {
    }
    
    /// <summary>
    /// Unsigned 16-bit wrapper and the base of ChangeableType. Non-numeric text, or text outside 0
    /// to 65535, fails to read.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlRootAttribute("AutomaticStartupActionSequenceNumber", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData" +
        "", IsNullable=true)]
    public class cimUnsignedShort {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        private ushort valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// A value type, so 0 is written as the text 0; an element cannot be left empty through
        /// this property.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public ushort Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// String wrapper shaped like cimString but without its XmlInclude list. It is the base for the
    /// anonymous CIM element types below, and its text is kept as-is with no parsing, so any value
    /// passes through.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class cimAnySimpleType {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        private string valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// Holds the raw text, for example "3" rather than a number, and conversion is left to the
        /// caller.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// Text is kept as a raw string, so numeric codes are neither validated nor converted here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    public class ConsumerVisibility : cimAnySimpleType {
    }
    
    /// <summary>
    /// Unsigned 64-bit wrapper. For example, a VirtualQuantity element with text 2048 reads as
    /// Value 2048, while negative or fractional text fails to parse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlRootAttribute("VirtualQuantity", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    public class cimUnsignedLong {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        private ulong valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// Written back in invariant decimal form, so 2048 is written as 2048 with no grouping or
        /// exponent.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public ulong Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// Raw-string element type for MappingBehavior; no value checking is done.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    public class MappingBehavior : cimAnySimpleType {
    }
    
    /// <summary>
    /// XmlRoot gives the element name ResourceType explicitly, because the class name differs from
    /// it. The text is kept unparsed, like the other cimAnySimpleType subclasses.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta")]
    [global::System.Xml.Serialization.XmlRootAttribute("ResourceType", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAlloca" +
        "tionSettingData", IsNullable=true)]
    public class ResourceType1 : cimAnySimpleType {
    }
    
    /// <summary>
    /// Unsigned 32-bit wrapper used for Weight. Its XmlInclude lets a cimUnsignedInt reference hold
    /// qualifierUInt32, which is then written with xsi:type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    [global::System.Xml.Serialization.XmlRootAttribute("Weight", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingDa" +
        "ta", IsNullable=true)]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(qualifierUInt32))]
    public class cimUnsignedInt {
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        private uint valueField;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// Values above 4294967295, or negative text, fail to deserialize.
        /// </summary>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public uint Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// A cimUnsignedInt that also carries a qualifier attribute.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common")]
    public class qualifierUInt32 : cimUnsignedInt {
        
        /// <summary>
        /// Like the other qualifier flags, it is written on every instance, as false by default.
        /// </summary>
        private bool qualifierField;
        
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool qualifier {
            get {
                return this.qualifierField;
            }
            set {
                this.qualifierField = value;
            }
        }
    }
}
