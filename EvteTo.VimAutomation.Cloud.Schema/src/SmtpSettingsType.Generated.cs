namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    public class SmtpSettingsType : ResourceType {
        private bool useAuthenticationField;
        private string smtpServerNameField;
        private int smtpServerPortField;
        private bool smtpServerPortFieldSpecified;
        private bool sslField;
        private bool sslFieldSpecified;
        private string userNameField;
        private string passwordField;

        /// <remarks/>
        public bool UseAuthentication {
            get {
                return this.useAuthenticationField;
            }
            set {
                this.useAuthenticationField = value;
            }
        }

        /// <remarks/>
        public string SmtpServerName {
            get {
                return this.smtpServerNameField;
            }
            set {
                this.smtpServerNameField = value;
            }
        }

        /// <remarks/>
        public int SmtpServerPort {
            get {
                return this.smtpServerPortField;
            }
            set {
                this.smtpServerPortField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmtpServerPortSpecified {
            get {
                return this.smtpServerPortFieldSpecified;
            }
            set {
                this.smtpServerPortFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool ssl {
            get {
                return this.sslField;
            }
            set {
                this.sslField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sslSpecified {
            get {
                return this.sslFieldSpecified;
            }
            set {
                this.sslFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }

        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
}
