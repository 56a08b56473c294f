#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgSettingsType : ResourceType {
        
        private OrgGeneralSettingsType orgGeneralSettingsField;
        
        private OrgLeaseSettingsType vAppLeaseSettingsField;
        
        private OrgVAppTemplateLeaseSettingsType vAppTemplateLeaseSettingsField;
        
        private OrgLdapSettingsType orgLdapSettingsField;
        
        private OrgEmailSettingsType orgEmailSettingsField;
        
        private OrgPasswordPolicySettingsType orgPasswordPolicySettingsField;
        
        public OrgGeneralSettingsType OrgGeneralSettings {
            get {
                return this.orgGeneralSettingsField;
            }
            set {
                this.orgGeneralSettingsField = value;
            }
        }
        
        public OrgLeaseSettingsType VAppLeaseSettings {
            get {
                return this.vAppLeaseSettingsField;
            }
            set {
                this.vAppLeaseSettingsField = value;
            }
        }
        
        public OrgVAppTemplateLeaseSettingsType VAppTemplateLeaseSettings {
            get {
                return this.vAppTemplateLeaseSettingsField;
            }
            set {
                this.vAppTemplateLeaseSettingsField = value;
            }
        }
        
        public OrgLdapSettingsType OrgLdapSettings {
            get {
                return this.orgLdapSettingsField;
            }
            set {
                this.orgLdapSettingsField = value;
            }
        }
        
        public OrgEmailSettingsType OrgEmailSettings {
            get {
                return this.orgEmailSettingsField;
            }
            set {
                this.orgEmailSettingsField = value;
            }
        }
        
        public OrgPasswordPolicySettingsType OrgPasswordPolicySettings {
            get {
                return this.orgPasswordPolicySettingsField;
            }
            set {
                this.orgPasswordPolicySettingsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("GeneralOrgSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgGeneralSettingsType : ResourceType {
        
        private bool canPublishCatalogsField;
        
        private bool canPublishCatalogsFieldSpecified;
        
        private int deployedVMQuotaField;

        private bool deployedVMQuotaFieldSpecified;

        private int storedVmQuotaField;

        private bool storedVmQuotaFieldSpecified;

        private bool useServerBootSequenceField;

        private bool useServerBootSequenceFieldSpecified;

        private int delayAfterPowerOnSecondsField;

        private bool delayAfterPowerOnSecondsFieldSpecified;

        public bool CanPublishCatalogs {
            get {
                return this.canPublishCatalogsField;
            }
            set {
                this.canPublishCatalogsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanPublishCatalogsSpecified {
            get {
                return this.canPublishCatalogsFieldSpecified;
            }
            set {
                this.canPublishCatalogsFieldSpecified = value;
            }
        }
        
        public int DeployedVMQuota {
            get {
                return this.deployedVMQuotaField;
            }
            set {
                this.deployedVMQuotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeployedVMQuotaSpecified {
            get {
                return this.deployedVMQuotaFieldSpecified;
            }
            set {
                this.deployedVMQuotaFieldSpecified = value;
            }
        }
        
        public int StoredVmQuota {
            get {
                return this.storedVmQuotaField;
            }
            set {
                this.storedVmQuotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StoredVmQuotaSpecified {
            get {
                return this.storedVmQuotaFieldSpecified;
            }
            set {
                this.storedVmQuotaFieldSpecified = value;
            }
        }
        
        public bool UseServerBootSequence {
            get {
                return this.useServerBootSequenceField;
            }
            set {
                this.useServerBootSequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseServerBootSequenceSpecified {
            get {
                return this.useServerBootSequenceFieldSpecified;
            }
            set {
                this.useServerBootSequenceFieldSpecified = value;
            }
        }
        
        public int DelayAfterPowerOnSeconds {
            get {
                return this.delayAfterPowerOnSecondsField;
            }
            set {
                this.delayAfterPowerOnSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DelayAfterPowerOnSecondsSpecified {
            get {
                return this.delayAfterPowerOnSecondsFieldSpecified;
            }
            set {
                this.delayAfterPowerOnSecondsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("VAppLeaseSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgLeaseSettingsType : ResourceType {
        
        private bool deleteOnStorageLeaseExpirationField;
        
        private bool deleteOnStorageLeaseExpirationFieldSpecified;
        
        private int deploymentLeaseSecondsField;
        
        private bool deploymentLeaseSecondsFieldSpecified;
        
        private int storageLeaseSecondsField;

        private bool storageLeaseSecondsFieldSpecified;

        public bool DeleteOnStorageLeaseExpiration {
            get {
                return this.deleteOnStorageLeaseExpirationField;
            }
            set {
                this.deleteOnStorageLeaseExpirationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteOnStorageLeaseExpirationSpecified {
            get {
                return this.deleteOnStorageLeaseExpirationFieldSpecified;
            }
            set {
                this.deleteOnStorageLeaseExpirationFieldSpecified = value;
            }
        }
        
        public int DeploymentLeaseSeconds {
            get {
                return this.deploymentLeaseSecondsField;
            }
            set {
                this.deploymentLeaseSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeploymentLeaseSecondsSpecified {
            get {
                return this.deploymentLeaseSecondsFieldSpecified;
            }
            set {
                this.deploymentLeaseSecondsFieldSpecified = value;
            }
        }
        
        public int StorageLeaseSeconds {
            get {
                return this.storageLeaseSecondsField;
            }
            set {
                this.storageLeaseSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StorageLeaseSecondsSpecified {
            get {
                return this.storageLeaseSecondsFieldSpecified;
            }
            set {
                this.storageLeaseSecondsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgVAppTemplateLeaseSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgVAppTemplateLeaseSettingsType : ResourceType {
        
        private bool deleteOnStorageLeaseExpirationField;
        
        private bool deleteOnStorageLeaseExpirationFieldSpecified;
        
        private int storageLeaseSecondsField;

        private bool storageLeaseSecondsFieldSpecified;

        public bool DeleteOnStorageLeaseExpiration {
            get {
                return this.deleteOnStorageLeaseExpirationField;
            }
            set {
                this.deleteOnStorageLeaseExpirationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteOnStorageLeaseExpirationSpecified {
            get {
                return this.deleteOnStorageLeaseExpirationFieldSpecified;
            }
            set {
                this.deleteOnStorageLeaseExpirationFieldSpecified = value;
            }
        }
        
        public int StorageLeaseSeconds {
            get {
                return this.storageLeaseSecondsField;
            }
            set {
                this.storageLeaseSecondsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StorageLeaseSecondsSpecified {
            get {
                return this.storageLeaseSecondsFieldSpecified;
            }
            set {
                this.storageLeaseSecondsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgLdapSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgLdapSettingsType : ResourceType {
        
        private string orgLdapModeField;
        
        private string customUsersOuField;

        private CustomOrgLdapSettingsType customOrgLdapSettingsField;

        public string OrgLdapMode {
            get {
                return this.orgLdapModeField;
            }
            set {
                this.orgLdapModeField = value;
            }
        }
        
        public string CustomUsersOu {
            get {
                return this.customUsersOuField;
            }
            set {
                this.customUsersOuField = value;
            }
        }
        
        public CustomOrgLdapSettingsType CustomOrgLdapSettings {
            get {
                return this.customOrgLdapSettingsField;
            }
            set {
                this.customOrgLdapSettingsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgEmailSettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgEmailSettingsType : ResourceType {
        
        private bool isDefaultSmtpServerField;
        
        private bool isDefaultOrgEmailField;
        
        private string fromEmailAddressField;
        
        private string defaultSubjectPrefixField;
        
        private bool isAlertEmailToAllAdminsField;
        
        private string[] alertEmailToField;

        private SmtpServerSettingsType smtpServerSettingsField;

        public bool IsDefaultSmtpServer {
            get {
                return this.isDefaultSmtpServerField;
            }
            set {
                this.isDefaultSmtpServerField = value;
            }
        }
        
        public bool IsDefaultOrgEmail {
            get {
                return this.isDefaultOrgEmailField;
            }
            set {
                this.isDefaultOrgEmailField = value;
            }
        }
        
        public string FromEmailAddress {
            get {
                return this.fromEmailAddressField;
            }
            set {
                this.fromEmailAddressField = value;
            }
        }
        
        public string DefaultSubjectPrefix {
            get {
                return this.defaultSubjectPrefixField;
            }
            set {
                this.defaultSubjectPrefixField = value;
            }
        }
        
        public bool IsAlertEmailToAllAdmins {
            get {
                return this.isAlertEmailToAllAdminsField;
            }
            set {
                this.isAlertEmailToAllAdminsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AlertEmailTo")]
        public string[] AlertEmailTo {
            get {
                return this.alertEmailToField;
            }
            set {
                this.alertEmailToField = value;
            }
        }
        
        public SmtpServerSettingsType SmtpServerSettings {
            get {
                return this.smtpServerSettingsField;
            }
            set {
                this.smtpServerSettingsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgPasswordPolicySettings", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgPasswordPolicySettingsType : ResourceType {
        
        private bool accountLockoutEnabledField;
        
        private int invalidLoginsBeforeLockoutField;
        
        private int accountLockoutIntervalMinutesField;

        public bool AccountLockoutEnabled {
            get {
                return this.accountLockoutEnabledField;
            }
            set {
                this.accountLockoutEnabledField = value;
            }
        }
        
        public int InvalidLoginsBeforeLockout {
            get {
                return this.invalidLoginsBeforeLockoutField;
            }
            set {
                this.invalidLoginsBeforeLockoutField = value;
            }
        }
        
        public int AccountLockoutIntervalMinutes {
            get {
                return this.accountLockoutIntervalMinutesField;
            }
            set {
                this.accountLockoutIntervalMinutesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ExternalNetwork", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class ExternalNetworkType : NetworkType {
        
        private string providerInfoField;

        public string ProviderInfo {
            get {
                return this.providerInfoField;
            }
            set {
                this.providerInfoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("OrgNetwork", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class OrgNetworkType : NetworkType {
        
        private ReferenceType networkPoolField;

        private IpAddressesType allowedExternalIpAddressesField;

        public ReferenceType NetworkPool {
            get {
                return this.networkPoolField;
            }
            set {
                this.networkPoolField = value;
            }
        }
        
        public IpAddressesType AllowedExternalIpAddresses {
            get {
                return this.allowedExternalIpAddressesField;
            }
            set {
                this.allowedExternalIpAddressesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("AdminCatalog", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public class AdminCatalogType : CatalogType {
    }
}

#pragma warning restore 1591
