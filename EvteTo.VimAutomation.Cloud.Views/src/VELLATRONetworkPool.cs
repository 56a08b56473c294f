/*
 * Represents a network pool of this kind as a view with a full round trip to the server. Reading
 * goes through the schema constructor or UpdateViewData, and both end in PopulateFromSchemaObject.
 * Writing goes through UpdateServerData, which takes the object from GetSchemaObject, strips
 * schema-instance attributes in BeforeUpdateServerData and sends the result with PUT to the href.
 * Deletion is a DELETE on the same href that yields a server task, which is either returned or
 * waited on.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Types.V1;
using Originals = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class VELLATRONetworkPool : NetworkPool
    {
        /// <summary>
        /// Filters only the outgoing schema object: attributes in the XML Schema instance namespace
        /// are dropped and all others are kept in order. The result is a new array, so the view's
        /// own AnyAttr, which GetSchemaObject put into the schema object by reference, keeps every
        /// attribute. A null input, or a null or empty AnyAttr, is left unchanged.
        /// </summary>
        internal void BeforeUpdateServerData(Object objectToSend)
        {
            if (objectToSend != null)
            {
                // A non-null object that is not a VELLATRONetworkPoolType makes this cast throw
                // InvalidCastException.
                var converted = (Originals.VELLATRONetworkPoolType)objectToSend;

                if (converted.AnyAttr != null && converted.AnyAttr.Length > 0)
                {
                    List<XmlAttribute> keptAttributes = new List<XmlAttribute> { };
                    foreach (var item in converted.AnyAttr)
                    {
                        if (item.NamespaceURI != "http://www.w3.org/2001/XMLSchema-instance")
                        {
                            keptAttributes.Add(item);
                        }
                    }

                    converted.AnyAttr = keptAttributes.ToArray();
                }
            }
        }

        /// <summary>
        /// Subclass constructors pass their schema objects through here, so this call dispatches to
        /// the most derived PopulateFromSchemaObject, which for a fence pool also fills its fence
        /// fields.
        /// </summary>
        internal VELLATRONetworkPool(Originals.VELLATRONetworkPoolType schemaObject, CloudClient client)
            : base((Originals.NetworkPoolType)schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Base fields are filled first, then AfterUpdateFromServer runs once this level is
        /// complete. The argument must be a VELLATRONetworkPoolType or the cast throws.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Originals.VELLATRONetworkPoolType schemaObject = (Originals.VELLATRONetworkPoolType)schemaObjectData;
            this.AfterUpdateFromServer();
        }

        public VELLATRONetworkPool(string href, CloudClient client)
            : base(href, client)
        { }

        public VELLATRONetworkPool()
        { }

        internal override object GetSchemaObject()
        {
            Originals.VELLATRONetworkPoolType schemaObject = new Originals.VELLATRONetworkPoolType();
            schemaObject.id = this.Id;
            if (this.Status != null)
            {
                schemaObject.status = this.Status.Value;
                schemaObject.statusSpecified = true;
            }
            else
            {
                schemaObject.statusSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            // The attribute array is shared, not copied, which is why BeforeUpdateServerData
            // replaces it rather than editing it.
            schemaObject.AnyAttr = this.AnyAttr;

            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new Originals.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (Originals.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                schemaObject.Link = new Originals.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (Originals.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (Originals.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Files != null)
            {
                schemaObject.Files = (Originals.FilesListType)this.Files.GetSchemaObject();
            }
            return schemaObject;
        }

        /// <summary>
        /// Refreshes this instance in place from a GET on GetHref(), unlike UpdateServerData, which
        /// leaves this object alone and returns a new one.
        /// </summary>
        public override void UpdateViewData()
        {
            Originals.VELLATRONetworkPoolType response = null;
            try
            {
                response = this.Client.RestClient.GetForObject<Originals.VELLATRONetworkPoolType>(this.GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            this.PopulateFromSchemaObject(response, this.Client);
        }

        /// <summary>
        /// Sends DELETE to the href with an Accept header for the task type, then wraps the
        /// returned TaskType in a Task view bound to the same client.
        /// </summary>
        public Task Delete_Task()
        {
            var requestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(typeof(Originals.TaskType), this.Client.RestClient.MessageConverters);
            var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<Originals.TaskType>(this.Client.RestClient.MessageConverters);

            Originals.TaskType response = null;
            try
            {
                response = this.Client.RestClient.Execute<Originals.TaskType>(this.Href, Spring.Http.HttpMethod.DELETE, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            var output = new Task(response, this.Client);
            return output;
        }

        /// <summary>
        /// Sends the same request as Delete_Task and then calls Wait on the resulting task, so
        /// whatever waiting that type does finishes before Delete returns.
        /// </summary>
        public void Delete()
        {
            Task deleteTask = this.Delete_Task();
            deleteTask.Wait();
        }

        public VELLATRONetworkPool UpdateServerData()
        {
            // GetSchemaObject is virtual, so a derived view supplies its own schema object here;
            // that object is filtered and then handed to the request callback used by the PUT.
            Originals.VELLATRONetworkPoolType schemaObject = (Originals.VELLATRONetworkPoolType)this.GetSchemaObject();
            this.BeforeUpdateServerData(schemaObject);
            var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(Originals.VELLATRONetworkPoolType), this.Client.RestClient.MessageConverters);
            var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<Originals.VELLATRONetworkPoolType>(this.Client.RestClient.MessageConverters);

            Originals.VELLATRONetworkPoolType response = null;
            try
            {
                response = this.Client.RestClient.Execute<Originals.VELLATRONetworkPoolType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            // The reply becomes a new VELLATRONetworkPool even when this instance is a subclass,
            // and this instance is not updated.
            var output = new VELLATRONetworkPool(response, this.Client);
            return output;
        }
    }
}
