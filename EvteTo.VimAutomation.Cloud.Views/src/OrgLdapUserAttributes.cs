/*
 * Keeps an org's LDAP user-attribute settings as ten plain strings and copies them to and from the
 * generated OrgLdapUserAttributesType. The internal constructor hands the schema object to
 * PopulateFromSchemaObject. That method lets the base class fill its part, copies every string and
 * then calls AfterUpdateFromServer. GetSchemaObject goes the other way and builds a new schema
 * object from the extension data and the strings. This class has no href and no load or save
 * method, so it only travels inside whatever object holds it.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using System.Xml.Serialization;
   using System.Xml.Schema;
   
   /// <summary>
   /// Derives from VCloudExtensible rather than Resource, so GetSchemaObject copies only AnyAttr
   /// and VCloudExtension from the base part, with no type, href or links.
   /// </summary>
   public class OrgLdapUserAttributes : VCloudExtensible
   {

      /// <summary>
      /// Each field mirrors the same-named property of the schema type, and a null there is copied
      /// here as null.
      /// </summary>
      private string _objectClass;
      private string _objectIdentifier;
      private string _userName;
      private string _email;
      private string _fullName;
      private string _givenName;
      private string _surname;
      private string _telephone;
      private string _groupMembershipIdentifier;
      private string _groupBackLinkIdentifier;

      /// <summary>
      /// The base constructor runs before PopulateFromSchemaObject, so the inherited members are
      /// set up before the fields here are filled.
      /// </summary>
      internal OrgLdapUserAttributes(EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType schemaObject, CloudClient client) : 
         base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// schemaObjectData must be an OrgLdapUserAttributesType, or the cast below throws
      /// InvalidCastException after the base class has already been populated.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType)schemaObjectData;
         				// Plain strings need no Specified checks, because a missing value simply
         				// arrives as null and overwrites whatever the field held.
         				this._objectClass = schemaObject.ObjectClass; 					this._objectIdentifier = schemaObject.ObjectIdentifier; 					this._userName = schemaObject.UserName; 					this._email = schemaObject.Email; 					this._fullName = schemaObject.FullName; 					this._givenName = schemaObject.GivenName; 					this._surname = schemaObject.Surname; 					this._telephone = schemaObject.Telephone; 					this._groupMembershipIdentifier = schemaObject.GroupMembershipIdentifier; 					this._groupBackLinkIdentifier = schemaObject.GroupBackLinkIdentifier;
// Runs only after every field is assigned, so any hook on the base sees the finished object.
AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves every field null and sets no client, for building a value by hand before it is sent
      /// inside another object.
      /// </summary>
      public OrgLdapUserAttributes()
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
      
      public string UserName
      {
            get { return this._userName; }
         set { this._userName = value; }
      }
      
      public string Email
      {
            get { return this._email; }
         set { this._email = value; }
      }
      
      public string FullName
      {
            get { return this._fullName; }
         set { this._fullName = value; }
      }
      
      public string GivenName
      {
            get { return this._givenName; }
         set { this._givenName = value; }
      }
      
      public string Surname
      {
            get { return this._surname; }
         set { this._surname = value; }
      }
      
      public string Telephone
      {
            get { return this._telephone; }
         set { this._telephone = value; }
      }
      
      public string GroupMembershipIdentifier
      {
            get { return this._groupMembershipIdentifier; }
         set { this._groupMembershipIdentifier = value; }
      }
      
      public string GroupBackLinkIdentifier
      {
            get { return this._groupBackLinkIdentifier; }
         set { this._groupBackLinkIdentifier = value; }
      }

      /// <summary>
      /// Builds a fresh schema object on every call. Each extension is converted through its own
      /// GetSchemaObject into a new array of the same length, and a null VCloudExtension array
      /// stays null.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType();
         ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr; if (this.VCloudExtension != null) { 						((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length]; for (int i = 0; (i  < this.VCloudExtension.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject());  						} 					} 					schemaObject.ObjectClass = this.ObjectClass; 					schemaObject.ObjectIdentifier = this.ObjectIdentifier; 					schemaObject.UserName = this.UserName; 					schemaObject.Email = this.Email; 					schemaObject.FullName = this.FullName; 					schemaObject.GivenName = this.GivenName; 					schemaObject.Surname = this.Surname; 					schemaObject.Telephone = this.Telephone; 					schemaObject.GroupMembershipIdentifier = this.GroupMembershipIdentifier; 					schemaObject.GroupBackLinkIdentifier = this.GroupBackLinkIdentifier;
// Each string is copied as it stands, so a null field yields a null schema property.
return schemaObject;

      }
   }
}
