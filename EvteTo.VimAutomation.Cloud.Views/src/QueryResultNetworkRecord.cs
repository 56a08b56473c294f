/*
 * Holds one network row of a query result, with its IP scope, gateway, netmask and DNS strings,
 * and converts it to and from QueryResultNetworkRecordType. The internal constructor lets the base
 * handle the schema object first and then calls PopulateFromSchemaObject. That method copies the
 * strings directly, copies IsBusy only when isBusySpecified is set, and ends with
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object from every property here plus
 * the base-class Id, Type, Href, AnyAttr and Link.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;    

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultNetworkRecord :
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

	    /// <summary>
	    /// The only nullable member here. Null maps to isBusySpecified = false in GetSchemaObject,
	    /// and a populate with that flag false leaves this property unchanged.
	    /// </summary>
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

		private string _ipScopeId;

		private string _gateway;

		private string _netmask;

		private string _dns1;

		private string _dns2;

		private string _dnsSuffix;

		private bool? _isBusy;

    
		/// <summary>
		/// By C# rules the base constructor completes before PopulateFromSchemaObject is called on
		/// the same schema object.
		/// </summary>
		internal QueryResultNetworkRecord(QueryResultNetworkRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

		/// <summary>
		/// The object argument must be a QueryResultNetworkRecordType, or the cast below throws
		/// InvalidCastException. The string members are copied even when null.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient  client)
		{
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultNetworkRecordType schemaObject = (QueryResultNetworkRecordType)schemaObjectData;
        
			_name = schemaObject.name;

			_ipScopeId = schemaObject.ipScopeId;

			_gateway = schemaObject.gateway;

			_netmask = schemaObject.netmask;

			_dns1 = schemaObject.dns1;

			_dns2 = schemaObject.dns2;

			_dnsSuffix = schemaObject.dnsSuffix;

			// When the flag is false, _isBusy keeps its earlier value: null on a new record,
			// otherwise what a previous populate or setter left.
			if (schemaObject.isBusySpecified)
			{
          
				_isBusy = schemaObject.isBusy;
			}
        
            AfterUpdateFromServer();
        }

        public QueryResultNetworkRecord()
            : base()
        {
        }
    
		/// <summary>
		/// Each call returns a fresh schema object. The assignment order is free, because every
		/// line sets a different member.
		/// </summary>
		internal override object GetSchemaObject()
		{
			QueryResultNetworkRecordType result = new QueryResultNetworkRecordType();

			result.dns1 = Dns1;

			result.id = Id;

			result.dns2 = Dns2;

			result.gateway = Gateway;

			result.name = Name;

            if (IsBusy != null)
			{
				result.isBusy = (bool)IsBusy;
			
				result.isBusySpecified = true;
			}
			else
			{
				result.isBusySpecified = false;
			}

            result.dnsSuffix = DnsSuffix;

            result.type = Type;

            result.ipScopeId = IpScopeId;

            result.href = Href;

            result.netmask = Netmask;

            result.AnyAttr = (XmlAttribute[])AnyAttr;

            // A null Link leaves result.Link unassigned. Three non-null entries, for example, give
            // a three-element LinkType array, each element built by that entry's GetSchemaObject.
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
