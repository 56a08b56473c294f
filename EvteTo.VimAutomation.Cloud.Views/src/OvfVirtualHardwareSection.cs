/*
 * Represents a virtual machine's hardware section: a system description (OvfVSSD), a list of
 * resource items (OvfRASD) and extension elements, plus fetchers for individual hardware
 * resources. PopulateFromSchemaObject and GetSchemaObject convert between the view and
 * VirtualHardwareSection_Type, with the OvfEnvelopeSection base handling Required, AnyAttr and
 * Info. UpdateViewData reloads the section with a GET. UpdateServerData_Task sends the whole
 * section back with a PUT and wraps the returned TaskType in a Task, and UpdateServerData waits on
 * that task. Each Get method appends a fixed path to Href and fetches the view at that address
 * through the client.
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
    public class OvfVirtualHardwareSection : OvfEnvelopeSection
    {

        internal OvfVirtualHardwareSection(EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type virtualHardwareSectionType = (EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type)schemaObjectData;
            this._id = virtualHardwareSectionType.id;
            this._transport = virtualHardwareSectionType.transport;
            this._system = SchemaConvertable.ConvertFromSchemaObject<OvfVSSD>(virtualHardwareSectionType.System, client);
            // With Item null, _item keeps its earlier value; otherwise it is replaced by a new
            // array converted in order.
            if (virtualHardwareSectionType.Item != null)
            {
                this._item = new OvfRASD[virtualHardwareSectionType.Item.Length];
                for (int i = 0; i < virtualHardwareSectionType.Item.Length; i += 1)
                {
                    this._item[i] = SchemaConvertable.ConvertFromSchemaObject<OvfRASD>(virtualHardwareSectionType.Item[i], client);
                }
            }
            this._any = virtualHardwareSectionType.Any;
            this.AfterUpdateFromServer();
        }

        public OvfVirtualHardwareSection(string href, CloudClient client) : base(href, client)
        {
        }

        public OvfVirtualHardwareSection()
        {
        }

        /// <summary>
        /// Id and Transport start as empty strings rather than null, so a new object serializes
        /// empty id and transport values until they are set; populating replaces them with the
        /// schema's values, which may be null.
        /// </summary>
        private string _id = "";
        private string _transport = "";
        private OvfVSSD _system;
        private OvfRASD[] _item;
        private XmlElement[] _any;


        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Transport
        {
            get { return _transport; }
            set { _transport = value; }
        }

        public OvfVSSD System
        {
            get { return _system; }
            set { _system = value; }
        }

        public OvfRASD[] Item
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
            EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type virtualHardwareSectionType = new EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type();

            virtualHardwareSectionType.id = this.Id;

            virtualHardwareSectionType.transport = this.Transport;
            virtualHardwareSectionType.required = this.Required;

            virtualHardwareSectionType.AnyAttr = this.AnyAttr;

            if (this.Info != null)
            {
                virtualHardwareSectionType.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject(); ;
            }

            // System and Item are serialized only when set, each through the child's own
            // GetSchemaObject; a null System or Item leaves that schema field unset.
            if (this.System != null)
            {
                virtualHardwareSectionType.System = (EvteTo.VimAutomation.Cloud.Schema.VSSD_Type)this.System.GetSchemaObject(); ;
            }

            if (this.Item != null)
            {
                virtualHardwareSectionType.Item = new EvteTo.VimAutomation.Cloud.Schema.RASD_Type[this.Item.Length];
                for (int i = 0; i < this.Item.Length; i += 1)
                {
                    virtualHardwareSectionType.Item[i] = (EvteTo.VimAutomation.Cloud.Schema.RASD_Type)this.Item[i].GetSchemaObject(); ;
                }
            }

            virtualHardwareSectionType.Any = this.Any;
            return virtualHardwareSectionType;
        }


        /** <summary>
          * Update the in-memory representation of this object from the server.
          * </summary>
          */
        public override void UpdateViewData()
        {
            EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type schemaObject;
            try
            {
                // GetHref supplies the address to read, and the response is deserialized directly
                // as a VirtualHardwareSection_Type.
                schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type>(this.GetHref());
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
            // Repopulation happens only after the GET succeeds, so on failure the object keeps its
            // current values.
            this.PopulateFromSchemaObject(schemaObject, this.Client);
        }


        /** <summary>
          * Reconfigure the virtual machine to present a different virtual hardware.
          * </summary>
          */
        public Task UpdateServerData_Task()
        {
            EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type)this.GetSchemaObject();
            // BeforeUpdateServerData receives the same schemaObject instance that is sent later,
            // so anything it changes becomes part of the PUT body.
            this.BeforeUpdateServerData(schemaObject);

            // The callback writes the body through the RestClient's message converters as a
            // VirtualHardwareSection_Type, and the extractor reads the reply as a TaskType with
            // the same converters.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.VirtualHardwareSection_Type), this.Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);

            EvteTo.VimAutomation.Cloud.Schema.TaskType output;
            try
            {
                // The PUT targets Href; any exception raised while sending the request or reading
                // the reply is replaced by the one ExceptionUtil.ConvertException builds.
                output = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
            // The returned Task wraps the server's TaskType together with the same client.
            Task task = new Task(output, Client);
            return task;
        }

        /** <summary>
          * Reconfigure the virtual machine to present a different virtual hardware.
          * </summary>
          */
        public void UpdateServerData()
        {
            Task Task1;
            Task1 = this.UpdateServerData_Task();
            // The method returns only after Wait returns on the task from UpdateServerData_Task.
            Task1.Wait();
        }


        /** <summary>
          * 
          *  Returns cpu settings for the virtual machine
          * 
          *  Output: A URI to the cpu settings
          * 
          * </summary>
          */
        public virtual OvfRASD GetCpu()
        {
            // BuildUrl joins Href with "/cpu". The cast sits inside the try, so if the view at
            // that address is not an OvfRASD, the InvalidCastException is converted by
            // ExceptionUtil like any request error; a null view is returned as null.
            string uri = CommonUtils.BuildUrl(this.Href, "/cpu");
            try
            {
                return ((OvfRASD)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }

        /** <summary>
          * 
          *  Returns disk settings for the virtual machine
          * 
          *  Output: A URI to the disk settings
          * 
          * </summary>
          */
        public virtual RasdItemsList GetDisks()
        {
            // Follows the same pattern as GetCpu with "/disks", except that the result is cast to
            // RasdItemsList.
            string uri = CommonUtils.BuildUrl(this.Href, "/disks");
            try
            {
                return ((RasdItemsList)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }

        /** <summary>
          * 
          *  Returns media settings for the virtual machine
          * 
          *  Output: A URI to the media settings
          * 
          * </summary>
          */
        public virtual RasdItemsList GetMedia()
        {
            // Media items are fetched from Href plus "/media" and cast to RasdItemsList, with
            // errors converted in the same way.
            string uri = CommonUtils.BuildUrl(this.Href, "/media");
            try
            {
                return ((RasdItemsList)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }

        /** <summary>
          * 
          *  Returns memory settings for the virtual machine
          * 
          *  Output: A URI to the memory settings
          * 
          * </summary>
          */
        public virtual OvfRASD GetMemory()
        {
            // Memory, like cpu, is read as a single OvfRASD, here from Href plus "/memory".
            string uri = CommonUtils.BuildUrl(this.Href, "/memory");
            try
            {
                return ((OvfRASD)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }

        /** <summary>
          * 
          *  Returns network card settings for the virtual machine
          * 
          *  Output: A URI to the network card settings
          * 
          * </summary>
          */
        public virtual RasdItemsList GetNetworkCards()
        {
            // Network cards come back as a RasdItemsList from Href plus "/networkCards".
            string uri = CommonUtils.BuildUrl(this.Href, "/networkCards");
            try
            {
                return ((RasdItemsList)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }

        /** <summary>
          * 
          *  Returns serial port settings for the virtual machine
          * 
          *  Output: A URI to the serial port settings
          * 
          * </summary>
          */
        public virtual RasdItemsList GetSerialPorts()
        {
            // Serial ports follow the same list pattern and are fetched from Href plus
            // "/serialPorts".
            string uri = CommonUtils.BuildUrl(this.Href, "/serialPorts");
            try
            {
                return ((RasdItemsList)(this.Client.GetView(uri)));
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, this.Client);
            }
        }


    }
}
