/*
 * Converts a collection of virtual systems between VirtualSystemCollection_Type and a view that
 * adds a Content array to the OvfContent base. When reading, every entry of the schema's Items
 * array is converted to an OvfContent. When writing, sections and content are merged into that
 * single Items array, with sections first. The inherited Id, AnyAttr, Info and Name are copied
 * across as in the single-system view.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfVirtualSystemCollection : OvfContent
    {

        internal OvfVirtualSystemCollection(EvteTo.VimAutomation.Cloud.Schema.VirtualSystemCollection_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VirtualSystemCollection_Type virtualSystemCollectionType = (EvteTo.VimAutomation.Cloud.Schema.VirtualSystemCollection_Type)schemaObjectData;
            // Every schema item goes through the OvfContent converter in order; a null Items array
            // leaves _content as it was.
            if (virtualSystemCollectionType.Items != null)
            {
                this._content = new OvfContent[virtualSystemCollectionType.Items.Length];
                for (int i = 0; i < virtualSystemCollectionType.Items.Length; i += 1)
                {
                    this._content[i] = SchemaConvertable.ConvertFromSchemaObject<OvfContent>(virtualSystemCollectionType.Items[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }

        public OvfVirtualSystemCollection()
        {

        }

        /// <summary>
        /// Child entries of the collection, each held as an OvfContent view.
        /// </summary>
        private OvfContent[] _content;


        public OvfContent[] Content
        {
            get { return _content; }
            set { _content = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.VirtualSystemCollection_Type virtualSystemCollectionType = new EvteTo.VimAutomation.Cloud.Schema.VirtualSystemCollection_Type();

            virtualSystemCollectionType.id = this.Id;

            virtualSystemCollectionType.AnyAttr = this.AnyAttr;

            if (this.Info != null)
            {
                virtualSystemCollectionType.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject(); ;
            }

            if (this.Name != null)
            {
                virtualSystemCollectionType.Name = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Name.GetSchemaObject(); ;
            }

            // Both Section and Content write to the same Items array. Content is handled second,
            // so when both are set it is placed after the sections that were written here.
            if (this.Section != null)
            {
                virtualSystemCollectionType.Items = new EvteTo.VimAutomation.Cloud.Schema.Section_Type[this.Section.Length];
                for (int i = 0; i < this.Section.Length; i += 1)
                {
                    virtualSystemCollectionType.Items[i] = (EvteTo.VimAutomation.Cloud.Schema.Section_Type)this.Section[i].GetSchemaObject(); ;
                }
            }

            // With Content null, Items holds the sections; with Content set, Items holds the
            // sections followed by the content.
            if (this.Content != null)
            {
                // Resize copies the existing entries into a longer array. With 2 sections and 3
                // content entries, offset is 2, the array grows to 5 and content lands at indexes
                // 2, 3 and 4; with no sections, Resize on null creates a new array of length 3 and
                // offset is 0.
                var items = virtualSystemCollectionType.Items;
                int offset = items != null ? items.Length : 0;
                System.Array.Resize(ref items, offset + this.Content.Length);
                for (int i = 0; i < this.Content.Length; i += 1)
                {
                    items[offset + i] = (EvteTo.VimAutomation.Cloud.Schema.Content_Type)this.Content[i].GetSchemaObject(); ;
                }
                // Resize replaces the local reference with a new array, so the result must be
                // written back to Items or the content would be lost.
                virtualSystemCollectionType.Items = items;
            }
            return virtualSystemCollectionType;
        }


    }
}
