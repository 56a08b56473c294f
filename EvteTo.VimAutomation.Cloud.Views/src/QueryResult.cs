/*
 * Views a query result page and converts it to and from QueryResultType. In addition to what the
 * Resource base carries, it keeps the query name, page and page size as strings. These are copied
 * unchanged, with no parsing or range check. GetSchemaObject rebuilds a new schema object from
 * these values plus the inherited type, href, extra attributes, extension elements and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QueryResult class implementation
    /// </summary>
    public class QueryResult : Resource
    {
        private string _name;
        /// <summary>
        /// Kept as text exactly as the schema gives it, so a value such as "25" is not turned into
        /// a number here, and a null stays null.
        /// </summary>
        private string _pageSize;
        private string _page;
       
        internal QueryResult(Schema.QueryResultType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.QueryResultType schemaObject = ( Schema.QueryResultType)(schemaObjectData);

            // These are plain copies with no Specified flags, so a missing value simply leaves the
            // field null.
            this._name = schemaObject.name;
            this._pageSize = schemaObject.pageSize;
            this._page = schemaObject.page;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Builds a view from an href and client only; the name and paging fields stay null until a
        /// schema object is applied.
        /// </summary>
        public QueryResult(string href, CloudClient client) : base(href, client)
        {
        }

        public QueryResult() : base()
        {
        }

        public string Name
        {
            get 
            { 
                return this._name;
            }
            set 
            { 
                this._name = value;
            }
        }
        
        public string PageSize
        {
            get 
            { 
                return this._pageSize;
            }
            set 
            { 
                this._pageSize = value;
            }
        }
        
        public string Page
        {
            get 
            { 
                return this._page;
            }
            set 
            { 
                this._page = value;
            }
        }
        
		 
        internal override object GetSchemaObject()
        {
             
            Schema.QueryResultType schemaObject = new Schema.QueryResultType();

            // The strings go back out unchanged, so a page read as "2" is written as "2".
            schemaObject.page = this.Page;
            schemaObject.name = this.Name;
            schemaObject.pageSize = this.PageSize;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Extensions and links each become new arrays of converted elements; a null array on
            // this view leaves the schema array null.
            if (this.VCloudExtension!=null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for(int i=0;i<schemaObject.VCloudExtension.Length;
                i++){
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link!=null)
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for(int i=0;i<schemaObject.Link.Length;
                i++){
                    schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}
