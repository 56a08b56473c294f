/*
 * Converts a single virtual system between VirtualSystem_Type and a view built on OvfContent. It
 * adds no fields of its own: populating defers entirely to the OvfContent base and then runs
 * AfterUpdateFromServer. GetSchemaObject writes the inherited Id, AnyAttr, Info, Name and Section
 * values into a new schema object.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfVirtualSystem : OvfContent
    {

        internal OvfVirtualSystem(EvteTo.VimAutomation.Cloud.Schema.VirtualSystem_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException if the data is not a VirtualSystem_Type.
            EvteTo.VimAutomation.Cloud.Schema.VirtualSystem_Type virtualSystemType = (EvteTo.VimAutomation.Cloud.Schema.VirtualSystem_Type)schemaObjectData;
            this.AfterUpdateFromServer();
        }

        public OvfVirtualSystem()
        {

        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.VirtualSystem_Type virtualSystemType = new EvteTo.VimAutomation.Cloud.Schema.VirtualSystem_Type();

            virtualSystemType.id = this.Id;

            virtualSystemType.AnyAttr = this.AnyAttr;

            if (this.Info != null)
            {
                virtualSystemType.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject(); ;
            }

            if (this.Name != null)
            {
                virtualSystemType.Name = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Name.GetSchemaObject(); ;
            }

            // Each section becomes the entry of the schema's Items array at the same index; a null
            // Section leaves Items null.
            if (this.Section != null)
            {
                virtualSystemType.Items = new EvteTo.VimAutomation.Cloud.Schema.Section_Type[this.Section.Length];
                for (int i = 0; i < this.Section.Length; i += 1)
                {
                    virtualSystemType.Items[i] = (EvteTo.VimAutomation.Cloud.Schema.Section_Type)this.Section[i].GetSchemaObject(); ;
                }
            }
            return virtualSystemType;
        }


    }
}
