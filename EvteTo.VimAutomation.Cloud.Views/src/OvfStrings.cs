/*
 * Converts a localized string bundle between Strings_Type and a view with a language, a file
 * reference, extra attributes and an array of messages. PopulateFromSchemaObject copies the scalar
 * values directly and converts each message to a Strings_TypeMsg view. GetSchemaObject builds a
 * new Strings_Type from the properties, turning each message back into schema form through its own
 * GetSchemaObject. No server calls are made in this class.
 */
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class OvfStrings : SchemaConvertable
    {

        internal OvfStrings(EvteTo.VimAutomation.Cloud.Schema.Strings_Type schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.Strings_Type stringsType = (EvteTo.VimAutomation.Cloud.Schema.Strings_Type)schemaObjectData;
            this._lang = stringsType.lang;
            this._fileRef = stringsType.fileRef;
            this._anyAttr = stringsType.AnyAttr;
            // A null Msg array leaves _msg unchanged, while lang, fileRef and AnyAttr above are
            // overwritten on every call, even with null.
            if (stringsType.Msg != null)
            {
                this._msg = new Strings_TypeMsg[stringsType.Msg.Length];
                for (int i = 0; i < stringsType.Msg.Length; i += 1)
                {
                    this._msg[i] = SchemaConvertable.ConvertFromSchemaObject<Strings_TypeMsg>(stringsType.Msg[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }

        public OvfStrings()
        {

        }

        private string _lang;
        private string _fileRef;
        private XmlAttributeCollection _anyAttr;
        private Strings_TypeMsg[] _msg;


        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        public string FileRef
        {
            get { return _fileRef; }
            set { _fileRef = value; }
        }

        public XmlAttributeCollection AnyAttr
        {
            get { return _anyAttr; }
            set { _anyAttr = value; }
        }

        public Strings_TypeMsg[] Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }


        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.Strings_Type stringsType = new EvteTo.VimAutomation.Cloud.Schema.Strings_Type();

            stringsType.fileRef = this.FileRef;

            stringsType.lang = this.Lang;

            stringsType.AnyAttr = this.AnyAttr;

            // Messages are rebuilt into a new array of the same length and order; a null Msg gives
            // a null Msg in the output, and a null element throws when GetSchemaObject is called
            // on it.
            if (this.Msg != null)
            {
                stringsType.Msg = new EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg[this.Msg.Length];
                for (int i = 0; i < this.Msg.Length; i += 1)
                {
                    stringsType.Msg[i] = (EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg)this.Msg[i].GetSchemaObject(); ;
                }
            }
            return stringsType;
        }


    }
}
