/*
 * Carries one row of a catalog query, converted to and from the matching schema type. The row
 * holds strings for name, organisation and owner, two optional flags, an optional creation date
 * and two optional counts. PopulateFromSchemaObject lets the base class read the schema object
 * first, copies the fields, and calls AfterUpdateFromServer last. Each optional value arrives with
 * a Specified flag and is kept here as a nullable, with null meaning not reported. GetSchemaObject
 * builds a fresh schema object from the public properties and maps each null back to a false flag.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultCatalogRecord : QueryResultRecord
    {

        private string _name;

        private System.Nullable<bool> _isPublished;

        private System.Nullable<bool> _isShared;

        private System.Nullable<System.DateTime> _creationDate;

        private string _orgName;

        private string _ownerName;

        /// <summary>
        /// Null means the count was not reported, while 0 is a real count; _numberOfMedia follows
        /// the same rule.
        /// </summary>
        private System.Nullable<int> _numberOfVAppTemplates;

        private System.Nullable<int> _numberOfMedia;

        private string _owner;

        internal QueryResultCatalogRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Runs after the base constructor returns, with the same schema object.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Any other schema type makes this cast throw InvalidCastException.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogRecordType sourceSchemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogRecordType)schemaObjectData;
            this._name = sourceSchemaObject.name;
            // The flag decides whether isPublished is copied; when it is false the field is left
            // as it was, null on a new record. isShared and creationDate below follow the same
            // rule.
            if (sourceSchemaObject.isPublishedSpecified)
            {
                this._isPublished = new System.Nullable<bool>(sourceSchemaObject.isPublished);
            }
            if (sourceSchemaObject.isSharedSpecified)
            {
                this._isShared = new System.Nullable<bool>(sourceSchemaObject.isShared);
            }
            if (sourceSchemaObject.creationDateSpecified)
            {
                this._creationDate = new System.Nullable<System.DateTime>(sourceSchemaObject.creationDate);
            }
            this._orgName = sourceSchemaObject.orgName;
            this._ownerName = sourceSchemaObject.ownerName;
            // Example: numberOfVAppTemplatesSpecified true with numberOfVAppTemplates 0 gives
            // NumberOfVAppTemplates 0, so a catalog with no templates reads as zero. With the flag
            // false the count stays null on a new record, meaning unknown.
            if (sourceSchemaObject.numberOfVAppTemplatesSpecified)
            {
                this._numberOfVAppTemplates = new System.Nullable<int>(sourceSchemaObject.numberOfVAppTemplates);
            }
            if (sourceSchemaObject.numberOfMediaSpecified)
            {
                this._numberOfMedia = new System.Nullable<int>(sourceSchemaObject.numberOfMedia);
            }
            this._owner = sourceSchemaObject.owner;
            // Runs after all nine fields are copied.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Gives an empty record; every string, flag, date and count is null until set.
        /// </summary>
        public QueryResultCatalogRecord()
            : base()
        {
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

        public System.Nullable<bool> IsShared
        {
            get
            {
                return this._isShared;
            }
            set
            {
                this._isShared = value;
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

        public string OrgName
        {
            get
            {
                return this._orgName;
            }
            set
            {
                this._orgName = value;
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

        /// <summary>
        /// Setting null makes GetSchemaObject mark the count as not specified rather than writing
        /// 0.
        /// </summary>
        public System.Nullable<int> NumberOfVAppTemplates
        {
            get
            {
                return this._numberOfVAppTemplates;
            }
            set
            {
                this._numberOfVAppTemplates = value;
            }
        }

        public System.Nullable<int> NumberOfMedia
        {
            get
            {
                return this._numberOfMedia;
            }
            set
            {
                this._numberOfMedia = value;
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
        /// Reads through the public properties, so setter changes made after population are the
        /// values written out.
        /// </summary>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultCatalogRecordType();
            schemaObject.ownerName = this.OwnerName;
            // Example: NumberOfVAppTemplates 3 gives numberOfVAppTemplates 3 with the flag true,
            // and null gives only the flag false. IsPublished, CreationDate, NumberOfMedia and
            // IsShared below use the same mapping.
            if ((this.NumberOfVAppTemplates != null))
            {
                schemaObject.numberOfVAppTemplates = this.NumberOfVAppTemplates.Value;
                schemaObject.numberOfVAppTemplatesSpecified = true;
            }
            else
            {
                schemaObject.numberOfVAppTemplatesSpecified = false;
            }
            if ((this.IsPublished != null))
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            schemaObject.type = this.Type;
            schemaObject.orgName = this.OrgName;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])(this.AnyAttr);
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
            if ((this.NumberOfMedia != null))
            {
                schemaObject.numberOfMedia = this.NumberOfMedia.Value;
                schemaObject.numberOfMediaSpecified = true;
            }
            else
            {
                schemaObject.numberOfMediaSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.owner = this.Owner;
            if ((this.IsShared != null))
            {
                schemaObject.isShared = this.IsShared.Value;
                schemaObject.isSharedSpecified = true;
            }
            else
            {
                schemaObject.isSharedSpecified = false;
            }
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
