namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("GeneralSettings", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class GeneralSettingsType : ResourceType {
        
        private int absoluteSessionTimeoutMinutesField;
        private int activityLogDisplayDaysField;
        private int activityLogKeepDaysField;
        private bool allowOverlappingExtNetsField;
        private int chargebackEventsKeepDaysField;
        private int chargebackTablesCleanupJobTimeInSecondsField;
        private string consoleProxyExternalAddressField;
        private int hostCheckDelayInSecondsField;
        private int hostCheckTimeoutSecondsField;
        private int installationIdField;
        private bool installationIdFieldSpecified;
        private int ipReservationTimeoutSecondsField;
        private SyslogServerSettingsType syslogServerSettingsField;
        private bool loginNameOnlyField;
        private bool prePopDefaultNameField;
        private bool quarantineEnabledField;
        private int quarantineResponseTimeoutSecondsField;
        private string restApiBaseUriField;
        private int sessionTimeoutMinutesField;
        private bool showStackTracesField;
        private System.DateTime syncStartDateField;
        private long syncIntervalInHoursField;
        private string systemExternalAddressField;
        private int transferSessionTimeoutSecondsField;
        private bool verifyVcCertificatesField;
        private string vcTruststorePasswordField;
        private byte[] vcTruststoreContentsField;
        private string vcTruststoreTypeField;
        private string vmrcVersionField;
        private bool verifyVsmCertificatesField;
        private bool verifyVsmCertificatesFieldSpecified;

        /// <remarks/>
        public int AbsoluteSessionTimeoutMinutes {
            get {
                return this.absoluteSessionTimeoutMinutesField;
            }
            set {
                this.absoluteSessionTimeoutMinutesField = value;
            }
        }

        /// <remarks/>
        public int ActivityLogDisplayDays {
            get {
                return this.activityLogDisplayDaysField;
            }
            set {
                this.activityLogDisplayDaysField = value;
            }
        }

        /// <remarks/>
        public int ActivityLogKeepDays {
            get {
                return this.activityLogKeepDaysField;
            }
            set {
                this.activityLogKeepDaysField = value;
            }
        }

        /// <remarks/>
        public bool AllowOverlappingExtNets {
            get {
                return this.allowOverlappingExtNetsField;
            }
            set {
                this.allowOverlappingExtNetsField = value;
            }
        }

        /// <remarks/>
        public int ChargebackEventsKeepDays {
            get {
                return this.chargebackEventsKeepDaysField;
            }
            set {
                this.chargebackEventsKeepDaysField = value;
            }
        }

        /// <remarks/>
        public int ChargebackTablesCleanupJobTimeInSeconds {
            get {
                return this.chargebackTablesCleanupJobTimeInSecondsField;
            }
            set {
                this.chargebackTablesCleanupJobTimeInSecondsField = value;
            }
        }

        /// <remarks/>
        public string ConsoleProxyExternalAddress {
            get {
                return this.consoleProxyExternalAddressField;
            }
            set {
                this.consoleProxyExternalAddressField = value;
            }
        }

        /// <remarks/>
        public int HostCheckDelayInSeconds {
            get {
                return this.hostCheckDelayInSecondsField;
            }
            set {
                this.hostCheckDelayInSecondsField = value;
            }
        }

        /// <remarks/>
        public int HostCheckTimeoutSeconds {
            get {
                return this.hostCheckTimeoutSecondsField;
            }
            set {
                this.hostCheckTimeoutSecondsField = value;
            }
        }

        /// <remarks/>
        public int InstallationId {
            get {
                return this.installationIdField;
            }
            set {
                this.installationIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallationIdSpecified {
            get {
                return this.installationIdFieldSpecified;
            }
            set {
                this.installationIdFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int IpReservationTimeoutSeconds {
            get {
                return this.ipReservationTimeoutSecondsField;
            }
            set {
                this.ipReservationTimeoutSecondsField = value;
            }
        }

        /// <remarks/>
        public SyslogServerSettingsType SyslogServerSettings {
            get {
                return this.syslogServerSettingsField;
            }
            set {
                this.syslogServerSettingsField = value;
            }
        }

        /// <remarks/>
        public bool LoginNameOnly {
            get {
                return this.loginNameOnlyField;
            }
            set {
                this.loginNameOnlyField = value;
            }
        }

        /// <remarks/>
        public bool PrePopDefaultName {
            get {
                return this.prePopDefaultNameField;
            }
            set {
                this.prePopDefaultNameField = value;
            }
        }

        /// <remarks/>
        public bool QuarantineEnabled {
            get {
                return this.quarantineEnabledField;
            }
            set {
                this.quarantineEnabledField = value;
            }
        }

        /// <remarks/>
        public int QuarantineResponseTimeoutSeconds {
            get {
                return this.quarantineResponseTimeoutSecondsField;
            }
            set {
                this.quarantineResponseTimeoutSecondsField = value;
            }
        }

        /// <remarks/>
        public string RestApiBaseUri {
            get {
                return this.restApiBaseUriField;
            }
            set {
                this.restApiBaseUriField = value;
            }
        }

        /// <remarks/>
        public int SessionTimeoutMinutes {
            get {
                return this.sessionTimeoutMinutesField;
            }
            set {
                this.sessionTimeoutMinutesField = value;
            }
        }

        /// <remarks/>
        public bool ShowStackTraces {
            get {
                return this.showStackTracesField;
            }
            set {
                this.showStackTracesField = value;
            }
        }

        /// <remarks/>
        public System.DateTime SyncStartDate {
            get {
                return this.syncStartDateField;
            }
            set {
                this.syncStartDateField = value;
            }
        }

        /// <remarks/>
        public long SyncIntervalInHours {
            get {
                return this.syncIntervalInHoursField;
            }
            set {
                this.syncIntervalInHoursField = value;
            }
        }

        /// <remarks/>
        public string SystemExternalAddress {
            get {
                return this.systemExternalAddressField;
            }
            set {
                this.systemExternalAddressField = value;
            }
        }

        /// <remarks/>
        public int TransferSessionTimeoutSeconds {
            get {
                return this.transferSessionTimeoutSecondsField;
            }
            set {
                this.transferSessionTimeoutSecondsField = value;
            }
        }

        /// <remarks/>
        public bool VerifyVcCertificates {
            get {
                return this.verifyVcCertificatesField;
            }
            set {
                this.verifyVcCertificatesField = value;
            }
        }

        /// <remarks/>
        public string VcTruststorePassword {
            get {
                return this.vcTruststorePasswordField;
            }
            set {
                this.vcTruststorePasswordField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] VcTruststoreContents {
            get {
                return this.vcTruststoreContentsField;
            }
            set {
                this.vcTruststoreContentsField = value;
            }
        }

        /// <remarks/>
        public string VcTruststoreType {
            get {
                return this.vcTruststoreTypeField;
            }
            set {
                this.vcTruststoreTypeField = value;
            }
        }
        
        /// <remarks/>
        public string VmrcVersion {
            get {
                return this.vmrcVersionField;
            }
            set {
                this.vmrcVersionField = value;
            }
        }

        /// <remarks/>
        public bool VerifyVsmCertificates {
            get {
                return this.verifyVsmCertificatesField;
            }
            set {
                this.verifyVsmCertificatesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerifyVsmCertificatesSpecified {
            get {
                return this.verifyVsmCertificatesFieldSpecified;
            }
            set {
                this.verifyVsmCertificatesFieldSpecified = value;
            }
        }
    }
}
namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    public class SyslogServerSettingsType {
        
        private string syslogServerIp1Field;
        
        private string syslogServerIp2Field;
        
        /// <remarks/>
        public string SyslogServerIp1 {
            get {
                return this.syslogServerIp1Field;
            }
            set {
                this.syslogServerIp1Field = value;
            }
        }
        
        /// <remarks/>
        public string SyslogServerIp2 {
            get {
                return this.syslogServerIp2Field;
            }
            set {
                this.syslogServerIp2Field = value;
            }
        }
    }
}
