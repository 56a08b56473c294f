using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Top-level element for OVF package files. Specifies meta-data about the OVF package contents and the checksums of the files.
    /// </summary>
    public class Envelope : SchemaConvertable
    {
        /// <summary>
        /// Used only for objects made with the parameterless constructor; populating from the
        /// server replaces it even with null.
        /// </summary>
        private string _lang = "en-US";
        private XmlAttributeCollection _anyAttr;
        private OvfReferences _references;
        private OvfEnvelopeSection[] _section;
        private OvfContent _content;
        private OvfStrings[] _strings;

        //Schema Constructor
        internal Envelope(Schema.EnvelopeType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.EnvelopeType schemaObject = (Schema.EnvelopeType)schemaObjectData;
            this._lang = schemaObject.lang;
            // The cast throws if the schema object's attributes are not an XmlAttributeCollection.
            this._anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;
            this._references = SchemaConvertable.ConvertFromSchemaObject<OvfReferences>(schemaObject.References, client);
            // A missing section list stays null and is not turned into an empty array;
            // GetSchemaObject then leaves it out in turn.
            if (schemaObject.Items != null)
            {
                this._section = new OvfEnvelopeSection[schemaObject.Items.Length];
                for (int i = 0; i < schemaObject.Items.Length; i++)
                {
                    // The schema names the section list "Items" and the single content "Item";
                    // they map to Section and Content.
                    this._section[i] = SchemaConvertable.ConvertFromSchemaObject<OvfEnvelopeSection>(schemaObject.Items[i], client);
                }
            }
            this._content = SchemaConvertable.ConvertFromSchemaObject<OvfContent>(schemaObject.Item, client);
            // Same null rule as the sections: no Strings element gives a null array.
            if (schemaObject.Strings != null)
            {
                this._strings = new OvfStrings[schemaObject.Strings.Length];
                for (int i = 0; i < schemaObject.Strings.Length; i++)
                {
                    this._strings[i] = SchemaConvertable.ConvertFromSchemaObject<OvfStrings>(schemaObject.Strings[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public Envelope()
        {
        }

        /// <summary>
        /// <para type="description">
        /// Attribute that indicates the language used in this OVF envelope.
        /// </para>
        /// </summary>
        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Collection containing any XML attributes on the Envelope.
        /// </para>
        /// </summary>
        public XmlAttributeCollection AnyAttr
        {
            get { return _anyAttr; }
            set { _anyAttr = value; }
        }

        /// <summary>
        /// <para type="description">
        /// The list of external files. Maps files to an ovf identifier, which can be used throughout the rest of the OVF envelope to reference external data (for example, the disk attribute).
        /// </para>
        /// </summary>
        public OvfReferences References
        {
            get { return _references; }
            set { _references = value; }
        }

        /// <summary>
        /// <para type="description">
        /// The meta-data sections of the OVF envelope.
        /// </para>
        /// </summary>
        public OvfEnvelopeSection[] Section
        {
            get { return _section; }
            set { _section = value; }
        }

        /// <summary>
        /// <para type="description">
        /// The root virtual machine or collection of virtual machines. There may be one or more of these elements.
        /// </para>
        /// </summary>
        public OvfContent Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Contains localized strings in the case of a multilingual OVF.
        /// </para>
        /// </summary>
        public OvfStrings[] Strings
        {
            get { return _strings; }
            set { _strings = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.EnvelopeType resultObject = new Schema.EnvelopeType();
            resultObject.lang = this.Lang;
            // The attribute collection is assigned as is, not copied, so the view and the schema
            // object share it.
            resultObject.AnyAttr = this.AnyAttr;
            if (this.References != null)
            {
                resultObject.References = (Schema.References_Type)this.References.GetSchemaObject();
            }
            if (this.Section != null)
            {
                // Each section must produce a Section_Type, or the cast throws
                // InvalidCastException.
                resultObject.Items = new Schema.Section_Type[this.Section.Length];
                for (int i = 0; i < this.Section.Length; i++)
                {
                    resultObject.Items[i] = (Schema.Section_Type)this.Section[i].GetSchemaObject();
                }
            }
            if (this.Content != null)
            {
                resultObject.Item = (Schema.Content_Type)this.Content.GetSchemaObject();
            }
            if (this.Strings != null)
            {
                resultObject.Strings = new Schema.Strings_Type[this.Strings.Length];
                for (int i = 0; i < this.Strings.Length; i++)
                {
                    resultObject.Strings[i] = (Schema.Strings_Type)this.Strings[i].GetSchemaObject();
                }
            }
            return resultObject;
        }
    }
}
