/*
 * Holds one network-pool row of a query result and converts it to and from
 * QueryResultNetworkPoolRecordType. PopulateFromSchemaObject runs the base populate, copies Name,
 * and copies NetworkPoolType and IsBusy only when their Specified flags are set, then calls
 * AfterUpdateFromServer. GetSchemaObject rebuilds a fresh schema object from these properties and
 * the base-class members.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;    

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultNetworkPoolRecord :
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

	    /// <summary>
	    /// Null stands for a false networkPoolTypeSpecified in both directions. For example,
	    /// networkPoolTypeSpecified true with networkPoolType 2 gives 2 here.
	    /// </summary>
	    public int? NetworkPoolType
        {
            get
            {
                return _networkPoolType;
            }
            set
            {
                _networkPoolType = value;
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

		private int? _networkPoolType;

		private bool? _isBusy;

    
		internal QueryResultNetworkPoolRecord(QueryResultNetworkPoolRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

		/// <summary>
		/// The argument must be a QueryResultNetworkPoolRecordType, or the cast throws
		/// InvalidCastException. A false Specified flag leaves the matching field at its earlier
		/// value.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient  client)
		{
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultNetworkPoolRecordType schemaObject = (QueryResultNetworkPoolRecordType)schemaObjectData;
        
			_name = schemaObject.name;

			if (schemaObject.networkPoolTypeSpecified)
			{
          
				_networkPoolType = schemaObject.networkPoolType;
			}

			if (schemaObject.isBusySpecified)
			{
          
				_isBusy = schemaObject.isBusy;
			}
        
            AfterUpdateFromServer();
        }

        public QueryResultNetworkPoolRecord()
            : base()
        {
        }
    
		internal override object GetSchemaObject()
		{
			QueryResultNetworkPoolRecordType result = new QueryResultNetworkPoolRecordType();

			result.id = Id;

            if (NetworkPoolType != null)
			{
				result.networkPoolType = (int)NetworkPoolType;
			
				result.networkPoolTypeSpecified = true;
			}
			else
			{
				result.networkPoolTypeSpecified = false;
			}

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

            result.type = Type;

            result.href = Href;

            result.AnyAttr = (XmlAttribute[])AnyAttr;

            // A null Link leaves result.Link unassigned. Otherwise each entry, which must be
            // non-null, is converted in index order into a new LinkType array of equal length.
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
