namespace EvteTo.VimAutomation.Cloud.Views
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Spring.Rest.CodeGen", "3.0.8.0")]
    public class AvailableNetworks : EvteTo.VimAutomation.Cloud.Views.VCloudExtensible
    {
        private EvteTo.VimAutomation.Cloud.Views.Reference[] _network;
        
        internal AvailableNetworks(EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType schemaObject, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, EvteTo.VimAutomation.Cloud.Views.CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType dataObject = ((EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType)(schemaObjectData));
            this._network = null;
            if ((dataObject.Network != null))
            {
                this._network = new EvteTo.VimAutomation.Cloud.Views.Reference[dataObject.Network.Length];
                for (int i = 0; (i < dataObject.Network.Length); i = (i + 1))
                {
                    this._network[i] = EvteTo.VimAutomation.Cloud.Views.SchemaConvertable.ConvertFromSchemaObject<Reference>(dataObject.Network[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }
        
        public AvailableNetworks()
        {
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Network", typeof(EvteTo.VimAutomation.Cloud.Views.Reference), IsNullable=false)]
        public EvteTo.VimAutomation.Cloud.Views.Reference[] Network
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
        
        /// <returns>
        /// Generated schema type instance.
        /// </returns>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType dataObject = new EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType();
            dataObject.AnyAttr = this.AnyAttr;
            if ((this.VCloudExtension != null))
            {
                dataObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1))
                {
                    dataObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            if ((this.Network != null))
            {
                dataObject.Network = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.Network.Length];
                for (int i = 0; (i < this.Network.Length); i = (i + 1))
                {
                    dataObject.Network[i] = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.Network[i].GetSchemaObject()));
                }
            }
            return dataObject;
        }
    }
}
