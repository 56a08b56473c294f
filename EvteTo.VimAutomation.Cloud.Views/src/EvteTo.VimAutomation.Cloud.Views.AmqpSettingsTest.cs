namespace EvteTo.VimAutomation.Cloud.Views
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Spring.Rest.CodeGen", "3.0.8.0")]
    public class AmqpSettingsTest : EvteTo.VimAutomation.Cloud.Views.Resource
    {
        private bool _valid;
        
        internal AmqpSettingsTest(EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType schemaObject, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, EvteTo.VimAutomation.Cloud.Views.CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType dataObject = ((EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType)(schemaObjectData));
            this._valid = dataObject.Valid;
            this.AfterUpdateFromServer();
        }
        
        public AmqpSettingsTest(string href, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(href, client)
        {
        }
        
        public AmqpSettingsTest()
        {
        }
        
        /// <summary>
        /// Response from the endpoint.
        /// </summary>
        public bool Valid
        {
            get
            {
                return this._valid;
            }
            set
            {
                this._valid = value;
            }
        }
        
        /// <returns>
        /// Generated schema type instance.
        /// </returns>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType dataObject = new EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType();
            dataObject.type = this.Type;
            dataObject.href = this.Href;
            dataObject.AnyAttr = this.AnyAttr;
            if ((this.VCloudExtension != null))
            {
                dataObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1))
                {
                    dataObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            if ((this.Link != null))
            {
                dataObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1))
                {
                    dataObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            dataObject.Valid = this.Valid;
            return dataObject;
        }
    }
}
