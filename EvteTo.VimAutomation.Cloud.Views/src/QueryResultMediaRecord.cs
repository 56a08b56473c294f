/*
 * Holds one media row of a query result as plain settable properties and converts it to and from a
 * QueryResultMediaRecordType schema object. The internal constructor runs the base constructor,
 * then PopulateFromSchemaObject. That method calls the base populate, copies string members as
 * they are, copies each nullable value only when its Specified flag is set, and ends with
 * AfterUpdateFromServer. GetSchemaObject does the reverse, building a fresh schema object from
 * these properties and the base-class Id, Type, Href, AnyAttr and Link. On both sides a null
 * nullable property and a false Specified flag mean the same thing.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;    

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultMediaRecord :
        QueryResultRecord
	{
	    public string OwnerName
        {
            get
            {
                return _ownerName;
            }
            set
            {
                _ownerName = value;
            }
		}

	    public string CatalogName
        {
            get
            {
                return _catalogName;
            }
            set
            {
                _catalogName = value;
            }
		}

	    /// <summary>
	    /// Null means no value. GetSchemaObject turns null into isPublishedSpecified = false, and a
	    /// populate whose isPublishedSpecified is false leaves this as it was.
	    /// </summary>
	    public bool? IsPublished
        {
            get
            {
                return _isPublished;
            }
            set
            {
                _isPublished = value;
            }
		}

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

	    public string Vdc
        {
            get
            {
                return _vdc;
            }
            set
            {
                _vdc = value;
            }
		}

	    public string VdcName
        {
            get
            {
                return _vdcName;
            }
            set
            {
                _vdcName = value;
            }
		}

	    public string Org
        {
            get
            {
                return _org;
            }
            set
            {
                _org = value;
            }
		}

	    public DateTime? CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
            }
		}

	    public bool? IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
            }
		}

	    /// <summary>
	    /// Follows the same nullable rule as IsPublished. For example, storageBSpecified true with
	    /// storageB 1024 gives 1024 here, and setting null makes GetSchemaObject send
	    /// storageBSpecified false.
	    /// </summary>
	    public long? StorageB
        {
            get
            {
                return _storageB;
            }
            set
            {
                _storageB = value;
            }
		}

	    public string Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
		}

	    public string Catalog
        {
            get
            {
                return _catalog;
            }
            set
            {
                _catalog = value;
            }
		}

	    public string CatalogItem
        {
            get
            {
                return _catalogItem;
            }
            set
            {
                _catalogItem = value;
            }
		}

	    public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
		}

    
		private string _ownerName;

		private string _catalogName;

		private bool? _isPublished;

		private string _name;

		private string _vdc;

		private string _vdcName;

		private string _org;

		private DateTime? _creationDate;

		private bool? _isBusy;

		/// <summary>
		/// Nullable&lt;long&gt; is the same type as the long? of StorageB.
		/// </summary>
		private Nullable<long> _storageB;

		private string _owner;

		private string _catalog;

		private string _catalogItem;

		private string _status;

    
		/// <summary>
		/// C# runs the base constructor to completion before this body, so the base has already
		/// handled the same schema object when this type's members are copied.
		/// </summary>
		internal QueryResultMediaRecord(QueryResultMediaRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

		/// <summary>
		/// Takes object to match the base signature. The argument must be a
		/// QueryResultMediaRecordType, or the cast below throws InvalidCastException.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient  client)
		{
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultMediaRecordType schemaObject = (QueryResultMediaRecordType)schemaObjectData;
        
			_ownerName = schemaObject.ownerName;

			_catalogName = schemaObject.catalogName;

			// When isPublishedSpecified is false the field is not touched. It stays null on a
			// fresh record, or keeps whatever an earlier populate or setter stored.
			if (schemaObject.isPublishedSpecified)
			{
          
				_isPublished = schemaObject.isPublished;
			}

			_name = schemaObject.name;

			_vdc = schemaObject.vdc;

			_vdcName = schemaObject.vdcName;

			_org = schemaObject.org;

			if (schemaObject.creationDateSpecified)
			{
          
				_creationDate = schemaObject.creationDate;
			}

			if (schemaObject.isBusySpecified)
			{
          
				_isBusy = schemaObject.isBusy;
			}

			if (schemaObject.storageBSpecified)
			{
          
				_storageB = schemaObject.storageB;
			}

			_owner = schemaObject.owner;

			_catalog = schemaObject.catalog;

			_catalogItem = schemaObject.catalogItem;

			_status = schemaObject.status;
        
            // Called only after every field above is assigned, so it sees the record fully filled
            // from this schema object.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every property of this class null, so GetSchemaObject on such a record sets every
        /// Specified flag of this type to false.
        /// </summary>
        public QueryResultMediaRecord()
            : base()
        {
        }

    
		/// <summary>
		/// Creates a new schema object on each call. The assignment order below does not matter,
		/// since each line writes a separate member of that fresh object.
		/// </summary>
		internal override object GetSchemaObject()
		{
			QueryResultMediaRecordType result = new QueryResultMediaRecordType();

			result.ownerName = OwnerName;

            result.status = Status;

            result.catalog = Catalog;

            // Each nullable becomes a value plus a flag. IsPublished true gives isPublished true
            // and isPublishedSpecified true, while null sets only the flag to false and leaves
            // isPublished at its default.
            if (IsPublished != null)
			{
				result.isPublished = (bool)IsPublished;
			
				result.isPublishedSpecified = true;
			}
			else
			{
				result.isPublishedSpecified = false;
			}

            result.vdcName = VdcName;

            if (IsBusy != null)
			{
				result.isBusy = (bool)IsBusy;
			
				result.isBusySpecified = true;
			}
			else
			{
				result.isBusySpecified = false;
			}

            result.type = Type;

            result.org = Org;

            // A null AnyAttr passes through the cast as null.
            result.AnyAttr = (XmlAttribute[])AnyAttr;

            result.id = Id;

            result.vdc = Vdc;

            if (CreationDate != null)
			{
				result.creationDate = (DateTime)CreationDate;
			
				result.creationDateSpecified = true;
			}
			else
			{
				result.creationDateSpecified = false;
			}

            if (StorageB != null)
			{
				result.storageB = (long)StorageB;
			
				result.storageBSpecified = true;
			}
			else
			{
				result.storageBSpecified = false;
			}

            result.catalogName = CatalogName;

            result.catalogItem = CatalogItem;

            result.name = Name;

            result.owner = Owner;

            result.href = Href;

            // If Link is null, result.Link is never assigned. Otherwise every entry is converted
            // by its own GetSchemaObject into a new array of the same length, so two links give a
            // two-element LinkType array. Each entry must be non-null, because a method is called
            // on it.
            if (Link != null)
			{
				result.Link = new LinkType[Link.Length];
			
				for (int index = 0; index < Link.Length; index++)
				{
					result.Link[index] = (LinkType)Link[index].GetSchemaObject();
                  
				}
			}
        
			return result;
        
		}
	}
    // class
}
