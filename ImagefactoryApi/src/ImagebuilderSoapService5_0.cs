namespace ImagefactoryApi {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:imagefactory")]
    public class DynamicProperty {
        
        private string nameField;
        
        private object valField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public object val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocalizedMethodFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPCompareResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepotManagerDepotSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepotManagerMetadataSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepotManagerChannelSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepotManagerPlatformSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepotManagerVendorIndexSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgComponentRelationship))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgComponentSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgVibPackageSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgVibPackageSpecTaggedUrl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgImageProfile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgComponentRelation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImagefactoryPkgImageProfileProfileRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageBuilderBundleExportCustomisationSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageBuilderIsoCustomisationSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryValidationOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileFilterSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VibPackageFilterSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChannelFilterSpec))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPCompareResultElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPOnePackageElement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPDowngradeFromRef))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPUpgradeFromRef))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPOnlyInRef))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPOnlyInComp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IPIdentical))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineProblem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEnginePackageConflicts))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineMissingDependency))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineFileConflicts))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEnginePackageObsoleted))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineBadAcceptanceLevel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineProfileNotBootable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageFactoryProfileEngineExtensibilityRuleViolation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KeyAnyValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocalizableMessage))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:imagefactory")]
    public class DynamicData {
        
        private string dynamicTypeField;
        
        private DynamicProperty[] dynamicPropertyField;
        
        /// <remarks/>
        public string dynamicType {
            get {
                return this.dynamicTypeField;
            }
            set {
                this.dynamicTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dynamicProperty")]
        public DynamicProperty[] dynamicProperty {
            get {
                return this.dynamicPropertyField;
            }
            set {
                this.dynamicPropertyField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:imagefactory")]
    public class ConnectResult : DynamicData {
        
        private DepotManagerDepotSpec[] connectedDepotField;
        
        private LocalizedMethodFault[] faultField;
        
        private string[] errMsgField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("connectedDepot")]
        public DepotManagerDepotSpec[] connectedDepot {
            get {
                return this.connectedDepotField;
            }
            set {
                this.connectedDepotField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fault")]
        public LocalizedMethodFault[] fault {
            get {
                return this.faultField;
            }
            set {
                this.faultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("errMsg")]
        public string[] errMsg {
            get {
                return this.errMsgField;
            }
            set {
                this.errMsgField = value;
            }
        }
    }
}
