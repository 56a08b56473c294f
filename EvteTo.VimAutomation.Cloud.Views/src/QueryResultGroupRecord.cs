/*
 * Wraps one group row of a query result, moving its name, role name and optional read-only flag
 * between a QueryResultGroupRecordType and plain properties. PopulateFromSchemaObject fills the
 * fields after the base class and then calls AfterUpdateFromServer; GetSchemaObject builds a new
 * schema object from the current values and the inherited members.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;
    using System.Xml;
    using Spring.Rest.Client;
    
    
    public class QueryResultGroupRecord : QueryResultRecord {
        private string _name;
        
        private string _roleName;
        
        private System.Nullable<bool> _isReadOnly;
        
        internal QueryResultGroupRecord(QueryResultGroupRecordType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Throws InvalidCastException if handed anything but a QueryResultGroupRecordType; the
        /// base members are filled first.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultGroupRecordType schemaData = ((QueryResultGroupRecordType)(schemaObjectData));
            this._name = schemaData.name;
            this._roleName = schemaData.roleName;
            // Without isReadOnlySpecified the field keeps its current value, null on a new record,
            // so an absent flag is not read as false.
            if (schemaData.isReadOnlySpecified) {
                this._isReadOnly = new System.Nullable<bool>(schemaData.isReadOnly);
            }
            this.AfterUpdateFromServer();
        }

        public QueryResultGroupRecord() {
        }
        
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public string RoleName {
            get {
                return this._roleName;
            }
            set {
                this._roleName = value;
            }
        }
        
        public System.Nullable<bool> IsReadOnly {
            get {
                return this._isReadOnly;
            }
            set {
                this._isReadOnly = value;
            }
        }
        
        /// <summary>
        /// A null IsReadOnly sets isReadOnlySpecified false; true or false sets the flag and copies
        /// the value.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultGroupRecordType toReturn = new QueryResultGroupRecordType();
            toReturn.id = this.Id;
            toReturn.name = this.Name;
            if (this.IsReadOnly.HasValue) {
                toReturn.isReadOnly = this.IsReadOnly.Value;
                toReturn.isReadOnlySpecified = true;
            }
            else {
                toReturn.isReadOnlySpecified = false;
            }
            toReturn.roleName = this.RoleName;
            toReturn.type = this.Type;
            toReturn.href = this.Href;
            toReturn.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            // Each link is converted through its own GetSchemaObject into an array of the same
            // length and order; a null Link leaves the result's Link unassigned.
            if ((this.Link != null)) {
                int index = 0;
                toReturn.Link = new LinkType[this.Link.Length];
                for (index = 0; index < this.Link.Length; index = index + 1) {
                    toReturn.Link[index] = ((LinkType)(this.Link[index].GetSchemaObject()));
                }
            }
            return toReturn;
        }
    }
}
