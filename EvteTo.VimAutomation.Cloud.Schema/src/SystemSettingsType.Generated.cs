namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("SystemSettings", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class SystemSettingsType : ResourceType {
        private GeneralSettingsType generalSettingsField;
        private NotificationsSettingsType notificationsSettingsField;
        private LdapSettingsType ldapSettingsField;
        private AmqpSettingsType amqpSettingsField;
        private EmailSettingsType emailSettingsField;
        private LicenseType licenseField;
        private BrandingSettingsType brandingSettingsField;
        private BlockingTaskSettingsType blockingTaskSettingsField;
        private SystemPasswordPolicySettingsType passwordPolicySettingsField;

        /// <remarks/>
        public GeneralSettingsType GeneralSettings {
            get {
                return this.generalSettingsField;
            }
            set {
                this.generalSettingsField = value;
            }
        }

        /// <remarks/>
        public NotificationsSettingsType NotificationsSettings {
            get {
                return this.notificationsSettingsField;
            }
            set {
                this.notificationsSettingsField = value;
            }
        }

        /// <remarks/>
        public LdapSettingsType LdapSettings {
            get {
                return this.ldapSettingsField;
            }
            set {
                this.ldapSettingsField = value;
            }
        }

        /// <remarks/>
        public AmqpSettingsType AmqpSettings {
            get {
                return this.amqpSettingsField;
            }
            set {
                this.amqpSettingsField = value;
            }
        }

        /// <remarks/>
        public EmailSettingsType EmailSettings {
            get {
                return this.emailSettingsField;
            }
            set {
                this.emailSettingsField = value;
            }
        }

        /// <remarks/>
        public LicenseType License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }

        /// <remarks/>
        public BrandingSettingsType BrandingSettings {
            get {
                return this.brandingSettingsField;
            }
            set {
                this.brandingSettingsField = value;
            }
        }

        /// <remarks/>
        public BlockingTaskSettingsType BlockingTaskSettings {
            get {
                return this.blockingTaskSettingsField;
            }
            set {
                this.blockingTaskSettingsField = value;
            }
        }

        /// <remarks/>
        public SystemPasswordPolicySettingsType PasswordPolicySettings {
            get {
                return this.passwordPolicySettingsField;
            }
            set {
                this.passwordPolicySettingsField = value;
            }
        }
    }
}
