namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("BrandingSettings", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class BrandingSettingsType : ResourceType {
        
        private string companyNameField;
        private string themeField;
        private string aboutCompanyUrlField;
        private string supportUrlField;
        private string signUpUrlField;
        private string forgotUserNameOrPasswordURLField;

        /// <remarks/>
        public System.String CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }

        /// <remarks/>
        public System.String Theme {
            get {
                return this.themeField;
            }
            set {
                this.themeField = value;
            }
        }

        /// <remarks/>
        public System.String AboutCompanyUrl {
            get {
                return this.aboutCompanyUrlField;
            }
            set {
                this.aboutCompanyUrlField = value;
            }
        }

        /// <remarks/>
        public System.String SupportUrl {
            get {
                return this.supportUrlField;
            }
            set {
                this.supportUrlField = value;
            }
        }

        /// <remarks/>
        public System.String SignUpUrl {
            get {
                return this.signUpUrlField;
            }
            set {
                this.signUpUrlField = value;
            }
        }

        /// <remarks/>
        public System.String ForgotUserNameOrPasswordURL {
            get {
                return this.forgotUserNameOrPasswordURLField;
            }
            set {
                this.forgotUserNameOrPasswordURLField = value;
            }
        }
    }
}
