/*
 * Represents one role from a query result, with its name and optional read-only flag, and maps it
 * to and from QueryResultRoleRecordType. Populating runs the base copy first, then this class's
 * fields, then AfterUpdateFromServer. GetSchemaObject rebuilds a new schema object from these
 * fields and the inherited Id, Type, Href, AnyAttr and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultRoleRecord : QueryResultRecord
    {
        internal QueryResultRoleRecord(QueryResultRoleRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultRoleRecordType obj = (QueryResultRoleRecordType)schemaObjectData;
            this._name = obj.name;
            // isReadOnly counts only when isReadOnlySpecified is set. Otherwise the field keeps
            // its prior value, which is null on a new object.
            if (obj.isReadOnlySpecified) { this._isReadOnly = obj.isReadOnly; }
            AfterUpdateFromServer();
        }

        public QueryResultRoleRecord() : base()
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
        
        /// <summary>
        /// Null means the server did not report the flag, which is not the same as false.
        /// </summary>
        private bool? _isReadOnly;

        public bool? IsReadOnly
        {
            get
            {
                return _isReadOnly; 
            } 
            set 
            { 
                _isReadOnly = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultRoleRecordType obj = new QueryResultRoleRecordType();
            
            obj.id = this.Id;
            obj.name = this.Name;
            // For example, IsReadOnly true gives isReadOnly true with isReadOnlySpecified true. A
            // null IsReadOnly only clears the flag, leaving isReadOnly untouched.
            if (this.IsReadOnly != null) { obj.isReadOnly = IsReadOnly.Value; obj.isReadOnlySpecified = true; } else { obj.isReadOnlySpecified = false; }
            obj.type = this.Type;
            obj.href = this.Href;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Each link view supplies its own LinkType, in index order. Without links, obj.Link is
            // left unset.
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
