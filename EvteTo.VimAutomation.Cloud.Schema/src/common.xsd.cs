namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityLinkType))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class EntityReferenceType : VCloudExtensibleType {
        
        private string idField;
        
        private string typeField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class EntityLinkType : EntityReferenceType {
        
        private string relField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rel {
            get {
                return this.relField;
            }
            set {
                this.relField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class AccessSettingsType : VCloudExtensibleType {
        
        private AccessSettingType[] accessSettingField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AccessSetting")]
        public AccessSettingType[] AccessSetting {
            get {
                return this.accessSettingField;
            }
            set {
                this.accessSettingField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class AccessSettingType : VCloudExtensibleType {
        
        private ReferenceType subjectField;
        
        private string accessLevelField;

        /// <remarks/>
        public ReferenceType Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }

        /// <remarks/>
        public string AccessLevel {
            get {
                return this.accessLevelField;
            }
            set {
                this.accessLevelField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class SourcedCompositionItemParamType : VCloudExtensibleType {
        
        private ReferenceType sourceField;
        
        private string vAppScopedLocalIdField;
        
        private InstantiationParamsType instantiationParamsField;
        
        private NetworkAssignmentType[] networkAssignmentField;
        
        private bool sourceDeleteField;

        private bool sourceDeleteFieldSpecified;
        
        /// <remarks/>
        public ReferenceType Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public string VAppScopedLocalId {
            get {
                return this.vAppScopedLocalIdField;
            }
            set {
                this.vAppScopedLocalIdField = value;
            }
        }
        
        /// <remarks/>
        public InstantiationParamsType InstantiationParams {
            get {
                return this.instantiationParamsField;
            }
            set {
                this.instantiationParamsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NetworkAssignment")]
        public NetworkAssignmentType[] NetworkAssignment {
            get {
                return this.networkAssignmentField;
            }
            set {
                this.networkAssignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool sourceDelete {
            get {
                return this.sourceDeleteField;
            }
            set {
                this.sourceDeleteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sourceDeleteSpecified {
            get {
                return this.sourceDeleteFieldSpecified;
            }
            set {
                this.sourceDeleteFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class InstantiationParamsType : VCloudExtensibleType {
        
        private object[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AnnotationSection", typeof(AnnotationSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("CustomizationSection", typeof(CustomizationSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("DeploymentOptionSection", typeof(DeploymentOptionSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("DiskSection", typeof(DiskSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("EulaSection", typeof(EulaSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("GuestCustomizationSection", typeof(GuestCustomizationSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("InstallSection", typeof(InstallSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("LeaseSettingsSection", typeof(LeaseSettingsSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("NetworkConfigSection", typeof(NetworkConfigSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("NetworkConnectionSection", typeof(NetworkConnectionSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("NetworkSection", typeof(NetworkSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("OperatingSystemSection", typeof(OperatingSystemSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("PlatformSection", typeof(PlatformSection_Type), Namespace="http://schemas.dmtf.org/ovf/environment/1")]
        [System.Xml.Serialization.XmlElementAttribute("ProductSection", typeof(ProductSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("PropertySection", typeof(PropertySection_Type), Namespace="http://schemas.dmtf.org/ovf/environment/1")]
        [System.Xml.Serialization.XmlElementAttribute("ResourceAllocationSection", typeof(ResourceAllocationSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("RuntimeInfoSection", typeof(RuntimeInfoSectionType))]
        [System.Xml.Serialization.XmlElementAttribute("Section", typeof(Section_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("StartupSection", typeof(StartupSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        [System.Xml.Serialization.XmlElementAttribute("VirtualHardwareSection", typeof(VirtualHardwareSection_Type), Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("NetworkAssignment", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class NetworkAssignmentType : VCloudExtensibleType {
        
        private string innerNetworkField;
        
        private string containerNetworkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string innerNetwork {
            get {
                return this.innerNetworkField;
            }
            set {
                this.innerNetworkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string containerNetwork {
            get {
                return this.containerNetworkField;
            }
            set {
                this.containerNetworkField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportVmAsVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateVAppTemplateParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportMediaParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportVmAsVAppTemplateParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloneVAppTemplateParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UploadVAppTemplateParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaptureVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VAppCreationParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComposeVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateOvfParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloneVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateResourcePoolSetParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecomposeVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloneMediaParamsType))]    
    public class ParamsType : VCloudExtensibleType {
        
        private string descriptionField;
        
        private string nameField;
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class RoleReferencesType : VCloudExtensibleType {
        
        private ReferenceType[] roleReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoleReference")]
        public ReferenceType[] RoleReference {
            get {
                return this.roleReferenceField;
            }
            set {
                this.roleReferenceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class ProviderVdcReferencesType : VCloudExtensibleType {
        
        private ReferenceType[] providerVdcReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ProviderVdcReference")]
        public ReferenceType[] ProviderVdcReference {
            get {
                return this.providerVdcReferenceField;
            }
            set {
                this.providerVdcReferenceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class OrganizationReferencesType : VCloudExtensibleType {
        
        private OrganizationReferenceType[] organizationReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OrganizationReference")]
        public OrganizationReferenceType[] OrganizationReference {
            get {
                return this.organizationReferenceField;
            }
            set {
                this.organizationReferenceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class RightReferencesType : VCloudExtensibleType {
        
        private ReferenceType[] rightReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RightReference")]
        public ReferenceType[] RightReference {
            get {
                return this.rightReferenceField;
            }
            set {
                this.rightReferenceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class NetworkPoolReferencesType : VCloudExtensibleType {
        
        private ReferenceType[] networkPoolReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NetworkPoolReference")]
        public ReferenceType[] NetworkPoolReference {
            get {
                return this.networkPoolReferenceField;
            }
            set {
                this.networkPoolReferenceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class ProviderVdcCapacityType : VCloudExtensibleType {
        
        private string unitsField;
        
        private long allocationField;

        private bool allocationFieldSpecified;
        
        private long totalField;
        
        private long usedField;

        private bool usedFieldSpecified;
        
        private long overheadField;

        private bool overheadFieldSpecified;
        
        /// <remarks/>
        public string Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        /// <remarks/>
        public long Allocation {
            get {
                return this.allocationField;
            }
            set {
                this.allocationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllocationSpecified {
            get {
                return this.allocationFieldSpecified;
            }
            set {
                this.allocationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        /// <remarks/>
        public long Used {
            get {
                return this.usedField;
            }
            set {
                this.usedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsedSpecified {
            get {
                return this.usedFieldSpecified;
            }
            set {
                this.usedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long Overhead {
            get {
                return this.overheadField;
            }
            set {
                this.overheadField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OverheadSpecified {
            get {
                return this.overheadFieldSpecified;
            }
            set {
                this.overheadFieldSpecified = value;
            }
        }
    }
}
