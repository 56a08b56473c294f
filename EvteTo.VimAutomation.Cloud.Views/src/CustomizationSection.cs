/*
 * Represents the guest customization section of an OVF envelope as a view that can be read from
 * and written back to the server. PopulateFromSchemaObject copies href, type, the
 * customize-on-instantiate flag, links and raw XML elements out of a schema object.
 * GetSchemaObject rebuilds one, also carrying the inherited Required and Info values.
 * UpdateViewData refreshes the view with a GET, and UpdateServerData_Task sends its state with a
 * PUT. Both calls address GetHref.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class CustomizationSection : OvfEnvelopeSection , IOriginalHref{ 
      private string _href;
      private string _type;
      private bool _customizeOnInstantiate;
      private LinkCollection _link;
      private System.Xml.XmlElement[] _any;
      protected CloudClient _client;
      protected internal string _originalHref;

      internal CustomizationSection(EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType schemaObject, CloudClient client) : base(schemaObject, client) {
         // _client is assigned only after PopulateFromSchemaObject returns, so nothing in that
         // call can rely on it; the populate path gets the client as a parameter instead.
         PopulateFromSchemaObject(schemaObject, client);
         _client = client;
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType) schemaObjectData;

         _href = schemaObject.href;
         _type = schemaObject.type;
         _customizeOnInstantiate = schemaObject.CustomizeOnInstantiate;

         

         // Links are replaced only when the schema object has some. Each one is converted into its
         // own Link view at the same index, and a null list leaves the current collection as it
         // was.
         if (schemaObject.Link != null) {
            _link = (LinkCollection) new Link[schemaObject.Link.Length];
            for (int i = 0; i < schemaObject.Link.Length; i++) {
               _link[i] = ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
            }
         }
         // The raw XML elements array is shared by reference, not copied.
         _any = schemaObject.Any;
         AfterUpdateFromServer();
      }

      public CustomizationSection(string href, CloudClient client) : base(href, client) {
      }

      public CustomizationSection() {
      }


      // Href
      public string Href {
         get {
            return this._href;
         }
         set {
            this._href = value;
         }
      }


      // Type
      public string Type {
         get {
            return this._type;
         }
         set {
            this._type = value;
         }
      }


      // CustomizeOnInstantiate
      public bool CustomizeOnInstantiate {
         get {
            return this._customizeOnInstantiate;
         }
         set {
            this._customizeOnInstantiate = value;
         }
      }


      // Link
      public LinkCollection Link {
         get {
            return this._link;
         }
         set {
            this._link = value;
         }
      }


      // Any
      public System.Xml.XmlElement[] Any {
         get {
            return this._any;
         }
         set {
            this._any = value;
         }
      }


      // OriginalHref
      string IOriginalHref.OriginalHref {
         get {
            return this._originalHref;
         }
         set {
            this._originalHref = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType();
         result.type = Type;
         // Required and Info come from the base section and are written alongside this class's own
         // members.
         result.required = Required;
         result.href = Href;
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.Info != null) {
            result.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }

         result.CustomizeOnInstantiate = CustomizeOnInstantiate;

         if (this.Link != null) {
            result.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int i=0; i < this.Link.Length; i++) {
                result.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
            }
         }

         // Any is passed back as the same array, so elements edited on the view appear in the
         // schema object.
         result.Any = Any;

         return result;
      }

      public override void UpdateViewData()
      {
          EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType schemaObject;
          try
          {
              schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType>(GetHref());
          }
          catch (Exception ex)
          {
              throw ExceptionUtil.ConvertException(ex, Client);
          }
          PopulateFromSchemaObject(schemaObject, Client);
      }
      
      protected internal string GetHref()
      {            
          // Returns Href when it is set. When Href is null, it returns the href stored through the
          // IOriginalHref interface, which may also be null.
          return Href ?? ((IOriginalHref)this).OriginalHref;
      }

      /// <summary>
      /// Sends the current view as a PUT to GetHref and returns the server's task without waiting for
      /// it to finish.
      /// </summary>
      public Task UpdateServerData_Task()
      {
          var schemaObj = ((EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType)GetSchemaObject());
          // BeforeUpdateServerData receives the same schema object that the request callback
          // serializes, so any change it makes reaches the request body.
          BeforeUpdateServerData(schemaObj);
          // The request callback serializes the schema object with the client's message
          // converters. The extractor reads the response body back as a TaskType with those same
          // converters.
          var reqCallBack = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObj, typeof(EvteTo.VimAutomation.Cloud.Schema.CustomizationSectionType), Client.RestClient.MessageConverters);
          var respExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(Client.RestClient.MessageConverters);

          EvteTo.VimAutomation.Cloud.Schema.TaskType taskSchemaObject;
          try
          {
              // Uses GetHref, like UpdateViewData, so the PUT target falls back to the original
              // href when Href is null.
              taskSchemaObject = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(GetHref(), Spring.Http.HttpMethod.PUT, reqCallBack, respExtractor);
          }
          catch (Exception ex)
          {
              throw ExceptionUtil.ConvertException(ex, Client);
          }
          Task t = new Task(taskSchemaObject, Client);
          return t;
      }

      public void UpdateServerData()
      {
          var task = UpdateServerData_Task();
          // Blocks until the server task finishes. Any exception from the PUT is thrown before the
          // wait begins.
          task.Wait();
      }
    }
}
