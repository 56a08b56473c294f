namespace EvteTo.VimAutomation.Cloud.Views
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Spring.Rest.CodeGen", "3.0.8.0")]
    public class AmqpSettings : EvteTo.VimAutomation.Cloud.Views.Resource
    {
        private string _amqpHost;
        
        private int _amqpPort;
        
        private string _amqpUsername;
        
        private string _amqpPassword;
        
        private string _amqpExchange;
        
        private string _amqpVHost;
        
        private bool _amqpUseSSL;
        
        internal AmqpSettings(EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType schemaObject, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, EvteTo.VimAutomation.Cloud.Views.CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType dataObject = ((EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType)(schemaObjectData));
            this._amqpHost = dataObject.AmqpHost;
            this._amqpPort = dataObject.AmqpPort;
            this._amqpUsername = dataObject.AmqpUsername;
            this._amqpPassword = dataObject.AmqpPassword;
            this._amqpExchange = dataObject.AmqpExchange;
            this._amqpVHost = dataObject.AmqpVHost;
            this._amqpUseSSL = dataObject.AmqpUseSSL;
            this.AfterUpdateFromServer();
        }
        
        public AmqpSettings(string href, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(href, client)
        {
        }
        
        public AmqpSettings()
        {
        }
        
        public string AmqpHost
        {
            get
            {
                return this._amqpHost;
            }
            set
            {
                this._amqpHost = value;
            }
        }
        
        public int AmqpPort
        {
            get
            {
                return this._amqpPort;
            }
            set
            {
                this._amqpPort = value;
            }
        }
        
        public string AmqpUsername
        {
            get
            {
                return this._amqpUsername;
            }
            set
            {
                this._amqpUsername = value;
            }
        }
        
        public string AmqpPassword
        {
            get
            {
                return this._amqpPassword;
            }
            set
            {
                this._amqpPassword = value;
            }
        }
        
        public string AmqpExchange
        {
            get
            {
                return this._amqpExchange;
            }
            set
            {
                this._amqpExchange = value;
            }
        }
        
        public string AmqpVHost
        {
            get
            {
                return this._amqpVHost;
            }
            set
            {
                this._amqpVHost = value;
            }
        }
        
        /// <summary>
        /// Whether to use SSL for AMQP connection.
        /// </summary>
        public bool AmqpUseSSL
        {
            get
            {
                return this._amqpUseSSL;
            }
            set
            {
                this._amqpUseSSL = value;
            }
        }
        
        /// <returns>
        /// Generated schema type instance.
        /// </returns>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType dataObject = new EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType();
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
            dataObject.AmqpHost = this.AmqpHost;
            dataObject.AmqpPort = this.AmqpPort;
            dataObject.AmqpUsername = this.AmqpUsername;
            dataObject.AmqpPassword = this.AmqpPassword;
            dataObject.AmqpExchange = this.AmqpExchange;
            dataObject.AmqpVHost = this.AmqpVHost;
            dataObject.AmqpUseSSL = this.AmqpUseSSL;
            return dataObject;
        }
        
        public override void UpdateViewData()
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType schemaObject;
            try
            {
                schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType>(this.GetHref(), new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            this.PopulateFromSchemaObject(schemaObject, this.Client);
        }
        
        public AmqpSettings UpdateServerData()
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType)(this.GetSchemaObject()));
            this.BeforeUpdateServerData(schemaObject);
            System.Type parameterizedType = typeof(EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType);
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, parameterizedType, this.Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType>(this.Client.RestClient.MessageConverters);
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType newSchemaObject;
            try
            {
                newSchemaObject = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.AmqpSettings returnObject = new EvteTo.VimAutomation.Cloud.Views.AmqpSettings(newSchemaObject, this.Client);
            return returnObject;
        }
        
        public virtual EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest Test(string amqpVHost, string amqpExchange, int amqpPort, string amqpUsername, bool amqpUseSSL, string amqpPassword, string amqpHost, EvteTo.VimAutomation.Cloud.Views.Link[] link, string type, string href)
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType requestBody = new EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType();
            requestBody.AmqpVHost = amqpVHost;
            requestBody.AmqpExchange = amqpExchange;
            requestBody.AmqpPort = amqpPort;
            requestBody.AmqpUsername = amqpUsername;
            requestBody.AmqpUseSSL = amqpUseSSL;
            requestBody.AmqpPassword = amqpPassword;
            requestBody.AmqpHost = amqpHost;
            requestBody.Link = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ConvertArrayToSchemaObject<EvteTo.VimAutomation.Cloud.Views.Link, EvteTo.VimAutomation.Cloud.Schema.LinkType>(link);
            requestBody.type = type;
            requestBody.href = href;
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType schemaObject;
            string operationHref = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/settings/amqp/action/test");
            try
            {
                schemaObject = this.Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType>(operationHref, requestBody, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest returnObject = new EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest(schemaObject, this.Client);
            return returnObject;
        }
        
        public virtual EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest Test(EvteTo.VimAutomation.Cloud.Views.AmqpSettings amqpSettings)
        {
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType requestBody = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType>(amqpSettings);
            EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType schemaObject;
            string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/settings/amqp/action/test");
            try
            {
                schemaObject = this.Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsTestType>(href, requestBody, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest returnObject = new EvteTo.VimAutomation.Cloud.Views.AmqpSettingsTest(schemaObject, this.Client);
            return returnObject;
        }
    }
}
