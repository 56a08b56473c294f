using System;
using System.Xml;
using schema = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// AdminvAppNetwork Query Result record. 
    /// <para /> 
    /// This class represents information about a given VAppNetwork when executing a query in the context of system administrator.
    /// </summary>
    /// <remarks>
    /// These query results may provide a very convenient way to discover cloud status from a system administrator perspective. 
    /// Such queries are particularly useful when there are a large number of entities in the system. 
    /// You can execute a query using any of the metadata fields that can be specified as sort or filter criteria. 
    /// Typically, the sort and filter fields are those that have corresponding columns within the search results.
    /// </remarks>
    public class QueryResultAdminVAppNetworkRecord : QueryResultRecord
    {
        /// <summary>
        /// The base constructor gets the same schema object, then the network fields are filled
        /// from it.
        /// </summary>
        internal QueryResultAdminVAppNetworkRecord(schema.QueryResultAdminVAppNetworkRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);

        }

        /// <summary>
        /// Fills the network fields. Only IsIpScopeInherited and IsBusy depend on Specified flags;
        /// the strings are copied as they are, null included.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // A direct cast, so a schema object of the wrong type throws.
            schema.QueryResultAdminVAppNetworkRecordType schemaObject = (schema.QueryResultAdminVAppNetworkRecordType)schemaObjectData;

            _name = schemaObject.name;
            _org = schemaObject.org;
            // An unspecified flag keeps the earlier value instead of resetting it to null.
            if (schemaObject.isIpScopeInheritedSpecified)
            {
                _isIpScopeInherited = schemaObject.isIpScopeInherited;
            }
            _gateway = schemaObject.gateway;
            _netmask = schemaObject.netmask;
            _dns1 = schemaObject.dns1;
            _dns2 = schemaObject.dns2;
            _dnsSuffix = schemaObject.dnsSuffix;
            _vApp = schemaObject.vApp;
            _vappName = schemaObject.vappName;
            if (schemaObject.isBusySpecified)
            {
                _isBusy = schemaObject.isBusy;
            }

            // Called after all fields are set.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Create a new, empty Adminrecord.
        /// This is useful for sending to Query for sorting and filtering.
        /// </summary>
        public QueryResultAdminVAppNetworkRecord()
        {
        }

        /// <summary>
        /// The name of the VAppNetwork
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The name of the organization that the VAppNetwork is associated with.
        /// </summary>
         public string Org
        {
            get { return _org; }
            set { _org = value; }
        }

        /// <summary>
        ///  Is IP Pool inherited.
        /// True if the VAppNetwork has the same IP pool as the parent Network. False if it has its own IP Pool.
        /// </summary>
        public Nullable<bool> IsIpScopeInherited
        {
            get { return _isIpScopeInherited; }
            set { _isIpScopeInherited = value; }
        }
        
        /// <summary>
        /// IP Address of the gateway.
        /// </summary>
        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        /// <summary>
        /// The netmask.
        /// </summary>
        public string Netmask
        {
            get { return _netmask; }
            set { _netmask = value; }
        }

       /// <summary>
       /// IP Address of the primary DNS server for this IP pool.
       /// </summary>           
        public string Dns1
        {
            get { return _dns1; }
            set { _dns1 = value; }
        }
        
        /// <summary>
        /// IP Address of the secondary DNS server for this IP pool.
        /// </summary>   
        public string Dns2
        {
            get { return _dns2; }
            set { _dns2 = value; }
        }
        
        /// <summary>
        /// DNS search suffix for this IP pool.
        /// </summary>
        public string DnsSuffix
        {
            get { return _dnsSuffix; }
            set { _dnsSuffix = value; }
        }
        
        /// <summary>
        /// URI of the VApp if the vAppNetwork is vApp scoped, else null.
        /// </summary>
        public string VApp
        {
            get { return _vApp; }
            set { _vApp = value; }
        }

        /// <summary>
        /// Name of the VApp if the vAppNetwork is vApp scoped, else null.
        /// </summary>
        public string VappName
        {
            get { return _vappName; }
            set { _vappName = value; }
        }

        /// <summary>
        /// Whether the VAppNetwork is currently in the process of being created or modified.
        /// </summary>
        public Nullable<bool> IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        /// <summary>
        /// Builds the schema object for queries. The two nullable flags set or clear their
        /// Specified bits, so a null is left out rather than sent as false.
        /// </summary>
        internal override object GetSchemaObject()
        {
            schema.QueryResultAdminVAppNetworkRecordType schemaRecord =
                new schema.QueryResultAdminVAppNetworkRecordType();
                        
            schemaRecord.gateway = Gateway;
            schemaRecord.vApp = this.VApp;

            if (IsBusy != null)
            {
                schemaRecord.isBusy = IsBusy.Value;
                schemaRecord.isBusySpecified = true;
            }
            else
            {
                schemaRecord.isBusySpecified = false;
            }

            schemaRecord.type = Type;
            schemaRecord.org = this.Org;
            schemaRecord.dnsSuffix = DnsSuffix;

            if (IsIpScopeInherited != null)
            {
                schemaRecord.isIpScopeInherited = IsIpScopeInherited.Value;
                schemaRecord.isIpScopeInheritedSpecified = true;
            }
            else
            {
                schemaRecord.isIpScopeInheritedSpecified = false;
            }

            // The cast requires AnyAttr to be an XmlAttribute array or null.
            schemaRecord.AnyAttr = (XmlAttribute[]) AnyAttr;
            schemaRecord.netmask = Netmask;
            schemaRecord.vappName = VappName;
            schemaRecord.id = Id;            
            schemaRecord.dns1 = Dns1;
            schemaRecord.dns2 = Dns2;
            schemaRecord.name = Name;
            schemaRecord.href = Href;

            // A null Link stays null. Otherwise each link is converted in order into a new array
            // of the same length.
            if (this.Link != null)
            {
                schemaRecord.Link = new global::EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaRecord.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());
                }
            }
            return schemaRecord;
        }

        #region Private members ...

        private string _name;
        private string _org;
        private Nullable<bool> _isIpScopeInherited;
        private string _gateway;
        private string _netmask;
        private string _dns1;
        private string _dns2;
        private string _dnsSuffix;
        private string _vApp;
        private string _vappName;
        private Nullable<bool> _isBusy;
        #endregion
    }
}
