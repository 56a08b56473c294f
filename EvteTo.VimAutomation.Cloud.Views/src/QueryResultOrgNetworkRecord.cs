/*
 * Holds one organization-network row of a query result and converts it to and from
 * QueryResultOrgNetworkRecordType. The internal constructor runs the base constructor on the
 * schema object and then PopulateFromSchemaObject. That method calls the base populate, copies the
 * string members directly, and copies IsIpScopeInherited and IsBusy only when their Specified
 * flags are set, then calls AfterUpdateFromServer. GetSchemaObject makes the reverse trip into a
 * fresh schema object, adding the base-class Id, Type, Href, AnyAttr and Link.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;    

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultOrgNetworkRecord :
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

	    public string NetworkPool
        {
            get
            {
                return _networkPool;
            }
            set
            {
                _networkPool = value;
            }
		}

	    public string NetworkPoolName
        {
            get
            {
                return _networkPoolName;
            }
            set
            {
                _networkPoolName = value;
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

	    public string IpScopeId
        {
            get
            {
                return _ipScopeId;
            }
            set
            {
                _ipScopeId = value;
            }
		}

	    /// <summary>
	    /// Null means unset. For example, isIpScopeInheritedSpecified true with isIpScopeInherited
	    /// false gives false here, not null, and null becomes isIpScopeInheritedSpecified = false
	    /// on the way out.
	    /// </summary>
	    public bool? IsIpScopeInherited
        {
            get
            {
                return _isIpScopeInherited;
            }
            set
            {
                _isIpScopeInherited = value;
            }
		}

	    public string Gateway
        {
            get
            {
                return _gateway;
            }
            set
            {
                _gateway = value;
            }
		}

	    public string Netmask
        {
            get
            {
                return _netmask;
            }
            set
            {
                _netmask = value;
            }
		}

	    public string Dns1
        {
            get
            {
                return _dns1;
            }
            set
            {
                _dns1 = value;
            }
		}

	    public string Dns2
        {
            get
            {
                return _dns2;
            }
            set
            {
                _dns2 = value;
            }
		}

	    public string DnsSuffix
        {
            get
            {
                return _dnsSuffix;
            }
            set
            {
                _dnsSuffix = value;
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

    
		private string _name;

		private string _networkPool;

		private string _networkPoolName;

		private string _org;

		private string _ipScopeId;

		private bool? _isIpScopeInherited;

		private string _gateway;

		private string _netmask;

		private string _dns1;

		private string _dns2;

		private string _dnsSuffix;

		private bool? _isBusy;

    
		/// <summary>
		/// The base constructor finishes before this body, so the base has handled the schema
		/// object before this type's fields are filled.
		/// </summary>
		internal QueryResultOrgNetworkRecord(QueryResultOrgNetworkRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

		/// <summary>
		/// The argument must be a QueryResultOrgNetworkRecordType, or the cast below throws
		/// InvalidCastException. String members are copied as they are, including null.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient  client)
		{
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultOrgNetworkRecordType schemaObject = (QueryResultOrgNetworkRecordType)schemaObjectData;
        
			_name = schemaObject.name;

			_networkPool = schemaObject.networkPool;

			_networkPoolName = schemaObject.networkPoolName;

			_org = schemaObject.org;

			_ipScopeId = schemaObject.ipScopeId;

			// A false flag skips the assignment, so the field keeps null on a fresh record or its
			// previous value after an earlier populate.
			if (schemaObject.isIpScopeInheritedSpecified)
			{
          
				_isIpScopeInherited = schemaObject.isIpScopeInherited;
			}

			_gateway = schemaObject.gateway;

			_netmask = schemaObject.netmask;

			_dns1 = schemaObject.dns1;

			_dns2 = schemaObject.dns2;

			_dnsSuffix = schemaObject.dnsSuffix;

			if (schemaObject.isBusySpecified)
			{
          
				_isBusy = schemaObject.isBusy;
			}
        
            // Runs last, after all of this type's fields are assigned.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every property of this class null, so GetSchemaObject on it reports both
        /// isBusySpecified and isIpScopeInheritedSpecified as false.
        /// </summary>
        public QueryResultOrgNetworkRecord()
            : base()
        {
        }
    
		/// <summary>
		/// Creates a new schema object each call. Each line writes a separate member, so the order
		/// of the assignments has no effect.
		/// </summary>
		internal override object GetSchemaObject()
		{
			QueryResultOrgNetworkRecordType result = new QueryResultOrgNetworkRecordType();

			result.gateway = Gateway;

            if (IsBusy != null)
			{
				result.isBusy = (bool)IsBusy;
			
				result.isBusySpecified = true;
			}
			else
			{
				result.isBusySpecified = false;
			}

            result.networkPool = NetworkPool;

            result.dnsSuffix = DnsSuffix;

            result.type = Type;

            result.org = Org;

            // IsIpScopeInherited true gives isIpScopeInherited true plus
            // isIpScopeInheritedSpecified true. Null sets only the flag to false and leaves the
            // value at its default.
            if (IsIpScopeInherited != null)
			{
				result.isIpScopeInherited = (bool)IsIpScopeInherited;
			
				result.isIpScopeInheritedSpecified = true;
			}
			else
			{
				result.isIpScopeInheritedSpecified = false;
			}

            result.AnyAttr = (XmlAttribute[])AnyAttr;

            result.netmask = Netmask;

            result.networkPoolName = NetworkPoolName;

            result.id = Id;

            result.dns1 = Dns1;

            result.dns2 = Dns2;

            result.name = Name;

            result.href = Href;

            result.ipScopeId = IpScopeId;

            // When Link is null, result.Link is left unassigned. Otherwise each non-null entry is
            // converted by its own GetSchemaObject into a new array of the same length.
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
