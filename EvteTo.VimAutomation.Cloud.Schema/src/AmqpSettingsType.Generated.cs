namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("AmqpSettings", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class AmqpSettingsType : ResourceType {
        private string amqpHostField;
        private int amqpPortField;
        private string amqpUsernameField;
        private string amqpPasswordField;
        private string amqpExchangeField;
        private string amqpVHostField;
        private bool amqpUseSSLField;

        /// <remarks/>
        public string AmqpHost {
            get {
                return this.amqpHostField;
            }
            set {
                this.amqpHostField = value;
            }
        }

        /// <remarks/>
        public int AmqpPort {
            get {
                return this.amqpPortField;
            }
            set {
                this.amqpPortField = value;
            }
        }

        /// <remarks/>
        public string AmqpUsername {
            get {
                return this.amqpUsernameField;
            }
            set {
                this.amqpUsernameField = value;
            }
        }

        /// <remarks/>
        public string AmqpPassword {
            get {
                return this.amqpPasswordField;
            }
            set {
                this.amqpPasswordField = value;
            }
        }

        /// <remarks/>
        public string AmqpExchange {
            get {
                return this.amqpExchangeField;
            }
            set {
                this.amqpExchangeField = value;
            }
        }

        /// <remarks/>
        public string AmqpVHost {
            get {
                return this.amqpVHostField;
            }
            set {
                this.amqpVHostField = value;
            }
        }

        /// <remarks/>
        public bool AmqpUseSSL {
            get {
                return this.amqpUseSSLField;
            }
            set {
                this.amqpUseSSLField = value;
            }
        }
    }
}
