/*
 * Converts a resource allocation section between its schema form and a view whose Item array holds
 * OvfRASD entries. PopulateFromSchemaObject lets the OvfEnvelopeSection base fill the inherited
 * fields, then converts each schema item and keeps the extension elements. GetSchemaObject goes
 * the other way: it writes the inherited Required, AnyAttr and Info values, as well as Item and
 * Any, into a new ResourceAllocationSection_Type. The href constructor passes the address to the
 * base and sets no fields of its own.
 */
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using Spring.Rest.Client;
using Spring.Http;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfResourceAllocationSection : OvfEnvelopeSection
    {

        internal OvfResourceAllocationSection(EvteTo.VimAutomation.Cloud.Schema.ResourceAllocationSection_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base call comes first, so the inherited fields are set before this class adds
            // its own and before AfterUpdateFromServer runs at the end.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.ResourceAllocationSection_Type resourceAllocationSectionType = (EvteTo.VimAutomation.Cloud.Schema.ResourceAllocationSection_Type)schemaObjectData;
            // When Item is null, the existing _item array is kept rather than cleared.
            if (resourceAllocationSectionType.Item != null)
            {
                this._item = new OvfRASD[resourceAllocationSectionType.Item.Length];
                for (int i = 0; i < resourceAllocationSectionType.Item.Length; i += 1)
                {
                    this._item[i] = SchemaConvertable.ConvertFromSchemaObject<OvfRASD>(resourceAllocationSectionType.Item[i], client);
                }
            }
            this._any = resourceAllocationSectionType.Any;
            this.AfterUpdateFromServer();
        }

        public OvfResourceAllocationSection(string href, CloudClient client) : base(href, client)
        {
        }

        public OvfResourceAllocationSection()
        {
            
        }

        private OvfRASD[] _item;
        private XmlElement[] _any;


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
            EvteTo.VimAutomation.Cloud.Schema.ResourceAllocationSection_Type resourceAllocationSectionType = new EvteTo.VimAutomation.Cloud.Schema.ResourceAllocationSection_Type();


            resourceAllocationSectionType.required = this.Required;

            resourceAllocationSectionType.AnyAttr = this.AnyAttr;

            if (this.Info != null)
            {
                resourceAllocationSectionType.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject(); ;
            }

            // Each item is turned back into a RASD_Type by its own GetSchemaObject, keeping index
            // order; a null element in Item throws at this point.
            if (this.Item != null)
            {
                resourceAllocationSectionType.Item = new EvteTo.VimAutomation.Cloud.Schema.RASD_Type[this.Item.Length];
                for (int i = 0; i < this.Item.Length; i += 1)
                {
                    resourceAllocationSectionType.Item[i] = (EvteTo.VimAutomation.Cloud.Schema.RASD_Type)this.Item[i].GetSchemaObject(); ;
                }
            }

            resourceAllocationSectionType.Any = this.Any;
            return resourceAllocationSectionType;
        }

    }
}
