using System;

using System.Xml;
using System.Runtime.CompilerServices;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Represents a sections list for this object
   /// </summary>
   /// <seealso cref="EvteTo.VimAutomation.Cloud.Views.Entity">Entity</seealso>
   public class ProductSectionList : Resource
   {
      /// <summary>
      /// Stays null when the server sends no product sections; an empty array only comes from the
      /// server sending an empty list.
      /// </summary>
      private OvfProductSection[] _productSection;


      /// <summary>
      /// Constructor for the ProductSectionList class.  Meant for internal use only.
      /// </summary>
      /// <param name="ProductSectionList">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal ProductSectionList(EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType schemaObject, CloudClient client)
         : base((EvteTo.VimAutomation.Cloud.Schema.ResourceType)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The base constructor fills the resource fields, and this call then converts the section
         // array.
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// View representing the attributes of the vCloud object
      /// </summary>
      /// <param name="schemaObjectData">This is the schema XML data</param>
      /// <param name="client">This is the client object that communicates with vCloud to execute operations</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType)schemaObjectData;
         // When the server list is missing, the local array is not cleared, so sections from an
         // earlier load stay in place.
         if (schemaObject.ProductSection != null)
         {
            // A new array replaces the old one on each refresh, so references that callers hold to
            // the previous array no longer follow the object.
            this._productSection = new OvfProductSection[schemaObject.ProductSection.Length];
            for (int i = 0; i < schemaObject.ProductSection.Length; i++)
            {
               this._productSection[i] = SchemaConvertable.ConvertFromSchemaObject<OvfProductSection>(schemaObject.ProductSection[i], client);
            }
         }
         // Runs after every section is converted, so observers see the full list.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public ProductSectionList(string href, CloudClient client)
         : base(href, client)
      {
         return;
      }

      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public ProductSectionList()
      {
         return;
      }

      /// <summary>
      /// Represents a product sections list for this object. Product sections contain metadata about the software or content contained in the virtual appliance, including product name and version information.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public OvfProductSection[] ProductSection
      {
         set
         {
            this._productSection = value;
            return;
         }
         get
         {
            return this._productSection;
         }
      }

      /// <summary>
      /// Only the resource fields and the sections are written out; this type has no id, name or
      /// status to send.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType();
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         // The direct cast needs the base AnyAttr value to be an XmlAttribute array or null.
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
            }
         }
         // Each section is converted in its original order, and the server receives the sections
         // in that order.
         if (this.ProductSection != null)
         {
            schemaObject.ProductSection = new EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type[this.ProductSection.Length];
            for (int i = 0; i < this.ProductSection.Length; i++)
            {
               schemaObject.ProductSection[i] = (EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type)this.ProductSection[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Gets the view data from the server and represents it just like the view. 
      /// </summary>
      /// <returns>void</returns>
      /// <example>If you want to clear changes you have made locally you can just call this to get 
      /// the current state of the object from the vCloud server.
      /// </example>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public override void UpdateViewData()
      {
         // Stays null if the GET throws; the converted exception is then rethrown, so the populate
         // step never runs with null.
         EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType schemaObjectData = null;
         try
         {
            // GetHref is used instead of Href directly, so the location of this view may be worked
            // out rather than taken as stored.
            schemaObjectData = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType>(this.GetHref(), new object[0]);
         }
         catch (Exception e)
         {
             // Library and HTTP failures are wrapped through the client, so callers get the
             // exceptions of this package instead of raw REST errors.
             throw ExceptionUtil.ConvertException(e, Client);
         }
         // This overwrites all local edits with the state held on the server.
         this.PopulateFromSchemaObject(schemaObjectData, this.Client);
         return;
      }
      
      /// <summary>
      /// Updates the current object state at the server with the current local object data.
      /// </summary>
      /// <returns>a task object that can be used to monitor the progress of the vCloud operation.</returns>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public Task UpdateServerData_Task()
      {
         // The object is converted before the hook runs, so BeforeUpdateServerData gets the exact
         // payload that will be sent.
         EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType)this.GetSchemaObject();
         this.BeforeUpdateServerData(schemaObject);
         // The request is written as a ProductSectionListType body, and the response is read as a
         // task instead of as the updated list.
         Spring.Rest.Client.Support.HttpEntityRequestCallback request = new Spring.Rest.Client.Support.HttpEntityRequestCallback((object)schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.ProductSectionListType), this.Client.RestClient.MessageConverters);
         Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> extractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);
         EvteTo.VimAutomation.Cloud.Schema.TaskType result = default(EvteTo.VimAutomation.Cloud.Schema.TaskType);
         try
         {
            // A PUT to Href replaces the whole section list on the server with the local copy.
            result = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, Spring.Http.HttpMethod.PUT, (Spring.Rest.Client.IRequestCallback)request, (Spring.Rest.Client.IResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>)extractor, new object[0]);
         }
         catch (Exception e)
         {
             throw ExceptionUtil.ConvertException(e, Client);
         }
         // The server returns a task, and the change is applied only when that task completes.
         Task task = new Task(result, Client);
         return task;
      }
      /// <summary>
      /// Updates the current object state at the server with the current local object data.
      /// </summary>
      /// <returns>No return value is expected after execution.</returns>
      /// <exception cref="System.Exception">If there is some other error</exception>
      /// <example>
      /// When you don't need to possibility to monitor operation progress, use this operation. It internally waits until the operation is finished and then returns.
      /// </example>
      public void UpdateServerData()
      {
         Task task = this.UpdateServerData_Task();         
         // Blocks until the server task finishes, so when this returns the update has been applied
         // or has failed.
         task.Wait();
      }
   }
}
