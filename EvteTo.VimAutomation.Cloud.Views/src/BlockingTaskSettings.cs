/*
 * Wraps the settings that govern blocking tasks: the timeout action, the timeout length in
 * milliseconds and the list of task operations. The object can be read from the server with
 * UpdateViewData, or edited and sent back with UpdateServerData, which returns a fresh instance
 * built from the server's reply. GetOperations fetches the operation list from its own
 * sub-address. Every server call converts failures with ExceptionUtil.ConvertException before
 * rethrowing them.
 */
using System;
using System.Linq;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
    using CIS = EvteTo.VimAutomation.Cloud.Schema;

    
    public class BlockingTaskSettings : Resource
    {

        private string _timeoutAction;

        /// <summary>
        /// Nested view converted from schema data by SchemaConvertable. It is written back only
        /// when it is non-null.
        /// </summary>
        private TaskOperationList _blockingTaskOperations;

        /// <summary>
        /// A plain long rather than a nullable one, so it is always sent back. It is 0 when never
        /// populated or set.
        /// </summary>
        private long _timeoutInMilliseconds;

        internal BlockingTaskSettings(CIS.BlockingTaskSettingsType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            CIS.BlockingTaskSettingsType typedObject = (CIS.BlockingTaskSettingsType)schemaObjectData;
            _timeoutAction = typedObject.TimeoutAction;
            // Converts the nested operation list with the same client, so the nested view can make
            // its own server calls.
            _blockingTaskOperations = SchemaConvertable.ConvertFromSchemaObject<TaskOperationList>(typedObject.BlockingTaskOperations, client);
            _timeoutInMilliseconds = typedObject.TimeoutInMilliseconds;
            AfterUpdateFromServer();
        }

        public BlockingTaskSettings(string href, CloudClient client)
            : base(href, client)
        {
        }

        public BlockingTaskSettings()
            : base()
        {
        }

        public string TimeoutAction
        {
            get
            {
                return this._timeoutAction;
            }
            set
            {
                this._timeoutAction = value;
            }
        }

        public TaskOperationList BlockingTaskOperations
        {
            get
            {
                return this._blockingTaskOperations;
            }
            set
            {
                this._blockingTaskOperations = value;
            }
        }

        public long TimeoutInMilliseconds
        {
            get
            {
                return this._timeoutInMilliseconds;
            }
            set
            {
                this._timeoutInMilliseconds = value;
            }
        }

        internal override object GetSchemaObject()
        {
            CIS.BlockingTaskSettingsType typedObject = new CIS.BlockingTaskSettingsType();
            typedObject.type = this.Type;
            typedObject.href = this.Href;
            typedObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                typedObject.VCloudExtension = new CIS.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    typedObject.VCloudExtension[i] = (CIS.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                typedObject.Link = new CIS.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    typedObject.Link[i] = (CIS.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            typedObject.TimeoutAction = this.TimeoutAction;
            if (this.BlockingTaskOperations != null)
            {
                typedObject.BlockingTaskOperations = (CIS.TaskOperationListType)this.BlockingTaskOperations.GetSchemaObject();
            }
            // Written unconditionally, so an instance created with the parameterless constructor
            // sends 0 unless a value is set.
            typedObject.TimeoutInMilliseconds = this.TimeoutInMilliseconds;
            return typedObject;
        }

        /// <summary>
        /// Refreshes the view data by fetching it from the server. The representation that is returned is used to repopulate the current instance with the fresh server data.
        /// </summary>
        public override void UpdateViewData()
        {
            CIS.BlockingTaskSettingsType schemaObj;
            try
            {
                schemaObj = Client.RestClient.GetForObject<CIS.BlockingTaskSettingsType>(GetHref());
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // Repopulates this instance in place with the data just fetched.
            PopulateFromSchemaObject(schemaObj, this.Client);
        }

        /// <summary>
        /// Sends the current settings to the server with a PUT request and returns a new instance built from the representation that is returned.
        /// </summary>
        public BlockingTaskSettings UpdateServerData()
        {
            // Snapshot of the current property values. Changes made after this line are not sent.
            CIS.BlockingTaskSettingsType schemaObject = (CIS.BlockingTaskSettingsType)GetSchemaObject();
            // Gives the base a chance to adjust the schema object before it is serialised.
            BeforeUpdateServerData(schemaObject);
            // Both the request callback and the response extractor use the client's message
            // converters, so the body is written and read with the same formats the client uses
            // elsewhere.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(CIS.BlockingTaskSettingsType), Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<CIS.BlockingTaskSettingsType> responseExtractor = new MessageConverterResponseExtractor<CIS.BlockingTaskSettingsType>(Client.RestClient.MessageConverters);
            CIS.BlockingTaskSettingsType returnedSchemaObject;
            try
            {
                // The PUT goes to Href itself, so Href must be set.
                returnedSchemaObject = Client.RestClient.Execute<CIS.BlockingTaskSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // The reply becomes a new instance, and this object is not refreshed. Callers wanting
            // the server's values should use the returned object.
            EvteTo.VimAutomation.Cloud.Views.BlockingTaskSettings returnedObject = new EvteTo.VimAutomation.Cloud.Views.BlockingTaskSettings(returnedSchemaObject, this.Client);
            return returnedObject;
        }

        /// <summary>
        /// Fetches the task operation list from the "/operations" address of these settings.
        /// </summary>
        /// <returns>The task operation summary URLs.</returns>
        public virtual TaskOperationList GetOperations(
        )
        {
            string requestUrl = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.BuildUrl(this.Href, "/operations");
            try
            {
                // The cast sits inside the try block, so a view of another type also surfaces
                // through ExceptionUtil.ConvertException.
                EvteTo.VimAutomation.Cloud.Views.TaskOperationList returnedView = (EvteTo.VimAutomation.Cloud.Views.TaskOperationList)this.Client.GetView(requestUrl);
                return returnedView;
            }
            catch (System.Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

    }
}
