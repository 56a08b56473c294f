using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Represents a reference to another vCloud Entity.  Naming, Identification, Type and Href.
    /// </summary>
    public class EntityReference : VCloudExtensible
    {
        private string _id;
        private string _type;
        private string _name;

        internal EntityReference(Schema.EntityReferenceType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Id, type and name are read here; fields handled by the base were filled by the base
            // constructor.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.EntityReferenceType schemaObject = (Schema.EntityReferenceType)schemaObjectData;
            this._id = schemaObject.id;
            this._type = schemaObject.type;
            this._name = schemaObject.name;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public EntityReference() { }

        /// <summary>
        /// <para type="description">
        ///  An identifier that uniquely identifies the entity in the vCloud Director Organization.
        /// </para>
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }


        /// <summary>
        /// <para type="description">
        ///  The MIME type of the entity.
        /// </para>
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// <para type="description">
        /// A name given to the entity.
        /// </para>
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.EntityReferenceType resultObject = new Schema.EntityReferenceType();
            // No href is copied here; only id, name, type, attributes and extensions go into the
            // schema object.
            resultObject.id = this.Id;
            resultObject.name = this.Name;
            resultObject.type = this.Type;
            resultObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            return resultObject;

        }
    }
}
