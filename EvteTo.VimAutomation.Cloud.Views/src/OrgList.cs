/*
 * Holds a list of references to orgs, read from the server and convertible back to its schema
 * type. PopulateFromSchemaObject turns each schema reference into a Reference view through
 * SchemaConvertable. GetSchemaObject rebuilds the schema array from each reference's own
 * GetSchemaObject. UpdateViewData GETs the href and repopulates in place. The class has no method
 * that writes to the server.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using System;
   using System.Xml.Serialization;
   using System.Xml.Schema;
   
   /// <summary>
   /// The href constructor only stores the address, and the list stays null until UpdateViewData
   /// runs.
   /// </summary>
   public class OrgList : Resource
   {

      /// <summary>
      /// Holds one view per org entry, in server order. It is null when nothing has been loaded or
      /// when the server sent no list.
      /// </summary>
      private Reference[] _org;

      internal OrgList(EvteTo.VimAutomation.Cloud.Schema.OrgListType schemaObject, CloudClient client) : 
         base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.OrgListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgListType)schemaObjectData;
         				// A null Org array on the wire clears the previous list, so an
         				// empty result leaves no stale list. An empty array gives an empty list.
         				this._org = null;
         				// Each schema entry is converted separately into an array of the same
         				// length, so index i here matches index i in the reply.
         				if (schemaObject.Org != null) { 						this._org = new EvteTo.VimAutomation.Cloud.Views.Reference[schemaObject.Org.Length]; 						for (int i = 0; (i  < schemaObject.Org.Length); i = (i + 1)) { 							this._org[i] = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Reference>(schemaObject.Org[i], client);  						} 					}
AfterUpdateFromServer();
      }
      
      public OrgList(string href, CloudClient client) :
         base(href, client)
      {
      }

      public OrgList()
      {
      }

      public Reference[] Org
      {
            get { return this._org; }
         set { this._org = value; }
      }

      /// <summary>
      /// Builds a new schema object with type, href, extensions and links from the base. A null Org
      /// array is left out, while an empty array gives an empty schema array.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgListType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrgListType();
         ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).type = this.Type; ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).href = this.Href; ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr; if (this.VCloudExtension != null) { 						((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length]; for (int i = 0; (i  < this.VCloudExtension.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject());  						} 					} 					if (this.Link != null) { 						((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length]; for (int i = 0; (i  < this.Link.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());  						} 					} 					if (this.Org != null) { 						schemaObject.Org = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.Org.Length]; for (int i = 0; (i  < this.Org.Length); i = (i + 1)) { 							schemaObject.Org[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.Org[i].GetSchemaObject());  						} 					}
return schemaObject;

      }

      /// <summary>
      /// Fetches the list from GetHref with a GET, converts any error through ExceptionUtil, then
      /// replaces the whole Org array by repopulating.
      /// </summary>
      public override void UpdateViewData()
      {
         System.Uri uri = new System.Uri(this.GetHref());
         EvteTo.VimAutomation.Cloud.Schema.OrgListType loaded;
         try
         {
            loaded = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.OrgListType>(uri);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         this.PopulateFromSchemaObject(loaded, Client);
      }
   }
}
