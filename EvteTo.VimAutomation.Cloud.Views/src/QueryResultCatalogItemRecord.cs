/*
 * Carries one row of a catalog item query, eleven strings plus three optional flags and an
 * optional creation date, and converts it to and from the matching schema type.
 * PopulateFromSchemaObject lets the base class read the schema object first, copies every field,
 * and calls AfterUpdateFromServer only at the end. The schema object pairs each optional value
 * with a Specified flag, and this class keeps that pair as a single nullable, with null meaning
 * not reported. GetSchemaObject builds a fresh schema object from the public properties. It turns
 * a null back into a false flag, and a value into that value plus a true flag.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultCatalogItemRecord : QueryResultRecord
    {

        private string _entity;

        private string _entityName;

        private string _entityType;

        private string _catalog;

        private string _catalogName;

        private string _ownerName;

        private string _owner;

        /// <summary>
        /// Nullable so that true, false and not reported stay three distinct states; _isVdcEnabled
        /// and _isExpired work the same way.
        /// </summary>
        private System.Nullable<bool> _isPublished;

        private string _vdc;

        private string _vdcName;

        private System.Nullable<bool> _isVdcEnabled;

        /// <summary>
        /// Null when the server sent no creation date.
        /// </summary>
        private System.Nullable<System.DateTime> _creationDate;

        private System.Nullable<bool> _isExpired;

        private string _status;

        private string _name;

        internal QueryResultCatalogItemRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogItemRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Runs after the base constructor returns, with the same schema object.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Any other schema type makes this cast throw InvalidCastException.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogItemRecordType sourceSchemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogItemRecordType)schemaObjectData;
            this._entity = sourceSchemaObject.entity;
            this._entityName = sourceSchemaObject.entityName;
            this._entityType = sourceSchemaObject.entityType;
            this._catalog = sourceSchemaObject.catalog;
            this._catalogName = sourceSchemaObject.catalogName;
            this._ownerName = sourceSchemaObject.ownerName;
            this._owner = sourceSchemaObject.owner;
            // isPublished counts only when its flag is set. Example: flag true and isPublished
            // false give IsPublished false. Flag false leaves the field as it was, null on a new
            // record, whatever isPublished holds.
            if (sourceSchemaObject.isPublishedSpecified)
            {
                this._isPublished = new System.Nullable<bool>(sourceSchemaObject.isPublished);
            }
            // vdc and vdcName are plain strings and are copied even when null.
            this._vdc = sourceSchemaObject.vdc;
            this._vdcName = sourceSchemaObject.vdcName;
            // The same flag rule applies to isVdcEnabled, creationDate and isExpired below; a
            // false flag never clears a value the field already has.
            if (sourceSchemaObject.isVdcEnabledSpecified)
            {
                this._isVdcEnabled = new System.Nullable<bool>(sourceSchemaObject.isVdcEnabled);
            }
            if (sourceSchemaObject.creationDateSpecified)
            {
                this._creationDate = new System.Nullable<System.DateTime>(sourceSchemaObject.creationDate);
            }
            if (sourceSchemaObject.isExpiredSpecified)
            {
                this._isExpired = new System.Nullable<bool>(sourceSchemaObject.isExpired);
            }
            this._status = sourceSchemaObject.status;
            this._name = sourceSchemaObject.name;
            // Runs only after all fifteen fields have been copied.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Gives an empty record with every field null; GetSchemaObject on it writes null strings
        /// and four false flags.
        /// </summary>
        public QueryResultCatalogItemRecord()
            : base()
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
        /// Setting null here makes GetSchemaObject mark isPublished as not specified instead of
        /// writing false.
        /// </summary>
        public System.Nullable<bool> IsPublished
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

        public System.Nullable<bool> IsVdcEnabled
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

        public System.Nullable<System.DateTime> CreationDate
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

        public System.Nullable<bool> IsExpired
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
        /// Reads the public properties rather than the fields, so the result reflects any setter
        /// calls made after population.
        /// </summary>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogItemRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogItemRecordType();
            schemaObject.ownerName = this.OwnerName;
            schemaObject.status = this.Status;
            schemaObject.catalog = this.Catalog;
            // Example: IsPublished true gives isPublished true with its flag true. IsPublished
            // null gives only isPublishedSpecified false and leaves isPublished as the new object
            // has it. The same mapping follows for IsVdcEnabled, CreationDate and IsExpired.
            if ((this.IsPublished != null))
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            schemaObject.vdcName = this.VdcName;
            schemaObject.entity = this.Entity;
            schemaObject.type = this.Type;
            schemaObject.entityType = this.EntityType;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])(this.AnyAttr);
            schemaObject.entityName = this.EntityName;
            // IsVdcEnabled false is still written with its flag true, so false and unknown reach
            // the schema object differently.
            if ((this.IsVdcEnabled != null))
            {
                schemaObject.isVdcEnabled = this.IsVdcEnabled.Value;
                schemaObject.isVdcEnabledSpecified = true;
            }
            else
            {
                schemaObject.isVdcEnabledSpecified = false;
            }
            schemaObject.id = this.Id;
            if ((this.CreationDate != null))
            {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else
            {
                schemaObject.creationDateSpecified = false;
            }
            schemaObject.vdc = this.Vdc;
            if ((this.IsExpired != null))
            {
                schemaObject.isExpired = this.IsExpired.Value;
                schemaObject.isExpiredSpecified = true;
            }
            else
            {
                schemaObject.isExpiredSpecified = false;
            }
            schemaObject.catalogName = this.CatalogName;
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            schemaObject.href = this.Href;
            // A null Link leaves the schema Link unassigned. Otherwise each entry is converted by
            // its own GetSchemaObject into an array of equal length and order, and a null entry
            // throws NullReferenceException.
            if ((this.Link != null))
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1))
                {
                    schemaObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            // A new schema object is built on every call; later changes to this record's
            // properties do not reach it.
            return schemaObject;
        }
    }
}
