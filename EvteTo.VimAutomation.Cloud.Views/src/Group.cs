/*
 * Represents a group entity as a REST-backed view holding its name in source, its users list and a
 * role reference, and converts it to and from GroupType. UpdateViewData does a GET and repopulates
 * this instance. UpdateServerData sends the result of GetSchemaObject with a PUT and returns a new
 * Group built from the reply, and Delete sends an HTTP DELETE to Href. Each of these REST calls
 * rethrows the exception produced by ExceptionUtil.ConvertException.
 */
using System;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views {
   public  class Group : Entity {
      private string _nameInSource;
      private UsersList _usersList;
      private Reference _role;
      internal Group(EvteTo.VimAutomation.Cloud.Schema.GroupType schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.GroupType data = (EvteTo.VimAutomation.Cloud.Schema.GroupType)schemaObjectData;
         this._nameInSource = data.NameInSource;
         // UsersList and Role become view types with the same client, so GetSchemaObject can later
         // turn them back.
         this._usersList = SchemaConvertable.ConvertFromSchemaObject<UsersList>(data.UsersList, client);
         this._role = SchemaConvertable.ConvertFromSchemaObject<Reference>(data.Role, client);
         AfterUpdateFromServer();
      }
      /// <summary>
      /// Creates a group known only by its href. Its fields stay at their defaults until
      /// UpdateViewData loads them.
      /// </summary>
      public Group(string href, CloudClient client)
            : base(href, client) {
      }
      public Group() {
      }
      public string NameInSource {
         get { return _nameInSource; }
         set { this._nameInSource = value; }
      }
      public UsersList UsersList {
         get { return _usersList; }
         set { this._usersList = value; }
      }
      public Reference Role {
         get { return _role; }
         set { this._role = value; }
      }
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.GroupType obj = new EvteTo.VimAutomation.Cloud.Schema.GroupType();
         // The inherited identity and entity fields (id, name, type, href, Description, Tasks) are
         // copied first, so the schema object carries the whole entity and not only the group
         // fields.
         obj.id=Id;
         obj.name=Name;
         obj.type=Type;
         obj.href=Href;
         obj.AnyAttr=(XmlAttribute[])AnyAttr;
         if (VCloudExtension != null) {
            obj.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
            for (int i=0; i < VCloudExtension.Length; i++) {
               obj.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         if (Link != null) {
            obj.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
            for (int i =0; i < Link.Length; i++) {
               obj.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[i].GetSchemaObject();
            }
         }
         obj.Description=Description;
         if (Tasks != null) {
            obj.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)Tasks.GetSchemaObject();
         }
         obj.NameInSource=NameInSource;
         // UsersList and Role are included only when set. A null leaves the schema field at the
         // default of the new object.
         if (UsersList != null) {
            obj.UsersList = (EvteTo.VimAutomation.Cloud.Schema.UsersListType)UsersList.GetSchemaObject();
         }
         if (Role != null) {
            obj.Role = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Role.GetSchemaObject();
         }
    return obj;
}
      public override void UpdateViewData() {
      EvteTo.VimAutomation.Cloud.Schema.GroupType data;
      try {
         // A GET at GetHref(). On success this same instance is repopulated; on failure the
         // converted exception is thrown and the fields are untouched.
         data = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.GroupType>(GetHref());
      }
      catch (Exception ex) {
         throw ExceptionUtil.ConvertException(ex, Client);
      }
      PopulateFromSchemaObject(data, Client);
   }
      /// <summary>
      /// Deletes the group on the server at Href. This object itself is not changed, and any
      /// failure is rethrown after ConvertException.
      /// </summary>
      public void Delete() {
      try {
         Client.RestClient.Delete(Href);
      }
      catch (Exception ex) {
         throw ExceptionUtil.ConvertException(ex, Client);
      }
   }
      /// <summary>
      /// Sends the current state with a PUT to Href after the BeforeUpdateServerData hook, and
      /// returns a new Group built from the server reply. This instance keeps its own values.
      /// </summary>
      public Group UpdateServerData() {
      EvteTo.VimAutomation.Cloud.Schema.GroupType updatedObj = (EvteTo.VimAutomation.Cloud.Schema.GroupType)GetSchemaObject();

      BeforeUpdateServerData(updatedObj);
      HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(updatedObj, typeof(EvteTo.VimAutomation.Cloud.Schema.GroupType), Client.RestClient.MessageConverters);
      MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.GroupType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.GroupType>(Client.RestClient.MessageConverters);
      EvteTo.VimAutomation.Cloud.Schema.GroupType newObj;
      try {
         newObj = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.GroupType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
      }
      catch (Exception ex) {
         throw ExceptionUtil.ConvertException(ex, Client);
      }

      return new Group(newObj, Client);
   }
   }
}
