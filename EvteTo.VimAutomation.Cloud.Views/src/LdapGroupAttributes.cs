/*
 * Holds group-related LDAP settings as six plain strings: object class, object identifier, group
 * name, membership, membership identifier and back-link identifier. As a Resource it also carries
 * a type, an href and links. GetSchemaObject copies these, the extensions and the six strings into
 * a new LdapGroupAttributesType. PopulateFromSchemaObject fills the strings after the Resource
 * part has been read.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class LdapGroupAttributes : Resource
    {
        string _objectClass;

        string _objectIdentifier;

        string _groupName;

        string _membership;

        string _membershipIdentifier;

        string _backLinkIdentifier;
        
        internal LdapGroupAttributes(LdapGroupAttributesType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Expects an LdapGroupAttributesType, and other objects throw InvalidCastException. Null
        /// strings in the schema stay null here.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            LdapGroupAttributesType schemaObject = (LdapGroupAttributesType)schemaObjectData;

            this._objectClass = schemaObject.ObjectClass;

            this._objectIdentifier = schemaObject.ObjectIdentifier;

            this._groupName = schemaObject.GroupName;

            this._membership = schemaObject.Membership;

            this._membershipIdentifier = schemaObject.MembershipIdentifier;

            this._backLinkIdentifier = schemaObject.BackLinkIdentifier;
             
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Passes the href and client to Resource and sets none of the six strings, which stay null
        /// until the object is populated.
        /// </summary>
        public LdapGroupAttributes(string href, CloudClient client) : base(href, client)
        {
        }
        
        /// <summary>
        /// Gives an object with every field null, to be filled through the setters before
        /// GetSchemaObject is called.
        /// </summary>
        public LdapGroupAttributes()
        {
        }

        public string ObjectClass
        {
            get { return this._objectClass; }
            set { this._objectClass = value; }
        }

        public string ObjectIdentifier
        {
            get { return this._objectIdentifier; }
            set { this._objectIdentifier = value; }
        }

        public string GroupName
        {
            get { return this._groupName; }
            set { this._groupName = value; }
        }

        public string Membership
        {
            get { return this._membership; }
            set { this._membership = value; }
        }

        public string MembershipIdentifier
        {
            get { return this._membershipIdentifier; }
            set { this._membershipIdentifier = value; }
        }

        public string BackLinkIdentifier
        {
            get { return this._backLinkIdentifier; }
            set { this._backLinkIdentifier = value; }
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            LdapGroupAttributesType schemaObject = new LdapGroupAttributesType();
            // The schema's type and href are lower-case members, filled from the Resource
            // properties Type and Href.
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            // Links are converted one by one through each element's GetSchemaObject, so a null
            // element throws NullReferenceException. A null Link array leaves the schema's links
            // unset.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++) schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
            // The six strings are copied as they are, with no check on content or null.
            schemaObject.ObjectClass = this.ObjectClass;
            schemaObject.ObjectIdentifier = this.ObjectIdentifier;
            schemaObject.GroupName = this.GroupName;
            schemaObject.Membership = this.Membership;
            schemaObject.MembershipIdentifier = this.MembershipIdentifier;
            schemaObject.BackLinkIdentifier = this.BackLinkIdentifier;
            return (object)schemaObject;
        }
    }
}
