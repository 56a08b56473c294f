/*
 * Points at a server entity through an href, id, type and name, and can fetch the full view it
 * points to. Instances built from a schema ReferenceType keep the CloudClient, which GetCIView
 * needs. The public constructors leave the client null. IOriginalHref stores a second href that
 * GetHref falls back to when Href is null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Resources;

namespace EvteTo.VimAutomation.Cloud.Views {
   
   public class Reference : VCloudExtensible , IOriginalHref {
      
      private string       _href;
      
      private string       _id;
      
      private string       _type;
      
      private string       _name;
      protected CloudClient _client;
      protected internal string _originalHref;

      /// <summary>
      /// Accepts only absolute, well-formed URIs; a relative path such as "x/y" throws
      /// InvalidOperationException.
      /// </summary>
      public Reference(string href) : base() {
         if (!Uri.IsWellFormedUriString(href, UriKind.Absolute)) {
            throw new InvalidOperationException(string.Format(Strings.Views_Reference_Ctor_InvalidHrefFormat, href));
         }
         this._href = href;
      }

        /// <summary>
        /// Uses the href when it is present and falls back to the id only when the href is null or
        /// empty. If both are empty, it throws before the client is used.
        /// </summary>
        public SchemaConvertable GetCIView() {
         if (String.IsNullOrEmpty(this._href) && String.IsNullOrEmpty(this._id)) {
            throw new InvalidOperationException(Strings.Views_Reference_GetView_EmptyHref);
         }
         SchemaConvertable ciView = null;
         if (!String.IsNullOrEmpty(this._href)) {
            ciView = _client.GetView(this._href);
         } else {
            ciView = _client.GetView(this._id, (CIViewLevel?)null);
         }
         return ciView;
      }

      /// <summary>
      /// The client is stored after population, so PopulateFromSchemaObject cannot rely on _client
      /// while this constructor runs.
      /// </summary>
      internal Reference(EvteTo.VimAutomation.Cloud.Schema.ReferenceType schemaObject, CloudClient client)
         : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
         _client = client;
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ReferenceType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)schemaObjectData;
         // All four fields are overwritten, nulls included, so a refresh clears any value the
         // server leaves out.
         this._href = schemaObject.href;
         this._id = schemaObject.id;
         this._type = schemaObject.type;
         this._name = schemaObject.name;
         AfterUpdateFromServer();
      }

      public Reference() : base() {
      }


      public string Href {
         get { return this._href;  }
         set { this._href = value; }
      }
      
      public string Id {
         get { return this._id;  }
         set { this._id = value; }
      }
      
      public string Type {
         get { return this._type;  }
         set { this._type = value; }
      }
      
      public string Name {
         get { return this._name;  }
         set { this._name = value; }
      }

      string IOriginalHref.OriginalHref {
         get { return this._originalHref; }
         set { this._originalHref = value; }
      }

      /// <summary>
      /// Builds a new ReferenceType from the current properties and converts extensions one at a
      /// time through their own GetSchemaObject.
      /// </summary>
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.ReferenceType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType();
         schemaObject.id = this.Id;
         schemaObject.name = this.Name;
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null) {
             schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
             for (int vCloudExtensionCount = 0; vCloudExtensionCount < this.VCloudExtension.Length; vCloudExtensionCount++) {
                schemaObject.VCloudExtension[vCloudExtensionCount] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[vCloudExtensionCount].GetSchemaObject();
             }
         }
         return schemaObject;
      }
      
      /// <summary>
      /// Falls back only when Href is null; an empty Href is returned as is.
      /// </summary>
      protected internal string GetHref() {
         return this.Href ?? ((IOriginalHref)this).OriginalHref;
      }
   }
}
