/*
 * Holds a startup section as a view that can be read from the server and written back to it.
 * PopulateFromSchemaObject and GetSchemaObject convert between StartupSection_Type and the view,
 * converting each Item entry one at a time in both directions. UpdateViewData fetches the section
 * with a GET and repopulates this object in place. UpdateServerData_Task serializes the current
 * properties, sends them with a PUT and returns the server's task, and UpdateServerData waits on
 * that task. Exceptions raised around the REST calls are rethrown after conversion by
 * ExceptionUtil.
 */
using System;
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using Spring.Rest.Client;
using Spring.Http;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfStartupSection : OvfEnvelopeSection
    {

        internal OvfStartupSection(EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type startupSectionType = (EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type)schemaObjectData;
            if (startupSectionType.Item != null)
            {
                this._item = new StartupSection_TypeItem[startupSectionType.Item.Length];
                for (int i = 0; i < startupSectionType.Item.Length; i += 1)
                {
                    // Each schema item becomes a StartupSection_TypeItem view through the shared
                    // converter, so index i in _item matches index i in the schema array.
                    this._item[i] = SchemaConvertable.ConvertFromSchemaObject<StartupSection_TypeItem>(startupSectionType.Item[i], client);
                }
            }
            this._any = startupSectionType.Any;
            this.AfterUpdateFromServer();
        }

        public OvfStartupSection(string href, CloudClient client) : base(href, client)
        {
        }

        public OvfStartupSection()
        {
            
        }

        private StartupSection_TypeItem[] _item;
        private XmlElement[] _any;


        public StartupSection_TypeItem[] Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public XmlElement[] Any
        {
            get { return _any; }
            set { _any = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type startupSectionType = new EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type();


            // Required, AnyAttr and Info come from the OvfEnvelopeSection base; Info is serialized
            // only when it is set, so a null Info leaves the schema field at its default.
            startupSectionType.required = this.Required;

            startupSectionType.AnyAttr = this.AnyAttr;

            if (this.Info != null)
            {
                startupSectionType.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject(); ;
            }

            if (this.Item != null)
            {
                startupSectionType.Item = new EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem[this.Item.Length];
                for (int i = 0; i < this.Item.Length; i += 1)
                {
                    startupSectionType.Item[i] = (EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem)this.Item[i].GetSchemaObject(); ;
                }
            }

            startupSectionType.Any = this.Any;
            return startupSectionType;
        }


        /** <summary>
          * Update the in-memory representation of this object from the server.
          * </summary>
          */
        public override void UpdateViewData()
        {
            EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type schemaObject;
            try
            {
                schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type>(this.GetHref());
            }
            catch (Exception e)
            {
                // Callers receive the exception that ExceptionUtil.ConvertException builds from
                // the caught one and the client, not the original.
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
            // Repopulation runs only after a successful GET, so a failed request leaves the
            // current field values untouched.
            this.PopulateFromSchemaObject(schemaObject, this.Client);
        }


        public Task UpdateServerData_Task()
        {
            EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type)this.GetSchemaObject();
            // The hook receives the finished schema object before any request is built, so any
            // change it makes to schemaObject is what gets sent.
            this.BeforeUpdateServerData(schemaObject);

            // The request body is written by the RestClient's own message converters, typed as
            // StartupSection_Type, and the reply is read back by the same converters as a
            // TaskType.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.StartupSection_Type), this.Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);

            EvteTo.VimAutomation.Cloud.Schema.TaskType output;
            try
            {
                output = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
            Task task = new Task(output, Client);
            return task;
        }

        public void UpdateServerData()
        {
            Task Task1;
            Task1 = this.UpdateServerData_Task();
            // Wait is called on the task returned by the PUT, so this method returns only after
            // that Wait returns.
            Task1.Wait();
        }


    }
}
