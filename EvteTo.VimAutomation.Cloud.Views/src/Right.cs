/*
 * Wraps a RightType schema object as a view entity that adds a category string to the inherited
 * entity fields. Data comes in through PopulateFromSchemaObject, called either by the internal
 * constructor or by UpdateViewData after it GETs the object at GetHref(). GetSchemaObject goes the
 * other way: it rebuilds a RightType from the current property values, including nested
 * extensions, links and tasks.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class Right : Entity  {
      
      private string _category;

      internal Right(RightType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Base fields are filled first, and the category is added on top of them.
      /// AfterUpdateFromServer runs last, after the whole view reflects the server copy.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RightType)schemaObjectData;
         _category = schemaObject.Category;
         AfterUpdateFromServer();
      }


      /// <summary>
      /// This constructor makes no PopulateFromSchemaObject call of its own. Category is filled
      /// only by the setter or by a later UpdateViewData.
      /// </summary>
      public Right(string href, CloudClient client)
            : base(href, client) {
      }


      public Right(){}


      public string Category{
         get {
            return _category;
         }
         set {
            _category = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new RightType();
         schemaObject.id = Id;
         schemaObject.name = Name;
         schemaObject.type = Type;
         schemaObject.href = Href;
         schemaObject.AnyAttr = AnyAttr;
         // Extensions and links are converted one element at a time. A null array stays null in
         // the schema object rather than becoming an empty one.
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
         schemaObject.Category = Category;
         return schemaObject;
      }


      public override void UpdateViewData() {
         RightType schemaObject;
         try {
            // A REST failure is converted by ExceptionUtil with the client and then rethrown.
            // PopulateFromSchemaObject is never reached in that case, so the view keeps its
            // previous values.
            schemaObject = Client.RestClient.GetForObject<RightType>(GetHref());
         } catch (Exception e) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
