/*
 * Represents a session resource that holds user and org strings alongside the inherited resource
 * fields. UpdateViewData fetches a SessionType from GetHref() and repopulates the view.
 * GetSchemaObject builds a SessionType from the current values, and Delete issues a DELETE on
 * Href. REST failures in both calls are rethrown after conversion by
 * ExceptionUtil.ConvertException.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class Session : Resource  {
      
      private string _user;
      private string _org;

      internal Session(SessionType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (SessionType)schemaObjectData;
         _user = schemaObject.user;
         _org = schemaObject.org;
         AfterUpdateFromServer();
      }


      public Session(string href, CloudClient client)
            : base(href, client) {
      }


      public Session(){}


      public string User{
         get {
            return _user;
         }
         set {
            _user = value;
         }
      }


      public string Org{
         get {
            return _org;
         }
         set {
            _org = value;
         }
      }

      /// <summary>
      /// Unlike the entity views, this copies no id, name, description or tasks. The schema object
      /// gets org, type, user, href, extensions and links only.
      /// </summary>
      internal override Object GetSchemaObject() {
         var schemaObject = new SessionType();
         schemaObject.org = Org;
         schemaObject.type = Type;
         schemaObject.user = User;
         schemaObject.href = Href;
         schemaObject.AnyAttr = AnyAttr;
         if (VCloudExtension != null) {
            schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (int i = 0; i < VCloudExtension.Length; ++i) {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         if (Link != null) {
            schemaObject.Link = new LinkType[Link.Length];
            for (int i = 0; i < Link.Length; ++i) {
               schemaObject.Link[i] = (LinkType)Link[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }


      public override void UpdateViewData() {
         SessionType schemaObject;
         try {
            schemaObject = Client.RestClient.GetForObject<SessionType>(GetHref());
         } catch (Exception e) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
            public void Delete() {
         try {
            // Delete targets Href directly and leaves this view's fields untouched, so User and
            // Org stay readable after the session is removed.
            Client.RestClient.Delete(Href);
         } catch (Exception e ) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      
   }
}
