/*
 * Views a query list and converts it back to the schema QueryListType. Population reads nothing
 * beyond what the Container base reads. GetSchemaObject collects the inherited name, paging, href,
 * type, link and extension values into a new QueryListType. Each nullable paging number becomes a
 * value plus its Specified flag.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QueryList class implementation
    /// </summary>
    public class QueryList : Container
    {
       
        internal QueryList(Schema.QueryListType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.QueryListType schemaObject = ( Schema.QueryListType)(schemaObjectData);

            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a view that knows only its href and client; nothing is read from a schema object
        /// here.
        /// </summary>
        public QueryList(string href, CloudClient client) : base(href, client)
        {
        }

        public QueryList() : base()
        {
        }

		 
        internal override object GetSchemaObject()
        {
             
            Schema.QueryListType schemaObject = new Schema.QueryListType();

            schemaObject.name = this.Name;
            // Example: PageSize = 25 writes pageSize = 25 with pageSizeSpecified = true. PageSize
            // = null sets the flag to false, so the value is treated as absent. Page and Total
            // follow the same rule.
            if(this.PageSize != null) {
                schemaObject.pageSize = this.PageSize.Value;
                schemaObject.pageSizeSpecified = true;
            }
            else{
                schemaObject.pageSizeSpecified = false;
            }
            if(this.Page != null) {
                schemaObject.page = this.Page.Value;
                schemaObject.pageSpecified = true;
            }
            else{
                schemaObject.pageSpecified = false;
            }
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.href = this.Href;
            if(this.Total != null) {
                schemaObject.total = this.Total.Value;
                schemaObject.totalSpecified = true;
            }
            else{
                schemaObject.totalSpecified = false;
            }
            schemaObject.type = this.Type;
            // Each link is converted by its own GetSchemaObject and cast to LinkType; a null Link
            // leaves the schema array null.
            if (this.Link!=null)
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for(int i=0;i<schemaObject.Link.Length;
                i++){
                    schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
                }
            }
            if (this.VCloudExtension!=null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for(int i=0;i<schemaObject.VCloudExtension.Length;
                i++){
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}
