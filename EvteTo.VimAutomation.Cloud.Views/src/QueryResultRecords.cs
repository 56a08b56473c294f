/*
 * Holds a page of query results as an array of record view objects and converts it in both
 * directions with its schema counterpart. The internal constructor passes the schema object to
 * PopulateFromSchemaObject. That method lets the base class copy its own fields first, then turns
 * each schema record into a view record, and calls AfterUpdateFromServer last. GetSchemaObject
 * goes the other way: it builds a new QueryResultRecordsType from the paging values, name, type,
 * href, extensions, links and records, and asks each nested view for its own schema object.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultRecords : Container
    {
        internal QueryResultRecords(QueryResultRecordsType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Runs the conversion below, so an object built from server data has its records
            // filled before the constructor returns.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base fields are copied first. The cast that follows throws InvalidCastException
            // if it is handed any type other than QueryResultRecordsType.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultRecordsType obj = (QueryResultRecordsType)schemaObjectData;
            // When the schema object carries no records, _record keeps whatever it held before,
            // which is null on a newly built object.
            if (obj.Record != null)
            {
                this._record = new QueryResultRecord[obj.Record.Length];
                for (int i = 0; i < obj.Record.Length; i++)
                {
                    // The loop keeps index order, so Record[i] is the view of obj.Record[i].
                    this._record[i] = SchemaConvertable.ConvertFromSchemaObject<QueryResultRecord>(obj.Record[i], client);
                }
            }
            // Called only after every field is copied, so it sees the complete object.
            AfterUpdateFromServer();
        }

        public QueryResultRecords(string href, CloudClient client) : base(href, client)
        {
        }

        public QueryResultRecords() : base()
        {
        }

        private QueryResultRecord[] _record;

        public QueryResultRecord[] Record
        {
            get
            {
                return _record; 
            } 
            set 
            { 
                _record = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultRecordsType obj = new QueryResultRecordsType();
            
            // Each nullable paging value becomes a value plus a Specified flag. For example, Total
            // 40 gives total 40 and totalSpecified true, while a null Total only sets
            // totalSpecified false and leaves total untouched.
            if (this.Total != null) { obj.total = Total.Value; obj.totalSpecified = true; } else { obj.totalSpecified = false; }
            if (this.Page != null) { obj.page = Page.Value; obj.pageSpecified = true; } else { obj.pageSpecified = false; }
            obj.name = this.Name;
            if (this.PageSize != null) { obj.pageSize = PageSize.Value; obj.pageSizeSpecified = true; } else { obj.pageSizeSpecified = false; }
            obj.type = this.Type;
            obj.href = this.Href;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Nested views convert themselves. A null array on the view leaves the schema array
            // unset rather than making it empty.
            if (this.VCloudExtension != null)
            {
                obj.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    obj.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                obj.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    obj.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            if (this.Record != null)
            {
                obj.Record = new QueryResultRecordType[this.Record.Length];
                for (int i = 0;i < this.Record.Length;i++)
                {
                    obj.Record[i] = (QueryResultRecordType)this.Record[i].GetSchemaObject();
                }
            }
            return obj;
        }
    }

}
