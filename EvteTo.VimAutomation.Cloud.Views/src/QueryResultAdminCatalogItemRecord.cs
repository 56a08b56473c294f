/*
 * Converts one catalog-item row of a query result between its schema type and an editable view, in
 * both directions. PopulateFromSchemaObject first lets the QueryResultRecord base copy href, id,
 * type, extra attributes and links, then reads this type's own members into private fields.
 * GetSchemaObject goes the other way, writing every field, inherited ones included, into a new
 * schema object. Optional booleans and the creation date are nullable values here but a value plus
 * a Specified flag on the schema side, so both methods must keep those pairs in step. Plain
 * strings pass through unchanged in both directions, null included.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QueryResultAdminCatalogItemRecord class implementation
    /// </summary>
    public class QueryResultAdminCatalogItemRecord : QueryResultRecord
    {
        /// <summary>
        /// Flags and the date are nullable so that an absent value can be told apart from false or
        /// a default date.
        /// </summary>
        private string _entity;
        private string _entityName;
        private string _entityType;
        private string _catalog;
        private string _catalogName;
        private string _ownerName;
        private string _owner;
        private bool? _isPublished;
        private string _vdc;
        private string _vdcName;
        private bool? _isVdcEnabled;
        private string _org;
        /// <summary>
        /// The DateTime is copied as given in both directions, with no time zone conversion applied
        /// here.
        /// </summary>
        private System.DateTime? _creationDate;
        private bool? _isExpired;
        private string _status;
        private string _name;
       
        /// <summary>
        /// The base constructor already populates; this runs population again to fill the fields of
        /// this type.
        /// </summary>
        internal QueryResultAdminCatalogItemRecord(Schema.QueryResultAdminCatalogItemRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // PopulateFromSchemaObject is virtual and the QueryResultRecord constructor calls it,
            // so this override has already run once during base construction while _client was
            // still null. This second pass runs after the base has stored the client.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Base fields first, then the cast to the catalog item type, which throws for anything
        /// else.
        /// </summary>
        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            // Must come first so the inherited members are set before this type's fields. The base
            // also calls AfterUpdateFromServer itself, so on this type the hook fires more than
            // once per population.
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.QueryResultAdminCatalogItemRecordType schemaObject = ( Schema.QueryResultAdminCatalogItemRecordType)(schemaObjectData);

            // Strings are copied with no Specified check. On a repeated population, a missing
            // element therefore overwrites an earlier value with null, unlike the flagged members
            // below.
            this._entity = schemaObject.entity;
            this._entityName = schemaObject.entityName;
            this._entityType = schemaObject.entityType;
            this._catalog = schemaObject.catalog;
            this._catalogName = schemaObject.catalogName;
            this._ownerName = schemaObject.ownerName;
            this._owner = schemaObject.owner;
            // Each optional value is taken only when its Specified flag is set; otherwise the
            // field keeps its existing value, which is null on a new object.
            if (schemaObject.isPublishedSpecified) {
                // Example: if a first pass set IsPublished to true and a later pass has
                // isPublishedSpecified false, IsPublished stays true.
                this._isPublished = schemaObject.isPublished;
            }
            this._vdc = schemaObject.vdc;
            this._vdcName = schemaObject.vdcName;
            if (schemaObject.isVdcEnabledSpecified) {
                this._isVdcEnabled = schemaObject.isVdcEnabled;
            }
            this._org = schemaObject.org;
            // Without the flag the schema date would hold the default DateTime, which is why it is
            // skipped rather than copied.
            if (schemaObject.creationDateSpecified) {
                this._creationDate = schemaObject.creationDate;
            }
            if (schemaObject.isExpiredSpecified) {
                this._isExpired = schemaObject.isExpired;
            }
            this._status = schemaObject.status;
            this._name = schemaObject.name;
            // Reached only after every member of this type is assigned, so a hook here sees the
            // complete row.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field null. Passing such a view to GetSchemaObject yields a schema object
        /// with all four Specified flags false and null strings.
        /// </summary>
        public QueryResultAdminCatalogItemRecord() : base()
        {
        }

        public string Entity
        {
            get 
            { 
                return this._entity;
            }
            set 
            { 
                this._entity = value;
            }
        }
        
        public string EntityName
        {
            get 
            { 
                return this._entityName;
            }
            set 
            { 
                this._entityName = value;
            }
        }
        
        public string EntityType
        {
            get 
            { 
                return this._entityType;
            }
            set 
            { 
                this._entityType = value;
            }
        }
        
        public string Catalog
        {
            get 
            { 
                return this._catalog;
            }
            set 
            { 
                this._catalog = value;
            }
        }
        
        public string CatalogName
        {
            get 
            { 
                return this._catalogName;
            }
            set 
            { 
                this._catalogName = value;
            }
        }
        
        public string OwnerName
        {
            get 
            { 
                return this._ownerName;
            }
            set 
            { 
                this._ownerName = value;
            }
        }
        
        public string Owner
        {
            get 
            { 
                return this._owner;
            }
            set 
            { 
                this._owner = value;
            }
        }
        
        /// <summary>
        /// Null means the value was absent from the data or was cleared. GetSchemaObject turns null
        /// into isPublishedSpecified = false.
        /// </summary>
        public bool? IsPublished
        {
            get 
            { 
                return this._isPublished;
            }
            set 
            { 
                this._isPublished = value;
            }
        }
        
        public string Vdc
        {
            get 
            { 
                return this._vdc;
            }
            set 
            { 
                this._vdc = value;
            }
        }
        
        public string VdcName
        {
            get 
            { 
                return this._vdcName;
            }
            set 
            { 
                this._vdcName = value;
            }
        }
        
        /// <summary>
        /// Follows the same null-to-unspecified mapping as IsPublished when written back.
        /// </summary>
        public bool? IsVdcEnabled
        {
            get 
            { 
                return this._isVdcEnabled;
            }
            set 
            { 
                this._isVdcEnabled = value;
            }
        }
        
        public string Org
        {
            get 
            { 
                return this._org;
            }
            set 
            { 
                this._org = value;
            }
        }
        
        /// <summary>
        /// Setting this to null drops the date from the next GetSchemaObject output, rather than
        /// sending a default date.
        /// </summary>
        public System.DateTime? CreationDate
        {
            get 
            { 
                return this._creationDate;
            }
            set 
            { 
                this._creationDate = value;
            }
        }
        
        /// <summary>
        /// Null here is written back with isExpiredSpecified = false, while true and false are both
        /// sent.
        /// </summary>
        public bool? IsExpired
        {
            get 
            { 
                return this._isExpired;
            }
            set 
            { 
                this._isExpired = value;
            }
        }
        
        public string Status
        {
            get 
            { 
                return this._status;
            }
            set 
            { 
                this._status = value;
            }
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
        
		 
        /// <summary>
        /// Builds a new schema object from the current values; nullable members set their Specified
        /// flags to match.
        /// </summary>
        internal override object GetSchemaObject()
        {
             
            // A new object is built on each call, so assigning into the returned object does not
            // change this view's fields.
            Schema.QueryResultAdminCatalogItemRecordType schemaObject = new Schema.QueryResultAdminCatalogItemRecordType();

            // Assignment order has no effect; each schema member is set exactly once from its
            // matching property.
            schemaObject.ownerName = this.OwnerName;
            schemaObject.status = this.Status;
            schemaObject.catalog = this.Catalog;
            // A null flag maps to Specified = false, so it is left out instead of sent as false.
            if(this.IsPublished != null) {
                // Example: IsPublished = false writes isPublished false with the flag true, so an
                // explicit false still goes out; only null is omitted.
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else{
                schemaObject.isPublishedSpecified = false;
            }
            schemaObject.vdcName = this.VdcName;
            schemaObject.entity = this.Entity;
            schemaObject.org = this.Org;
            schemaObject.type = this.Type;
            schemaObject.entityType = this.EntityType;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.entityName = this.EntityName;
            if(this.IsVdcEnabled != null) {
                schemaObject.isVdcEnabled = this.IsVdcEnabled.Value;
                schemaObject.isVdcEnabledSpecified = true;
            }
            else{
                schemaObject.isVdcEnabledSpecified = false;
            }
            // Id, Type and Href come from the QueryResultRecord base. A row built with the
            // parameterless constructor sends them as null until they are set.
            schemaObject.id = this.Id;
            // A null date is left out instead of sent as the default DateTime.
            if(this.CreationDate != null) {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else{
                schemaObject.creationDateSpecified = false;
            }
            schemaObject.vdc = this.Vdc;
            if(this.IsExpired != null) {
                schemaObject.isExpired = this.IsExpired.Value;
                schemaObject.isExpiredSpecified = true;
            }
            else{
                schemaObject.isExpiredSpecified = false;
            }
            schemaObject.catalogName = this.CatalogName;
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            schemaObject.href = this.Href;
            // Each link is converted separately; a null Link array stays null in the output.
            if (this.Link!=null)
            {
                // An empty Link array gives an empty, non-null schema array, and the loop below
                // runs zero times.
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for(int i=0;i<schemaObject.Link.Length;
                i++){
                    // Each entry has its own GetSchemaObject called on it, so a null element
                    // inside Link throws here.
                    schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}
