/*
 * Represents one resource pool row of a query result and converts it in both directions with
 * QueryResultResourcePoolRecordType. PopulateFromSchemaObject lets the base record copy its shared
 * fields, then copies the pool's own strings and the optional deleted flag, and ends with
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object from the same fields, plus the
 * inherited Id, Type, Href, AnyAttr and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultResourcePoolRecord : QueryResultRecord
    {
        internal QueryResultResourcePoolRecord(QueryResultResourcePoolRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Fills the pool fields from server data before the constructor returns. The
            // parameterless constructor below leaves them all null.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultResourcePoolRecordType obj = (QueryResultResourcePoolRecordType)schemaObjectData;
            this._name = obj.name;
            this._moref = obj.moref;
            // isDeleted is copied only when the server marked it as specified. Otherwise
            // _isDeleted keeps its previous value, which is null on a new object, so null reads as
            // "not reported" rather than false.
            if (obj.isDeletedSpecified) { this._isDeleted = obj.isDeleted; }
            this._vc = obj.vc;
            this._vcName = obj.vcName;
            AfterUpdateFromServer();
        }

        public QueryResultResourcePoolRecord() : base()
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
        
        private string _moref;

        public string Moref
        {
            get
            {
                return _moref; 
            } 
            set 
            { 
                _moref = value; 
            }
        }
        
        /// <summary>
        /// Nullable so that a value the server did not send stays distinct from false.
        /// </summary>
        private bool? _isDeleted;

        public bool? IsDeleted
        {
            get
            {
                return _isDeleted; 
            } 
            set 
            { 
                _isDeleted = value; 
            }
        }
        
        private string _vc;

        public string Vc
        {
            get
            {
                return _vc; 
            } 
            set 
            { 
                _vc = value; 
            }
        }
        
        private string _vcName;

        public string VcName
        {
            get
            {
                return _vcName; 
            } 
            set 
            { 
                _vcName = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultResourcePoolRecordType obj = new QueryResultResourcePoolRecordType();
            
            obj.vcName = this.VcName;
            obj.moref = this.Moref;
            obj.id = this.Id;
            obj.name = this.Name;
            obj.vc = this.Vc;
            // A null IsDeleted only clears isDeletedSpecified, which marks the schema value as
            // absent. True or false sets both the value and the flag, so false is sent as a real
            // false.
            if (this.IsDeleted != null) { obj.isDeleted = IsDeleted.Value; obj.isDeletedSpecified = true; } else { obj.isDeletedSpecified = false; }
            obj.type = this.Type;
            obj.href = this.Href;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Each link converts itself, in order. With no links, obj.Link is left unset.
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
