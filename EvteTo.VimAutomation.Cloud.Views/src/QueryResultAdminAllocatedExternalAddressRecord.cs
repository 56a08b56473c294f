/*
 * Views one row of an admin query over allocated external addresses: the network, IP address,
 * linked network and org, each held as a string. The QueryResultRecord base first fills href, id,
 * type, extra attributes and links, and then this class copies its four strings. GetSchemaObject
 * writes all of these back into a new schema record, including the inherited id, href, type and
 * links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QueryResultAdminAllocatedExternalAddressRecord class implementation
    /// </summary>
    public class QueryResultAdminAllocatedExternalAddressRecord : QueryResultRecord
    {
        /// <summary>
        /// These fields are copied as plain strings; an IP address or network value is neither
        /// parsed nor checked here.
        /// </summary>
        private string _network;
        private string _ipAddress;
        private string _linkedNetwork;
        private string _org;
       
        internal QueryResultAdminAllocatedExternalAddressRecord(Schema.QueryResultAdminAllocatedExternalAddressRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // The QueryResultRecord constructor has already run the virtual
            // PopulateFromSchemaObject, which dispatches to this override. This call therefore
            // populates the record a second time with the same values.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            // Fills href, id, type, extra attributes and links before this record's own fields are
            // read.
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.QueryResultAdminAllocatedExternalAddressRecordType schemaObject = ( Schema.QueryResultAdminAllocatedExternalAddressRecordType)(schemaObjectData);

            this._network = schemaObject.network;
            this._ipAddress = schemaObject.ipAddress;
            this._linkedNetwork = schemaObject.linkedNetwork;
            this._org = schemaObject.org;
            this.AfterUpdateFromServer();
        }

        public QueryResultAdminAllocatedExternalAddressRecord() : base()
        {
        }

        public string Network
        {
            get 
            { 
                return this._network;
            }
            set 
            { 
                this._network = value;
            }
        }
        
        public string IpAddress
        {
            get 
            { 
                return this._ipAddress;
            }
            set 
            { 
                this._ipAddress = value;
            }
        }
        
        public string LinkedNetwork
        {
            get 
            { 
                return this._linkedNetwork;
            }
            set 
            { 
                this._linkedNetwork = value;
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
        
		 
        internal override object GetSchemaObject()
        {
             
            Schema.QueryResultAdminAllocatedExternalAddressRecordType schemaObject = new Schema.QueryResultAdminAllocatedExternalAddressRecordType();

            // Inherited values are read through their public properties, so any edits made on this
            // view after population are what get written.
            schemaObject.id = this.Id;
            schemaObject.linkedNetwork = this.LinkedNetwork;
            schemaObject.org = this.Org;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.network = this.Network;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.ipAddress = this.IpAddress;
            // A null link collection leaves the schema links null. Otherwise LinkCollection's
            // Length and indexer drive the copy, producing one LinkType per link.
            if (this.Link!=null)
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for(int i=0;i<schemaObject.Link.Length;
                i++){
                    schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}
