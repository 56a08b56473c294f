/*
 * Forms the shared base for query result records. It keeps href, id, type, extra XML attributes
 * and links, and stores the client used to build it. Derived records run this class's population
 * first and then read their own fields. GetHref resolves the href, preferring an href set on the
 * object and falling back to the original href held through IOriginalHref.
 */
using System;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QueryResultRecord class implementation
    /// </summary>
    public abstract class QueryResultRecord : SchemaConvertable, IOriginalHref
    {
        private string _href;
        private string _id;
        private string _type;
        private XmlAttributeCollection _anyAttr;
        /// <summary>
        /// Stays null when the schema record carries no links.
        /// </summary>
        private LinkCollection _link;
       
        /// <summary>Client object for making requests</summary>
        protected CloudClient _client;
       
        /// <summary>Original href retrieved from XML</summary>
        protected internal string _originalHref;
       
        internal QueryResultRecord(Schema.QueryResultRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
            // The client is stored only after population. Code run during
            // PopulateFromSchemaObject, including derived overrides, must therefore use the client
            // parameter rather than this field.
            this._client = client;
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.QueryResultRecordType schemaObject = ( Schema.QueryResultRecordType)(schemaObjectData);

            this._href = schemaObject.href;
            this._id = schemaObject.id;
            this._type = schemaObject.type;
            this._anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;
            if (schemaObject.Link!=null)
            {
                // The Link array is converted to a LinkCollection and then filled slot by slot, so
                // each link keeps its schema index.
                this._link = (LinkCollection)new Link[schemaObject.Link.Length];
                for(int i=0;i<schemaObject.Link.Length;
                i++){
                    // Each link is built with the same client that was passed in.
                    this._link[i] = SchemaConvertable.ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
                };
            }
            this.AfterUpdateFromServer();
        }

        public QueryResultRecord() : base()
        {
        }

        public string Href
        {
            get 
            { 
                return this._href;
            }
            set 
            { 
                this._href = value;
            }
        }
        
        public string Id
        {
            get 
            { 
                return this._id;
            }
            set 
            { 
                this._id = value;
            }
        }
        
        public string Type
        {
            get 
            { 
                return this._type;
            }
            set 
            { 
                this._type = value;
            }
        }
        
        public XmlAttributeCollection AnyAttr
        {
            get 
            { 
                return this._anyAttr;
            }
            set 
            { 
                this._anyAttr = value;
            }
        }
        
        public LinkCollection Link
        {
            get 
            { 
                return this._link;
            }
            set 
            { 
                this._link = value;
            }
        }
        
        /// <summary>
        /// As an explicit implementation, OriginalHref is reachable only through an IOriginalHref
        /// reference, as GetHref uses it.
        /// </summary>
        string IOriginalHref.OriginalHref {
            get{
                return this._originalHref;
            }
            set{
                this._originalHref = value;
            }
        }

        /// <summary>
        /// Retrieve this entities href, first check whether it has been explicitly set
        /// further up the object graph or use the original href retrieved from XML
        /// </summary>
        protected internal string GetHref()
        {
            // Only null falls through. Href = "a" returns "a"; Href = null with original "b"
            // returns "b"; both null returns null. An empty Href still wins over the original.
            return this.Href ?? ((IOriginalHref)this).OriginalHref;
        }
    }
}
