/*
 * Converts one admin vApp template query result between the schema type
 * QueryResultAdminVAppTemplateRecordType and a view object with settable properties. Reading runs
 * from the constructor into PopulateFromSchemaObject, which lets the base class read the same
 * schema object first, then copies every field declared here and ends with AfterUpdateFromServer.
 * Writing goes the other way through GetSchemaObject, which builds a new schema object from the
 * current property values. Each value-type field is carried as a value plus a Specified flag in
 * the schema type and as a Nullable here, so a value the schema object did not specify stays null
 * in the view and is written back as not specified.
 */
using System; 
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// References and names are plain strings, while the flags and the creation date are nullable
    /// so that a value that was not specified can be told apart from false or from a real date.
    /// </summary>
    public class QueryResultAdminVAppTemplateRecord : QueryResultRecord
    {
        /// <summary>
        /// The base constructor receives the same schema object, and then this class's override of
        /// PopulateFromSchemaObject fills the record before the caller gets it.
        /// </summary>
        internal QueryResultAdminVAppTemplateRecord(QueryResultAdminVAppTemplateRecordType schemaObject, 
           CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, 
            CloudClient client)
        {
            // The base class handles its part of the same schema object before the fields declared
            // in this class are copied.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // The explicit cast means schemaObjectData must be a
            // QueryResultAdminVAppTemplateRecordType, and any other type throws
            // InvalidCastException.
            QueryResultAdminVAppTemplateRecordType schemaObject = (QueryResultAdminVAppTemplateRecordType)schemaObjectData;

            // Strings are copied as they are, null included, so a string the schema object lacks
            // overwrites whatever this record held before.
            this._org = schemaObject.org;
            this._ownerName = schemaObject.ownerName;
            this._owner = schemaObject.owner;
            // A guarded field is assigned only when its Specified flag is true. When the flag is
            // false the field keeps its earlier value: null on a new record, or the value from the
            // previous call when an existing record is populated again.
            if(schemaObject.isPublishedSpecified)
            {
                this._isPublished = schemaObject.isPublished;
            }
            this._name = schemaObject.name;
            this._vdc = schemaObject.vdc;
            this._vdcName = schemaObject.vdcName;
            if(schemaObject.isVdcEnabledSpecified)
            {
                this._isVdcEnabled = schemaObject.isVdcEnabled;
            }
            this._catalog = schemaObject.catalog;
            this._catalogName = schemaObject.catalogName;
            this._catalogItem = schemaObject.catalogItem;
            // Example: if creationDateSpecified is false, CreationDate on a new record stays null
            // whatever creationDate holds. If it is true, the date is copied as it is.
            if(schemaObject.creationDateSpecified)
            {
                this._creationDate = schemaObject.creationDate;
            }
            if(schemaObject.isBusySpecified)
            {
                this._isBusy = schemaObject.isBusy;
            }
            if(schemaObject.isGoldMasterSpecified)
            {
                this._isGoldMaster = schemaObject.isGoldMaster;
            }
            if(schemaObject.isEnabledSpecified)
            {
                this._isEnabled = schemaObject.isEnabled;
            }
            if(schemaObject.isExpiredSpecified)
            {
                this._isExpired = schemaObject.isExpired;
            }
            if(schemaObject.isDeployedSpecified)
            {
                this._isDeployed = schemaObject.isDeployed;
            }
            this._status = schemaObject.status;

            // This call comes after every field of this class has been assigned, so it runs on the
            // complete record.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates an empty record that callers fill through the setters. Every nullable property
        /// starts null, so GetSchemaObject would write each one as not specified until it is set.
        /// </summary>
        public QueryResultAdminVAppTemplateRecord()
        {
        }

        /// <summary>
        /// Builds a new schema object on each call from the current property values. Along with
        /// every property declared here, it writes the inherited Type, Id, Href, AnyAttr and Link,
        /// which this class's populate step does not assign itself.
        /// </summary>
        internal override Object GetSchemaObject()
        {
            QueryResultAdminVAppTemplateRecordType schemaObject =     
                new QueryResultAdminVAppTemplateRecordType();

            schemaObject.ownerName = this.OwnerName;
            schemaObject.status = this.Status;
            // Every nullable below follows the same pattern. Example: IsPublished = true gives
            // isPublished = true and isPublishedSpecified = true. IsPublished = null gives
            // isPublishedSpecified = false and leaves isPublished unassigned.
            if(this.IsPublished.HasValue)
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            schemaObject.catalog = this.Catalog;
            schemaObject.vdcName = this.VdcName;
            if(this.IsBusy.HasValue)
            {
                schemaObject.isBusy = this.IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            schemaObject.type = this.Type;
            schemaObject.org = this.Org;
            if(this.IsDeployed.HasValue)
            {
                schemaObject.isDeployed = this.IsDeployed.Value;
                schemaObject.isDeployedSpecified = true;
            }
            else
            {
                schemaObject.isDeployedSpecified = false;
            }
            if(this.IsEnabled.HasValue)
            {
                schemaObject.isEnabled = this.IsEnabled.Value;
                schemaObject.isEnabledSpecified = true;
            }
            else
            {
                schemaObject.isEnabledSpecified = false;
            }
            // The explicit array cast requires AnyAttr to hold an XmlAttribute[] or null, and
            // anything else throws InvalidCastException.
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.id = this.Id;
            if(this.IsVdcEnabled.HasValue)
            {
                schemaObject.isVdcEnabled = this.IsVdcEnabled.Value;
                schemaObject.isVdcEnabledSpecified = true;
            }
            else
            {
                schemaObject.isVdcEnabledSpecified = false;
            }
            if(this.CreationDate.HasValue)
            {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else
            {
                schemaObject.creationDateSpecified = false;
            }
            schemaObject.vdc = this.Vdc;
            if(this.IsExpired.HasValue)
            {
                schemaObject.isExpired = this.IsExpired.Value;
                schemaObject.isExpiredSpecified = true;
            }
            else
            {
                schemaObject.isExpiredSpecified = false;
            }
            schemaObject.catalogName = this.CatalogName;
            schemaObject.catalogItem = this.CatalogItem;
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            schemaObject.href = this.Href;
            if(this.IsGoldMaster.HasValue)
            {
                schemaObject.isGoldMaster = this.IsGoldMaster.Value;
                schemaObject.isGoldMasterSpecified = true;
            }
            else
            {
                schemaObject.isGoldMasterSpecified = false;
            }
            // Each Link entry is converted through its own GetSchemaObject into a new array of the
            // same length and order. When Link is null, schemaObject.Link is not assigned, and a
            // null element inside the array throws NullReferenceException.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            return (Object)schemaObject;
        }


        // Org
        private String _org;
        /// <summary>
        /// Pairs such as Vdc and VdcName, or Catalog and CatalogName, are set and copied
        /// independently, and nothing in this class keeps them consistent with each other.
        /// </summary>
        public String Org
        {
            get { return this._org; }
            set { this._org = value; }
        }

        // OwnerName
        private String _ownerName;
        public String OwnerName
        {
            get { return this._ownerName; }
            set { this._ownerName = value; }
        }

        // Owner
        private String _owner;
        public String Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }

        // IsPublished
        private Nullable<bool> _isPublished;
        /// <summary>
        /// Null means the schema object did not specify the flag, while false means it was
        /// specified as false. GetSchemaObject keeps this difference through isPublishedSpecified.
        /// </summary>
        public Nullable<bool> IsPublished
        {
            get { return this._isPublished; }
            set { this._isPublished = value; }
        }

        // Name
        private String _name;
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        // Vdc
        private String _vdc;
        public String Vdc
        {
            get { return this._vdc; }
            set { this._vdc = value; }
        }

        // VdcName
        private String _vdcName;
        public String VdcName
        {
            get { return this._vdcName; }
            set { this._vdcName = value; }
        }

        // IsVdcEnabled
        private Nullable<bool> _isVdcEnabled;
        public Nullable<bool> IsVdcEnabled
        {
            get { return this._isVdcEnabled; }
            set { this._isVdcEnabled = value; }
        }

        // Catalog
        private String _catalog;
        public String Catalog
        {
            get { return this._catalog; }
            set { this._catalog = value; }
        }

        // CatalogName
        private String _catalogName;
        public String CatalogName
        {
            get { return this._catalogName; }
            set { this._catalogName = value; }
        }

        // CatalogItem
        private String _catalogItem;
        public String CatalogItem
        {
            get { return this._catalogItem; }
            set { this._catalogItem = value; }
        }

        // CreationDate
        private Nullable<System.DateTime> _creationDate;
        /// <summary>
        /// Null when creationDateSpecified was false. Otherwise it holds the DateTime copied
        /// without conversion.
        /// </summary>
        public Nullable<System.DateTime> CreationDate
        {
            get { return this._creationDate; }
            set { this._creationDate = value; }
        }

        // IsBusy
        private Nullable<bool> _isBusy;
        public Nullable<bool> IsBusy
        {
            get { return this._isBusy; }
            set { this._isBusy = value; }
        }

        // IsGoldMaster
        private Nullable<bool> _isGoldMaster;
        public Nullable<bool> IsGoldMaster
        {
            get { return this._isGoldMaster; }
            set { this._isGoldMaster = value; }
        }

        // IsEnabled
        private Nullable<bool> _isEnabled;
        public Nullable<bool> IsEnabled
        {
            get { return this._isEnabled; }
            set { this._isEnabled = value; }
        }

        // IsExpired
        private Nullable<bool> _isExpired;
        public Nullable<bool> IsExpired
        {
            get { return this._isExpired; }
            set { this._isExpired = value; }
        }

        // IsDeployed
        private Nullable<bool> _isDeployed;
        public Nullable<bool> IsDeployed
        {
            get { return this._isDeployed; }
            set { this._isDeployed = value; }
        }

        // Status
        private String _status;
        /// <summary>
        /// Kept as the raw string from the schema object, with no parsing or validation in this
        /// class.
        /// </summary>
        public String Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

    }
}
