/*
 * Represents a role entity whose nested RightReferences lists its rights, and supports reading,
 * writing and deleting it at its href. UpdateViewData GETs a RoleType and repopulates the view.
 * GetSchemaObject turns the current properties back into a RoleType, and UpdateServerData PUTs
 * that object and wraps the server's reply in a new Role. Delete removes the resource at Href.
 * Every REST failure is passed through ExceptionUtil.ConvertException before it is rethrown.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class Role : Entity  {
      
      private RightReferences _rightReferences;

      internal Role(RoleType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RoleType)schemaObjectData;
         // The converted result is assigned to the field, so a refresh replaces the previous
         // RightReferences view instead of merging into it.
         _rightReferences = ConvertFromSchemaObject<RightReferences>(schemaObject.RightReferences, client);
         AfterUpdateFromServer();
      }


      public Role(string href, CloudClient client)
            : base(href, client) {
      }


      public Role(){}


      public RightReferences RightReferences{
         get {
            return _rightReferences;
         }
         set {
            _rightReferences = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new RoleType();
         schemaObject.id = Id;
         schemaObject.name = Name;
         schemaObject.type = Type;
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
         schemaObject.Description = Description;
         if (Tasks != null) {
            schemaObject.Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
         }
         // A null RightReferences leaves the schema field unset, so a Role built with the
         // parameterless constructor produces no rights list.
         if (RightReferences != null) {
            schemaObject.RightReferences = (RightReferencesType)RightReferences.GetSchemaObject();
         }
         return schemaObject;
      }


      public override void UpdateViewData() {
         RoleType schemaObject;
         try {
            schemaObject = Client.RestClient.GetForObject<RoleType>(GetHref());
         } catch (Exception e) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
            public void Delete() {
         try {
            // The view's own fields are not cleared after a successful delete.
            Client.RestClient.Delete(Href);
         } catch (Exception e ) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      
      public Role UpdateServerData() {
         // The PUT body is built from the current view properties. BeforeUpdateServerData receives
         // that same object before the request callback is created with it, so any change made to
         // the object is part of what is sent.
         RoleType schemaObject = (RoleType)GetSchemaObject();
         BeforeUpdateServerData(schemaObject);
         HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(RoleType), Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<RoleType> responseExtractor = new MessageConverterResponseExtractor<RoleType>(Client.RestClient.MessageConverters);
         RoleType result;
         try {
            // The response body is read back as a RoleType through the client's message
            // converters.
            result = Client.RestClient.Execute<RoleType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
         } catch (Exception e ) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         // The reply becomes a new Role and this instance is not refreshed. Callers that keep
         // using it will not see server-side changes until they call UpdateViewData.
         var ret = new Role(result, Client);
         return ret;
      }
   }
}
