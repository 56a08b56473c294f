/*
 * Maps between the schema References_Type and an editable view. PopulateFromSchemaObject copies
 * the schema's extra attributes and extension elements into fields and converts each file entry to
 * an OvfFile. GetSchemaObject builds a new References_Type from the properties, asking each
 * OvfFile for its own schema object. The internal constructor fills the view from a schema object
 * straight away, while the parameterless one leaves every field null for callers to set.
 */
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfReferences : SchemaConvertable
    {

        internal OvfReferences(EvteTo.VimAutomation.Cloud.Schema.References_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.References_Type referencesType = (EvteTo.VimAutomation.Cloud.Schema.References_Type)schemaObjectData;
            this._anyAttr = referencesType.AnyAttr;
            // A null File array leaves _file as it was; a non-null one is replaced by a new array
            // of the same length, converted element by element in the same order.
            if (referencesType.File != null)
            {
                this._file = new OvfFile[referencesType.File.Length];
                for (int i = 0; i < referencesType.File.Length; i += 1)
                {
                    this._file[i] = SchemaConvertable.ConvertFromSchemaObject<OvfFile>(referencesType.File[i], client);
                }

            }
            this._any = referencesType.Any;
            this.AfterUpdateFromServer();
        }

        public OvfReferences()
        {

        }

        private XmlAttributeCollection _anyAttr;
        private OvfFile[] _file;
        private XmlElement[] _any;


        public XmlAttributeCollection AnyAttr
        {
            get { return _anyAttr; }
            set { _anyAttr = value; }
        }

        public OvfFile[] File
        {
            get { return _file; }
            set { _file = value; }
        }

        public XmlElement[] Any
        {
            get { return _any; }
            set { _any = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.References_Type referencesType = new EvteTo.VimAutomation.Cloud.Schema.References_Type();

            referencesType.AnyAttr = this.AnyAttr;

            // A null File stays null in the output; every element must be non-null, because
            // GetSchemaObject is called on each one in turn.
            if (this.File != null)
            {
                referencesType.File = new EvteTo.VimAutomation.Cloud.Schema.File_Type[this.File.Length];
                for (int i = 0; i < this.File.Length; i += 1)
                {
                    referencesType.File[i] = (EvteTo.VimAutomation.Cloud.Schema.File_Type)this.File[i].GetSchemaObject(); ;
                }
            }

            referencesType.Any = this.Any;
            return referencesType;
        }


    }
}
