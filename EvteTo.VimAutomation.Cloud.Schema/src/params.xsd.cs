namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ImportVmIntoExistingVAppParams", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class ImportVmIntoExistingVAppParamsType : VCloudExtensibleType {
        
        private string vmNameField;
        
        private string vmDescriptionField;
        
        private string vAppScopedLocalIdField;
        
        private string computerNameField;

        private string vmMoRefField;
        
        private ReferenceType vAppField;
        
        private bool sourceMoveField;
        
        public ImportVmIntoExistingVAppParamsType() {
            this.sourceMoveField = false;
        }
        
        /// <remarks/>
        public string VmName {
            get {
                return this.vmNameField;
            }
            set {
                this.vmNameField = value;
            }
        }
        
        /// <remarks/>
        public string VmDescription {
            get {
                return this.vmDescriptionField;
            }
            set {
                this.vmDescriptionField = value;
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
        public string ComputerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }

        /// <remarks/>
        public string VmMoRef {
            get {
                return this.vmMoRefField;
            }
            set {
                this.vmMoRefField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType VApp {
            get {
                return this.vAppField;
            }
            set {
                this.vAppField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sourceMove {
            get {
                return this.sourceMoveField;
            }
            set {
                this.sourceMoveField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("UpdateResourcePoolSetParams", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class UpdateResourcePoolSetParamsType : ParamsType {
        
        private VimObjectRefType[] addItemField;
        
        private ReferenceType[] deleteItemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AddItem")]
        public VimObjectRefType[] AddItem {
            get {
                return this.addItemField;
            }
            set {
                this.addItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeleteItem")]
        public ReferenceType[] DeleteItem {
            get {
                return this.deleteItemField;
            }
            set {
                this.deleteItemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ImportMediaParams", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class ImportMediaParamsType : ParamsType {
        
        private string datastoreMoRefField;
        
        private string sourcePathField;
        
        private ReferenceType vdcField;
        
        private ReferenceType catalogField;
        
        private bool sourceMoveField;
        
        public ImportMediaParamsType() {
            this.sourceMoveField = false;
        }
        
        /// <remarks/>
        public string DatastoreMoRef {
            get {
                return this.datastoreMoRefField;
            }
            set {
                this.datastoreMoRefField = value;
            }
        }
        
        /// <remarks/>
        public string SourcePath {
            get {
                return this.sourcePathField;
            }
            set {
                this.sourcePathField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType Vdc {
            get {
                return this.vdcField;
            }
            set {
                this.vdcField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType Catalog {
            get {
                return this.catalogField;
            }
            set {
                this.catalogField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sourceMove {
            get {
                return this.sourceMoveField;
            }
            set {
                this.sourceMoveField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ImportVmAsVAppTemplateParams", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class ImportVmAsVAppTemplateParamsType : ParamsType {
        
        private string vmNameField;
        
        private string vAppScopedLocalIdField;
        
        private string computerNameField;
        
        private string vmMoRefField;
                
        private ReferenceType vdcField;
        
        private ReferenceType catalogField;
        
        private bool sourceMoveField;
        
        private bool goldMasterField;
        
        public ImportVmAsVAppTemplateParamsType() {
            this.sourceMoveField = false;
            this.goldMasterField = false;
        }
        
        /// <remarks/>
        public string VmName {
            get {
                return this.vmNameField;
            }
            set {
                this.vmNameField = value;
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
        public string ComputerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }

        /// <remarks/>
        public string VmMoRef {
            get {
                return this.vmMoRefField;
            }
            set {
                this.vmMoRefField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType Vdc {
            get {
                return this.vdcField;
            }
            set {
                this.vdcField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType Catalog {
            get {
                return this.catalogField;
            }
            set {
                this.catalogField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sourceMove {
            get {
                return this.sourceMoveField;
            }
            set {
                this.sourceMoveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool goldMaster {
            get {
                return this.goldMasterField;
            }
            set {
                this.goldMasterField = value;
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateOvfParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloneVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateVAppTemplateParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecomposeVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComposeVAppParamsType))]
    public class VAppCreationParamsType : ParamsType {
        
        private ReferenceType vAppParentField;
        
        private InstantiationParamsType instantiationParamsField;
        
        private bool deployField;

        private bool deployFieldSpecified;
        
        private bool powerOnField;

        private bool powerOnFieldSpecified;
        
        /// <remarks/>
        public ReferenceType VAppParent {
            get {
                return this.vAppParentField;
            }
            set {
                this.vAppParentField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool deploy {
            get {
                return this.deployField;
            }
            set {
                this.deployField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deploySpecified {
            get {
                return this.deployFieldSpecified;
            }
            set {
                this.deployFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool powerOn {
            get {
                return this.powerOnField;
            }
            set {
                this.powerOnField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool powerOnSpecified {
            get {
                return this.powerOnFieldSpecified;
            }
            set {
                this.powerOnFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ImportVmAsVAppParams", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class ImportVmAsVAppParamsType : VAppCreationParamsType {
        
        private string vmNameField;
        
        private string vAppScopedLocalIdField;
        
        private string computerNameField;
        
        private string vmMoRefField;
                
        private ReferenceType vdcField;
        
        private bool sourceMoveField;
        
        public ImportVmAsVAppParamsType() {
            this.sourceMoveField = false;
        }
        
        /// <remarks/>
        public string VmName {
            get {
                return this.vmNameField;
            }
            set {
                this.vmNameField = value;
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
        public string ComputerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }

        /// <remarks/>
        public string VmMoRef {
            get {
                return this.vmMoRefField;
            }
            set {
                this.vmMoRefField = value;
            }
        }
        
        /// <remarks/>
        public ReferenceType Vdc {
            get {
                return this.vdcField;
            }
            set {
                this.vdcField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sourceMove {
            get {
                return this.sourceMoveField;
            }
            set {
                this.sourceMoveField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloneVAppParamsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstantiateVAppTemplateParamsType))]
    public class InstantiateVAppParamsType : VAppCreationParamsType {
        
        private ReferenceType sourceField;
        
        private bool isSourceDeleteField;

        private bool isSourceDeleteFieldSpecified;
        
        private bool linkedCloneField;

        private bool linkedCloneFieldSpecified;
        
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
        public bool IsSourceDelete {
            get {
                return this.isSourceDeleteField;
            }
            set {
                this.isSourceDeleteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSourceDeleteSpecified {
            get {
                return this.isSourceDeleteFieldSpecified;
            }
            set {
                this.isSourceDeleteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool linkedClone {
            get {
                return this.linkedCloneField;
            }
            set {
                this.linkedCloneField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool linkedCloneSpecified {
            get {
                return this.linkedCloneFieldSpecified;
            }
            set {
                this.linkedCloneFieldSpecified = value;
            }
        }
    }
}
