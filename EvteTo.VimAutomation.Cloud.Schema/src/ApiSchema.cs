namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("RelocateParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class RelocateParamsType {
        private ReferenceType datastoreField;
        
        public ReferenceType Datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerialPortConfigType : VCloudExtensibleType {
        private string statusField;
        private bool startConnectedField;
        private bool startConnectedFieldSpecified;
        private bool allowGuestControlField;
        private string directionField;
        private string serviceUriField;
        private bool yieldOnPollField;
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public bool StartConnected {
            get {
                return this.startConnectedField;
            }
            set {
                this.startConnectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartConnectedSpecified {
            get {
                return this.startConnectedFieldSpecified;
            }
            set {
                this.startConnectedFieldSpecified = value;
            }
        }
        
        public bool AllowGuestControl {
            get {
                return this.allowGuestControlField;
            }
            set {
                this.allowGuestControlField = value;
            }
        }
        
        public string Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        public string ServiceUri {
            get {
                return this.serviceUriField;
            }
            set {
                this.serviceUriField = value;
            }
        }
        
        public bool YieldOnPoll {
            get {
                return this.yieldOnPollField;
            }
            set {
                this.yieldOnPollField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("UploadVAppTemplateParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class UploadVAppTemplateParamsType : ParamsType {
        private string transferFormatField;
        
        private bool manifestRequiredField;
        
        private bool manifestRequiredFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string transferFormat {
            get {
                return this.transferFormatField;
            }
            set {
                this.transferFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool manifestRequired {
            get {
                return this.manifestRequiredField;
            }
            set {
                this.manifestRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool manifestRequiredSpecified {
            get {
                return this.manifestRequiredFieldSpecified;
            }
            set {
                this.manifestRequiredFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("CloneVAppTemplateParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class CloneVAppTemplateParamsType : ParamsType {
        private ReferenceType sourceField;
        
        private bool isSourceDeleteField;
        
        private bool isSourceDeleteFieldSpecified;
        
        public ReferenceType Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        public bool IsSourceDelete {
            get {
                return this.isSourceDeleteField;
            }
            set {
                this.isSourceDeleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSourceDeleteSpecified {
            get {
                return this.isSourceDeleteFieldSpecified;
            }
            set {
                this.isSourceDeleteFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("CustomizationSection", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class CustomizationSectionType : Section_Type {
        private bool customizeOnInstantiateField;
        
        private LinkType[] linkField;
        
        private System.Xml.XmlElement[] anyField;
        
        private string hrefField;
        
        private string typeField;
        
        public bool CustomizeOnInstantiate {
            get {
                return this.customizeOnInstantiateField;
            }
            set {
                this.customizeOnInstantiateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Link")]
        public LinkType[] Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("QueryResultRecords", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryResultRecordsType : ContainerType {
        private QueryResultRecordType[] recordField;
        
        [System.Xml.Serialization.XmlElementAttribute("NetworkPoolRecord", typeof(QueryResultNetworkPoolRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("GroupRecord", typeof(QueryResultGroupRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("NetworkRecord", typeof(QueryResultNetworkRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VELLATROProviderVdcRecord", typeof(QueryResultVELLATROProviderVdcRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminVdcRecord", typeof(QueryResultAdminVdcRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("CatalogRecord", typeof(QueryResultCatalogRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VAppNetworkRecord", typeof(QueryResultVAppNetworkRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminOrgNetworkRecord", typeof(QueryResultAdminOrgNetworkRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("OrgNetworkRecord", typeof(QueryResultOrgNetworkRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VMRecord", typeof(QueryResultVMRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VAppRecord", typeof(QueryResultVAppRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VAppTemplateRecord", typeof(QueryResultVAppTemplateRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("MediaRecord", typeof(QueryResultMediaRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("OrgVdcRecord", typeof(QueryResultOrgVdcRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("OrgRecord", typeof(QueryResultOrgRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminTaskRecord", typeof(QueryResultAdminTaskRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("TaskRecord", typeof(QueryResultTaskRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminShadowVMRecord", typeof(QueryResultAdminShadowVMRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminVAppTemplateRecord", typeof(QueryResultAdminVAppTemplateRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminMediaRecord", typeof(QueryResultAdminMediaRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("CatalogItemRecord", typeof(QueryResultCatalogItemRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminCatalogItemRecord", typeof(QueryResultAdminCatalogItemRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminCatalogRecord", typeof(QueryResultAdminCatalogRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminVAppNetworkRecord", typeof(QueryResultAdminVAppNetworkRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminGroupRecord", typeof(QueryResultAdminGroupRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminUserRecord", typeof(QueryResultAdminUserRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("DatastoreProviderVdcRelationRecord", typeof(QueryResultDatastoreProviderVdcRelationRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("Record")]
        [System.Xml.Serialization.XmlElementAttribute("ProviderVdcResourcePoolRelationRecord", typeof(QueryResultProviderVdcResourcePoolRelationRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("OrgVdcResourcePoolRelationRecord", typeof(QueryResultOrgVdcResourcePoolRelationRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VAppOrgNetworkRelationRecord", typeof(QueryResultVAppOrgNetworkRelationRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminAllocatedExternalAddressRecord", typeof(QueryResultAdminAllocatedExternalAddressRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminVMRecord", typeof(QueryResultAdminVMRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("RightRecord", typeof(QueryResultRightRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AdminVAppRecord", typeof(QueryResultAdminVAppRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("HostRecord", typeof(QueryResultHostRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("VirtualCenterRecord", typeof(QueryResultVirtualCenterRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("CellRecord", typeof(QueryResultCellRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("DvSwitchRecord", typeof(QueryResultDvSwitchRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("PortgroupRecord", typeof(QueryResultPortgroupRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("BlockingTaskRecord", typeof(QueryResultBlockingTaskRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("DatastoreRecord", typeof(QueryResultDatastoreRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("ResourcePoolRecord", typeof(QueryResultResourcePoolRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("EventRecord", typeof(QueryResultEventRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("AllocatedExternalAddressRecord", typeof(QueryResultAllocatedExternalAddressRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("RoleRecord", typeof(QueryResultRoleRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("StrandedUserRecord", typeof(QueryResultStrandedUserRecordType))]
        [System.Xml.Serialization.XmlElementAttribute("UserRecord", typeof(QueryResultUserRecordType))]
        public QueryResultRecordType[] Record {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("Record", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultOrgVdcRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminVdcRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVAppNetworkRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultNetworkRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVELLATROProviderVdcRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAllocatedExternalAddressRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminShadowVMRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminTaskRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultTaskRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminVAppTemplateRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultBlockingTaskRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminMediaRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultCatalogItemRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminCatalogItemRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultUserRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultRoleRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminUserRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultDatastoreProviderVdcRelationRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultProviderVdcResourcePoolRelationRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultOrgVdcResourcePoolRelationRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVAppOrgNetworkRelationRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminAllocatedExternalAddressRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminVMRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultRightRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminVAppRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultHostRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVirtualCenterRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultCellRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultDvSwitchRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultPortgroupRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultNetworkPoolRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultResourcePoolRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultEventRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminGroupRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultStrandedUserRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminVAppNetworkRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultGroupRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminCatalogRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultCatalogRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultDatastoreRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultAdminOrgNetworkRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultOrgNetworkRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVMRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVAppRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultVAppTemplateRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultMediaRecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResultOrgRecordType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class QueryResultRecordType {
        private LinkType[] linkField;
        
        private string hrefField;
        
        private string idField;
        
        private string typeField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("Link")]
        public LinkType[] Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgRecord", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryResultOrgRecordType : QueryResultRecordType {
        private string nameField;

        private bool isReadOnlyField;

        private bool isReadOnlyFieldSpecified;

        private bool isEnabledField;

        private bool isEnabledFieldSpecified;

        private int deployedVMQuotaField;

        private bool deployedVMQuotaFieldSpecified;

        private int storedVMQuotaField;

        private bool storedVMQuotaFieldSpecified;

        private string displayNameField;

        private bool canPublishCatalogsField;

        private bool canPublishCatalogsFieldSpecified;

        private int numberOfCatalogsField;

        private bool numberOfCatalogsFieldSpecified;

        private int numberOfVdcsField;

        private bool numberOfVdcsFieldSpecified;

        private int numberOfVAppsField;

        private bool numberOfVAppsFieldSpecified;

        private int numberOfGroupsField;

        private bool numberOfGroupsFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isReadOnly {
            get {
                return this.isReadOnlyField;
            }
            set {
                this.isReadOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isReadOnlySpecified {
            get {
                return this.isReadOnlyFieldSpecified;
            }
            set {
                this.isReadOnlyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isEnabledSpecified {
            get {
                return this.isEnabledFieldSpecified;
            }
            set {
                this.isEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int deployedVMQuota {
            get {
                return this.deployedVMQuotaField;
            }
            set {
                this.deployedVMQuotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deployedVMQuotaSpecified {
            get {
                return this.deployedVMQuotaFieldSpecified;
            }
            set {
                this.deployedVMQuotaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int storedVMQuota {
            get {
                return this.storedVMQuotaField;
            }
            set {
                this.storedVMQuotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storedVMQuotaSpecified {
            get {
                return this.storedVMQuotaFieldSpecified;
            }
            set {
                this.storedVMQuotaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool canPublishCatalogs {
            get {
                return this.canPublishCatalogsField;
            }
            set {
                this.canPublishCatalogsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canPublishCatalogsSpecified {
            get {
                return this.canPublishCatalogsFieldSpecified;
            }
            set {
                this.canPublishCatalogsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numberOfCatalogs {
            get {
                return this.numberOfCatalogsField;
            }
            set {
                this.numberOfCatalogsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfCatalogsSpecified {
            get {
                return this.numberOfCatalogsFieldSpecified;
            }
            set {
                this.numberOfCatalogsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numberOfVdcs {
            get {
                return this.numberOfVdcsField;
            }
            set {
                this.numberOfVdcsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfVdcsSpecified {
            get {
                return this.numberOfVdcsFieldSpecified;
            }
            set {
                this.numberOfVdcsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numberOfVApps {
            get {
                return this.numberOfVAppsField;
            }
            set {
                this.numberOfVAppsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfVAppsSpecified {
            get {
                return this.numberOfVAppsFieldSpecified;
            }
            set {
                this.numberOfVAppsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numberOfGroups {
            get {
                return this.numberOfGroupsField;
            }
            set {
                this.numberOfGroupsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfGroupsSpecified {
            get {
                return this.numberOfGroupsFieldSpecified;
            }
            set {
                this.numberOfGroupsFieldSpecified = value;
            }
        }
    }
}
