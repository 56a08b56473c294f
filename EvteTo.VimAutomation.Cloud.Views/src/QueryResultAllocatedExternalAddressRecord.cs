/*
 * Carries one row of an allocated external address query: three strings on top of what
 * QueryResultRecord holds, converted both ways against the matching schema type. The internal
 * constructor passes the schema object to the base constructor and then to
 * PopulateFromSchemaObject. That method lets the base take its share first, copies network,
 * ipAddress and linkedNetwork, and calls AfterUpdateFromServer last. GetSchemaObject goes the
 * other way and builds a fresh schema object from the current property values, so anything changed
 * through the setters shows up there.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultAllocatedExternalAddressRecord : QueryResultRecord
    {

        private string _network;

        private string _ipAddress;

        private string _linkedNetwork;

        internal QueryResultAllocatedExternalAddressRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultAllocatedExternalAddressRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Runs after the base constructor returns, with the same schema object, so the three
            // fields end up holding its values.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Any object of another type makes this cast throw InvalidCastException.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultAllocatedExternalAddressRecordType sourceSchemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultAllocatedExternalAddressRecordType)schemaObjectData;
            this._network = sourceSchemaObject.network;
            this._ipAddress = sourceSchemaObject.ipAddress;
            this._linkedNetwork = sourceSchemaObject.linkedNetwork;
            // Called only after all three fields are copied.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves all three strings null, and GetSchemaObject then writes null for each.
        /// </summary>
        public QueryResultAllocatedExternalAddressRecord()
            : base()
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

        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.QueryResultAllocatedExternalAddressRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultAllocatedExternalAddressRecordType();
            schemaObject.id = this.Id;
            schemaObject.linkedNetwork = this.LinkedNetwork;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.network = this.Network;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])(this.AnyAttr);
            schemaObject.ipAddress = this.IpAddress;
            // A null Link leaves the schema Link unassigned. Otherwise each entry is converted by
            // its own GetSchemaObject into an array of the same length and order.
            if ((this.Link != null))
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1))
                {
                    schemaObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            return schemaObject;
        }
    }
}
