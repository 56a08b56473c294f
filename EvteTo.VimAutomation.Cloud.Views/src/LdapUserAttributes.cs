/*
 * Holds ten string fields describing LDAP user attributes and converts them to and from
 * LdapUserAttributesType. PopulateFromSchemaObject copies every field from a received schema
 * object and then calls AfterUpdateFromServer. GetSchemaObject builds a new schema object from the
 * current properties. The class makes no server calls of its own; LdapSettings converts it as a
 * nested block in both directions.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class LdapUserAttributes : Resource
   {
      // Serialized fields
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


      # region Public Constructors

      /// <summary>
      /// Builds the view from a received schema object by running PopulateFromSchemaObject after
      /// the base constructor.
      /// </summary>
      internal LdapUserAttributes(LdapUserAttributesType schemaObject, CloudClient client) 
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      #endregion

      /// <summary>
      /// The argument must be an LdapUserAttributesType. All ten fields are replaced
      /// unconditionally, so a null in the schema object becomes null here. AfterUpdateFromServer
      /// runs only after every field is set.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // Cast to schema type for this object so we can extract field values
         LdapUserAttributesType schemaObject = (LdapUserAttributesType)schemaObjectData;

         _objectClass = schemaObject.ObjectClass;
         _objectIdentifier = schemaObject.ObjectIdentifier;
         _userName = schemaObject.UserName;
         _email = schemaObject.Email;
         _fullName = schemaObject.FullName;
         _givenName = schemaObject.GivenName;
         _surname = schemaObject.Surname;
         _telephone = schemaObject.Telephone;
         _groupMembershipIdentifier = schemaObject.GroupMembershipIdentifier;
         _groupBackLinkIdentifier = schemaObject.GroupBackLinkIdentifier;


         AfterUpdateFromServer();
      }
      #region Constructors

      /// <summary>
      /// Creates a view from an address and client without reading anything; all fields stay null
      /// until populated.
      /// </summary>
      public LdapUserAttributes(string href, CloudClient client)
         : base(href, client)
      {
      }

      public LdapUserAttributes() : base() { }

      #endregion


      #region Serialized Properties

       public string ObjectClass { get { return _objectClass; } set { _objectClass = value; } }
       public string ObjectIdentifier { get { return _objectIdentifier; } set { _objectIdentifier = value; } }
       public string UserName { get { return _userName; } set { _userName = value; } }
       public string Email { get { return _email; } set { _email = value; } }
       public string FullName { get { return _fullName; } set { _fullName = value; } }
       public string GivenName { get { return _givenName; } set { _givenName = value; } }
       public string Surname { get { return _surname; } set { _surname = value; } }
       public string Telephone { get { return _telephone; } set { _telephone = value; } }
       public string GroupMembershipIdentifier { get { return _groupMembershipIdentifier; } set { _groupMembershipIdentifier = value; } }
       public string GroupBackLinkIdentifier { get { return _groupBackLinkIdentifier; } set { _groupBackLinkIdentifier = value; } }

      #endregion

      #region Internal/Private Methods

      /// <summary>
      /// Creates a new schema object from the current state. Shared resource data is copied first,
      /// with each extension and link converted by its own GetSchemaObject. Then all ten strings
      /// are copied as they are, nulls included.
      /// </summary>
      internal override Object GetSchemaObject()
      {
         LdapUserAttributesType schemaObject = new LdapUserAttributesType();

         // Set the ivars
         schemaObject.type = base.Type;
         schemaObject.href = base.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])base.AnyAttr;
         // A null array leaves the schema array unset; otherwise a schema array of the same length
         // is filled element by element.
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         schemaObject.ObjectClass = this.ObjectClass;
         schemaObject.ObjectIdentifier = this.ObjectIdentifier;
         schemaObject.UserName = this.UserName;
         schemaObject.Email = this.Email;
         schemaObject.FullName = this.FullName;
         schemaObject.GivenName = this.GivenName;
         schemaObject.Surname = this.Surname;
         schemaObject.Telephone = this.Telephone;
         schemaObject.GroupMembershipIdentifier = this.GroupMembershipIdentifier;
         schemaObject.GroupBackLinkIdentifier = this.GroupBackLinkIdentifier;

         return schemaObject;
      }

      #endregion
   }
}
