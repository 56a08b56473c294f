/*
 * Wraps a list of OvfRASD items as a view that can be read from and written back to the server
 * over REST. Items arrive as schema objects and are converted one by one into OvfRASD views.
 * GetSchemaObject turns them back, together with the inherited type, href, extensions and links.
 * UpdateViewData fetches the list with a GET and repopulates this instance, while
 * UpdateServerData_Task posts the current state and returns the server's task, which
 * UpdateServerData waits on.
 */
using Spring.Rest.Client.Support;
using System;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
// Disabling warning due to specific comment format expected.
#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Views {
    public class RasdItemsList : Resource {
        private OvfRASD[] _item;

        internal RasdItemsList(RasdItemsListType schemaObject, CloudClient client)
            : base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// A null Item array in the schema object leaves any earlier _item untouched, so a refresh
        /// without items keeps the old list.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            RasdItemsListType schemaObject = (RasdItemsListType)schemaObjectData;
            if (schemaObject.Item != null) {
                _item = new OvfRASD[schemaObject.Item.Length];
                for (int i = 0; i < schemaObject.Item.Length; i++) {
                    // Each item is converted with the same client, so the item views share this
                    // list's connection.
                    _item[i] = SchemaConvertable.ConvertFromSchemaObject<OvfRASD>(schemaObject.Item[i], client);
                }
            }

            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a view holding only its href; the item data stays empty until UpdateViewData
        /// fetches it.
        /// </summary>
        public RasdItemsList(string href, CloudClient client)
            : base(href, client) {
        }

        public RasdItemsList() {
        }

        public OvfRASD[] Item {
            get {
                return _item;
            }

            set {
                _item = value;
            }
        }

        internal override object GetSchemaObject() {
            RasdItemsListType schemaObject = new RasdItemsListType();
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = AnyAttr;
            if (VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int index = 0; index < VCloudExtension.Length; ++index) {
                    schemaObject.VCloudExtension[index] =
                        (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
                }
            }

            if (Link != null) {
                schemaObject.Link = new LinkType[Link.Length];
                for (int index = 0; index < Link.Length; ++index) {
                    schemaObject.Link[index] = (LinkType)Link[index].GetSchemaObject();
                }
            }

            // Items are turned back through each item's own GetSchemaObject and cast to RASD_Type;
            // a null Item leaves the schema's Item unset.
            if (Item != null) {
                schemaObject.Item = new RASD_Type[Item.Length];
                for (int index = 0; index < Item.Length; ++index) {
                    schemaObject.Item[index] = (RASD_Type)Item[index].GetSchemaObject();
                }
            }

            return schemaObject;
        }

        #region API Methods
        /// <summary>
        /// Reads from GetHref() and rewrites this instance in place. Any failure from the REST call
        /// is passed through ExceptionUtil.ConvertException and rethrown before repopulation, so
        /// the instance is unchanged in that case.
        /// </summary>
        public override void UpdateViewData() {
            RasdItemsListType schemaObject;
            try {
                schemaObject = Client.RestClient.GetForObject<RasdItemsListType>(GetHref());
            }
            catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }

            PopulateFromSchemaObject(schemaObject, Client);
        }

        public Task UpdateServerData_Task() {
            // Serializes the current in-memory state, including unsaved property changes;
            // BeforeUpdateServerData sees the schema object before it is sent.
            RasdItemsListType schemaObject = (RasdItemsListType)GetSchemaObject();
            BeforeUpdateServerData(schemaObject);
            // The callback writes the body as RasdItemsListType using the client's message
            // converters, and the extractor reads the reply as TaskType.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(
                schemaObject, typeof(RasdItemsListType), Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<TaskType> responseExtractor =
                new MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType schemaObjectResult;
            try {
                // Posts to Href, while UpdateViewData reads from GetHref(); errors are converted
                // like those from the read.
                schemaObjectResult = Client.RestClient.Execute(
                    Href, Spring.Http.HttpMethod.POST, requestCallback, responseExtractor);
            }
            catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }

            // Wraps the reply in a Task bound to the same client, so the caller can track the
            // server-side work.
            Task task = new Task(schemaObjectResult, Client);
            return task;
        }

        public void UpdateServerData() {
            Task task = UpdateServerData_Task();
            // Blocks on the returned task's Wait before returning.
            task.Wait();
        }
        #endregion
    }
}
