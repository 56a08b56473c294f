/*
 * Represents one right, with its name and category, from a query result, and maps it to and from
 * QueryResultRightRecordType. Populating copies the base fields first, then the two strings, and
 * then calls AfterUpdateFromServer. GetSchemaObject builds a new schema object from these fields
 * plus the inherited Id, Type, Href, AnyAttr and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultRightRecord : QueryResultRecord
    {
        internal QueryResultRightRecord(QueryResultRightRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Copies the server values into this view before the constructor returns.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException for any other schema type. Both strings are
            // copied as they are, null included, because there is no Specified flag to check.
            QueryResultRightRecordType obj = (QueryResultRightRecordType)schemaObjectData;
            this._name = obj.name;
            this._category = obj.category;
            AfterUpdateFromServer();
        }

        public QueryResultRightRecord() : base()
        {
        }

        private string _name;

        public string Name
        {
            get
            {
                return _name; 
            } 
            set 
            { 
                _name = value; 
            }
        }
        
        private string _category;

        public string Category
        {
            get
            {
                return _category; 
            } 
            set 
            { 
                _category = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultRightRecordType obj = new QueryResultRightRecordType();
            
            obj.id = this.Id;
            obj.category = this.Category;
            obj.name = this.Name;
            obj.type = this.Type;
            obj.href = this.Href;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Links are converted one by one in index order. A null Link array leaves obj.Link
            // unset.
            if (this.Link != null)
            {
                obj.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    obj.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            return obj;
        }
    }

}
