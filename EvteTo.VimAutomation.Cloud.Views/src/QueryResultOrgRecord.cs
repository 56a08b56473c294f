/*
 * Holds one organization row of a query result, with its flags, quotas and counts, and converts it
 * to and from QueryResultOrgRecordType. The internal constructor runs the base constructor and
 * then PopulateFromSchemaObject. That method calls the base populate, copies Name and DisplayName
 * directly, copies every nullable flag, quota and count only when its Specified flag is set, and
 * ends with AfterUpdateFromServer. GetSchemaObject turns each nullable property back into a value
 * plus Specified flag on a fresh schema object, together with the base-class Id, Type, Href,
 * AnyAttr and Link.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;    

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultOrgRecord :
        QueryResultRecord
	{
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

	    public bool? IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
		}

	    /// <summary>
	    /// Null means the quota was not specified. This is separate from any number the server
	    /// sends: deployedVMQuotaSpecified true with deployedVMQuota 0 gives 0 here, not null.
	    /// </summary>
	    public int? DeployedVMQuota
        {
            get
            {
                return _deployedVMQuota;
            }
            set
            {
                _deployedVMQuota = value;
            }
		}

	    public int? StoredVMQuota
        {
            get
            {
                return _storedVMQuota;
            }
            set
            {
                _storedVMQuota = value;
            }
		}

	    public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
		}

	    public bool? CanPublishCatalogs
        {
            get
            {
                return _canPublishCatalogs;
            }
            set
            {
                _canPublishCatalogs = value;
            }
		}

	    /// <summary>
	    /// Follows the same rule as the other counts. numberOfCatalogsSpecified true with
	    /// numberOfCatalogs 5 gives 5, and a false flag leaves the property unchanged.
	    /// </summary>
	    public int? NumberOfCatalogs
        {
            get
            {
                return _numberOfCatalogs;
            }
            set
            {
                _numberOfCatalogs = value;
            }
		}

	    public int? NumberOfVdcs
        {
            get
            {
                return _numberOfVdcs;
            }
            set
            {
                _numberOfVdcs = value;
            }
		}

	    public int? NumberOfVApps
        {
            get
            {
                return _numberOfVApps;
            }
            set
            {
                _numberOfVApps = value;
            }
		}

	    public int? NumberOfGroups
        {
            get
            {
                return _numberOfGroups;
            }
            set
            {
                _numberOfGroups = value;
            }
		}

    
		private string _name;

		private bool? _isReadOnly;

		private bool? _isEnabled;

		private int? _deployedVMQuota;

		private int? _storedVMQuota;

		private string _displayName;

		private bool? _canPublishCatalogs;

		private int? _numberOfCatalogs;

		private int? _numberOfVdcs;

		private int? _numberOfVApps;

		private int? _numberOfGroups;

    
		/// <summary>
		/// By C# rules the base constructor completes before PopulateFromSchemaObject runs on the
		/// same schema object.
		/// </summary>
		internal QueryResultOrgRecord(QueryResultOrgRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

		/// <summary>
		/// The argument must be a QueryResultOrgRecordType, or the cast below throws
		/// InvalidCastException. Name and DisplayName are copied unconditionally, even when null.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient  client)
		{
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultOrgRecordType schemaObject = (QueryResultOrgRecordType)schemaObjectData;
        
			_name = schemaObject.name;

			if (schemaObject.isReadOnlySpecified)
			{
          
				_isReadOnly = schemaObject.isReadOnly;
			}

			if (schemaObject.isEnabledSpecified)
			{
          
				_isEnabled = schemaObject.isEnabled;
			}

			// Every nullable member here follows this pattern. A false flag leaves the field at
			// its earlier value, which is null on a record that has not been populated before.
			if (schemaObject.deployedVMQuotaSpecified)
			{
          
				_deployedVMQuota = schemaObject.deployedVMQuota;
			}

			if (schemaObject.storedVMQuotaSpecified)
			{
          
				_storedVMQuota = schemaObject.storedVMQuota;
			}

			_displayName = schemaObject.displayName;

			if (schemaObject.canPublishCatalogsSpecified)
			{
          
				_canPublishCatalogs = schemaObject.canPublishCatalogs;
			}

			if (schemaObject.numberOfCatalogsSpecified)
			{
          
				_numberOfCatalogs = schemaObject.numberOfCatalogs;
			}

			if (schemaObject.numberOfVdcsSpecified)
			{
          
				_numberOfVdcs = schemaObject.numberOfVdcs;
			}

			if (schemaObject.numberOfVAppsSpecified)
			{
          
				_numberOfVApps = schemaObject.numberOfVApps;
			}

			if (schemaObject.numberOfGroupsSpecified)
			{
          
				_numberOfGroups = schemaObject.numberOfGroups;
			}
        
            // Runs only once every field above has been assigned from the schema object.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Every property of this class starts null, so GetSchemaObject on such a record sends all
        /// of this type's Specified flags as false.
        /// </summary>
        public QueryResultOrgRecord()
            : base()
        {
        }
    
		/// <summary>
		/// Returns a new schema object on each call. The assignments are independent, so their
		/// order does not matter.
		/// </summary>
		internal override object GetSchemaObject()
		{
			QueryResultOrgRecordType result = new QueryResultOrgRecordType();

            // NumberOfCatalogs 3 gives numberOfCatalogs 3 and numberOfCatalogsSpecified true. Null
            // sets only the flag to false, so numberOfCatalogs stays at its default of 0.
            if (NumberOfCatalogs != null)
			{
				result.numberOfCatalogs = (int)NumberOfCatalogs;
			
				result.numberOfCatalogsSpecified = true;
			}
			else
			{
				result.numberOfCatalogsSpecified = false;
			}

            if (DeployedVMQuota != null)
			{
				result.deployedVMQuota = (int)DeployedVMQuota;
			
				result.deployedVMQuotaSpecified = true;
			}
			else
			{
				result.deployedVMQuotaSpecified = false;
			}

            if (CanPublishCatalogs != null)
			{
				result.canPublishCatalogs = (bool)CanPublishCatalogs;
			
				result.canPublishCatalogsSpecified = true;
			}
			else
			{
				result.canPublishCatalogsSpecified = false;
			}

            result.type = Type;

            // A null AnyAttr passes through the cast as null.
            result.AnyAttr = (XmlAttribute[])AnyAttr;

            if (IsEnabled != null)
			{
				result.isEnabled = (bool)IsEnabled;
			
				result.isEnabledSpecified = true;
			}
			else
			{
				result.isEnabledSpecified = false;
			}

            if (NumberOfGroups != null)
			{
				result.numberOfGroups = (int)NumberOfGroups;
			
				result.numberOfGroupsSpecified = true;
			}
			else
			{
				result.numberOfGroupsSpecified = false;
			}

            result.id = Id;

            if (StoredVMQuota != null)
			{
				result.storedVMQuota = (int)StoredVMQuota;
			
				result.storedVMQuotaSpecified = true;
			}
			else
			{
				result.storedVMQuotaSpecified = false;
			}

            result.name = Name;

            if (IsReadOnly != null)
			{
				result.isReadOnly = (bool)IsReadOnly;
			
				result.isReadOnlySpecified = true;
			}
			else
			{
				result.isReadOnlySpecified = false;
			}

            result.displayName = DisplayName;

            if (NumberOfVdcs != null)
			{
				result.numberOfVdcs = (int)NumberOfVdcs;
			
				result.numberOfVdcsSpecified = true;
			}
			else
			{
				result.numberOfVdcsSpecified = false;
			}

            result.href = Href;

            if (NumberOfVApps != null)
			{
				result.numberOfVApps = (int)NumberOfVApps;
			
				result.numberOfVAppsSpecified = true;
			}
			else
			{
				result.numberOfVAppsSpecified = false;
			}

            // If Link is null, result.Link stays unassigned. Otherwise a LinkType array of the
            // same length is filled in index order from each entry's GetSchemaObject, so every
            // entry must be non-null.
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
