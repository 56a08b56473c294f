namespace EvteTo.VimAutomation.Cloud.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    public class LdapGroupAttributesType : ResourceType {
        private string objectClassField;
        private string objectIdentifierField;
        private string groupNameField;
        private string membershipField;
        private string membershipIdentifierField;
        private string backLinkIdentifierField;

        /// <remarks/>
        public string ObjectClass {
            get {
                return this.objectClassField;
            }
            set {
                this.objectClassField = value;
            }
        }

        /// <remarks/>
        public string ObjectIdentifier {
            get {
                return this.objectIdentifierField;
            }
            set {
                this.objectIdentifierField = value;
            }
        }

        /// <remarks/>
        public string GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }

        /// <remarks/>
        public string Membership {
            get {
                return this.membershipField;
            }
            set {
                this.membershipField = value;
            }
        }

        /// <remarks/>
        public string MembershipIdentifier {
            get {
                return this.membershipIdentifierField;
            }
            set {
                this.membershipIdentifierField = value;
            }
        }

        /// <remarks/>
        public string BackLinkIdentifier {
            get {
                return this.backLinkIdentifierField;
            }
            set {
                this.backLinkIdentifierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    public class LdapUserAttributesType : ResourceType {
        private string objectClassField;
        private string objectIdentifierField;
        private string userNameField;
        private string emailField;
        private string fullNameField;
        private string givenNameField;
        private string surnameField;
        private string telephoneField;
        private string groupMembershipIdentifierField;
        private string groupBackLinkIdentifierField;

        /// <remarks/>
        public string ObjectClass {
            get {
                return this.objectClassField;
            }
            set {
                this.objectClassField = value;
            }
        }

        /// <remarks/>
        public string ObjectIdentifier {
            get {
                return this.objectIdentifierField;
            }
            set {
                this.objectIdentifierField = value;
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
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }

        /// <remarks/>
        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        /// <remarks/>
        public string Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
            }
        }

        /// <remarks/>
        public string Telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }

        /// <remarks/>
        public string GroupMembershipIdentifier {
            get {
                return this.groupMembershipIdentifierField;
            }
            set {
                this.groupMembershipIdentifierField = value;
            }
        }

        /// <remarks/>
        public string GroupBackLinkIdentifier {
            get {
                return this.groupBackLinkIdentifierField;
            }
            set {
                this.groupBackLinkIdentifierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("LdapSettings", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class LdapSettingsType : ResourceType {
        private string hostNameField;
        private int portField;
        private bool isSslField;
        private bool isSslAcceptAllField;
        private string realmField;
        private bool pagedSearchDisabledField;
        private int pageSizeField;
        private bool pageSizeFieldSpecified;
        private int maxResultsField;
        private bool maxResultsFieldSpecified;
        private int maxUserGroupsField;
        private bool maxUserGroupsFieldSpecified;
        private string searchBaseField;
        private string userNameField;
        private string passwordField;
        private string authenticationMechanismField;
        private string groupSearchBaseField;
        private bool isGroupSearchBaseEnabledField;
        private string connectorTypeField;
        private LdapUserAttributesType userAttributesField;
        private LdapGroupAttributesType groupAttributesField;

        /// <remarks/>
        public string HostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        /// <remarks/>
        public bool IsSsl {
            get {
                return this.isSslField;
            }
            set {
                this.isSslField = value;
            }
        }

        /// <remarks/>
        public bool IsSslAcceptAll {
            get {
                return this.isSslAcceptAllField;
            }
            set {
                this.isSslAcceptAllField = value;
            }
        }

        /// <remarks/>
        public string Realm {
            get {
                return this.realmField;
            }
            set {
                this.realmField = value;
            }
        }

        /// <remarks/>
        public bool PagedSearchDisabled {
            get {
                return this.pagedSearchDisabledField;
            }
            set {
                this.pagedSearchDisabledField = value;
            }
        }

        /// <remarks/>
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PageSizeSpecified {
            get {
                return this.pageSizeFieldSpecified;
            }
            set {
                this.pageSizeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int MaxResults {
            get {
                return this.maxResultsField;
            }
            set {
                this.maxResultsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified {
            get {
                return this.maxResultsFieldSpecified;
            }
            set {
                this.maxResultsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int MaxUserGroups {
            get {
                return this.maxUserGroupsField;
            }
            set {
                this.maxUserGroupsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxUserGroupsSpecified {
            get {
                return this.maxUserGroupsFieldSpecified;
            }
            set {
                this.maxUserGroupsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string SearchBase {
            get {
                return this.searchBaseField;
            }
            set {
                this.searchBaseField = value;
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

        /// <remarks/>
        public string AuthenticationMechanism {
            get {
                return this.authenticationMechanismField;
            }
            set {
                this.authenticationMechanismField = value;
            }
        }

        /// <remarks/>
        public string GroupSearchBase {
            get {
                return this.groupSearchBaseField;
            }
            set {
                this.groupSearchBaseField = value;
            }
        }

        /// <remarks/>
        public bool IsGroupSearchBaseEnabled {
            get {
                return this.isGroupSearchBaseEnabledField;
            }
            set {
                this.isGroupSearchBaseEnabledField = value;
            }
        }

        /// <remarks/>
        public string ConnectorType {
            get {
                return this.connectorTypeField;
            }
            set {
                this.connectorTypeField = value;
            }
        }

        /// <remarks/>
        public LdapUserAttributesType UserAttributes {
            get {
                return this.userAttributesField;
            }
            set {
                this.userAttributesField = value;
            }
        }

        /// <remarks/>
        public LdapGroupAttributesType GroupAttributes {
            get {
                return this.groupAttributesField;
            }
            set {
                this.groupAttributesField = value;
            }
        }
    }
}
