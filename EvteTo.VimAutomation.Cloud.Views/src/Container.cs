/*
 * Views a paged container returned by the cloud REST API: its name, the current page number, the
 * page size and the total item count. Data arrives either through the internal constructor or
 * through UpdateViewData, which fetches the schema object by href and hands it to
 * PopulateFromSchemaObject. GetSchemaObject goes the other way, building a new schema object from
 * the current property values, type, href, links and extensions.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class Container : Resource { 
      private string _name;
      private Nullable<int> _page;
      private Nullable<int> _pageSize;
      private Nullable<long> _total;

      internal Container(EvteTo.VimAutomation.Cloud.Schema.ContainerType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ContainerType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ContainerType) schemaObjectData;

         _name = schemaObject.name;
         

         // Page, page size and total are copied only when their Specified flag is set. Otherwise
         // the nullable field keeps whatever it held, which is null on a new view.
         if (schemaObject.pageSpecified) {
            _page = schemaObject.page;
         }

         if (schemaObject.pageSizeSpecified) {
            _pageSize = schemaObject.pageSize;
         }

         

         

         if (schemaObject.totalSpecified) {
            _total = schemaObject.total;
         }

         AfterUpdateFromServer();
      }

      /// <summary>
      /// Sets up the view from an href and a client only; the container fields stay empty here.
      /// </summary>
      public Container(string href, CloudClient client) : base(href, client) {
      }

      public Container() {
      }


      // Name
      public string Name {
         get {
            return this._name;
         }
         set {
            this._name = value;
         }
      }


      // Page
      public Nullable<int> Page {
         get {
            return this._page;
         }
         set {
            this._page = value;
         }
      }


      // PageSize
      public Nullable<int> PageSize {
         get {
            return this._pageSize;
         }
         set {
            this._pageSize = value;
         }
      }


      

      


      // Total
      public Nullable<long> Total {
         get {
            return this._total;
         }
         set {
            this._total = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.ContainerType();
         // Each nullable property maps to a value plus its Specified flag. Total = 250 gives total
         // = 250 and totalSpecified = true, while a null Total sets only totalSpecified = false
         // and leaves total at 0.
         if (Total.HasValue) {
            result.total = (long) Total;
            result.totalSpecified = true;
         } else {
            result.totalSpecified = false;
         }

         if (Page.HasValue) {
            result.page = (int) Page;
            result.pageSpecified = true;
         } else {
            result.pageSpecified = false;
         }

         result.name = Name;

         if (PageSize.HasValue) {
            result.pageSize = (int) PageSize;
            result.pageSizeSpecified = true;
         } else {
            result.pageSizeSpecified = false;
         }

         result.type = Type;
         result.href = Href;
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         // Each link is converted with its own GetSchemaObject into a new array of the same
         // length. A null Link collection leaves result.Link unset.
         if (this.Link != null) {
            result.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int i=0; i < this.Link.Length; i++) {
                result.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
            }
         }

         return result;
      }

      public override void UpdateViewData()
      {
          EvteTo.VimAutomation.Cloud.Schema.ContainerType schemaObject;
          try
          {
              // Any failure in the GET is rethrown as the exception ExceptionUtil.ConvertException
              // builds for this client. The view is repopulated only when the fetch succeeds.
              schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.ContainerType>(GetHref());
          }
          catch(Exception ex)
          {
              throw ExceptionUtil.ConvertException(ex, Client);
          }
          PopulateFromSchemaObject(schemaObject, Client);
      }
      
   }
}
