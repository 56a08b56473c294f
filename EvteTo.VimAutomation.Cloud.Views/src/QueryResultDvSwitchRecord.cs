/*
 * Wraps one distributed switch row of a query result: the internal constructor lets the base class
 * take the QueryResultDvSwitchRecordType and CloudClient, then PopulateFromSchemaObject copies
 * four strings and the optional isVCEnabled flag before calling AfterUpdateFromServer.
 * GetSchemaObject rebuilds a new schema object from the properties and the inherited Id, Type,
 * Href, AnyAttr and Link.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;
    using System.Xml;
    using Spring.Rest.Client;
    
    
    public class QueryResultDvSwitchRecord : QueryResultRecord {
        private string _moref;
        
        private string _name;
        
        private string _vc;
        
        private string _vcName;
        
        private System.Nullable<bool> _isVCEnabled;
        
        internal QueryResultDvSwitchRecord(QueryResultDvSwitchRecordType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Any argument that is not a QueryResultDvSwitchRecordType throws InvalidCastException;
        /// the base members are filled first and AfterUpdateFromServer runs last.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultDvSwitchRecordType schemaData = ((QueryResultDvSwitchRecordType)(schemaObjectData));
            this._moref = schemaData.moref;
            this._name = schemaData.name;
            this._vc = schemaData.vc;
            this._vcName = schemaData.vcName;
            // Without isVCEnabledSpecified the field keeps its current value, null on a new
            // record, rather than becoming false.
            if (schemaData.isVCEnabledSpecified) {
                this._isVCEnabled = new System.Nullable<bool>(schemaData.isVCEnabled);
            }
            this.AfterUpdateFromServer();
        }

        public QueryResultDvSwitchRecord() {
        }
        
        public string Moref {
            get {
                return this._moref;
            }
            set {
                this._moref = value;
            }
        }
        
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public string Vc {
            get {
                return this._vc;
            }
            set {
                this._vc = value;
            }
        }
        
        public string VcName {
            get {
                return this._vcName;
            }
            set {
                this._vcName = value;
            }
        }
        
        public System.Nullable<bool> IsVCEnabled {
            get {
                return this._isVCEnabled;
            }
            set {
                this._isVCEnabled = value;
            }
        }
        
        /// <summary>
        /// Example: IsVCEnabled = false yields isVCEnabled false with isVCEnabledSpecified true,
        /// while null yields isVCEnabledSpecified false, so false and absent stay distinguishable.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultDvSwitchRecordType toReturn = new QueryResultDvSwitchRecordType();
            toReturn.vcName = this.VcName;
            toReturn.moref = this.Moref;
            toReturn.id = this.Id;
            toReturn.name = this.Name;
            toReturn.vc = this.Vc;
            toReturn.type = this.Type;
            toReturn.href = this.Href;
            if (this.IsVCEnabled.HasValue) {
                toReturn.isVCEnabled = this.IsVCEnabled.Value;
                toReturn.isVCEnabledSpecified = true;
            }
            else {
                toReturn.isVCEnabledSpecified = false;
            }
            toReturn.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            // A null Link leaves the result's Link unassigned; otherwise each element is converted
            // in order through its own GetSchemaObject.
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
