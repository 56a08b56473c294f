/*
 * Mirrors a server entity link that adds a rel value to an entity reference, converting between
 * the schema type and this view object in both directions. PopulateFromSchemaObject lets the base
 * fill id, type and name before it reads rel, and GetSchemaObject copies these fields plus
 * extensions back into a new schema object.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Represents a reference to a vCloud Entity.  Naming, Identification, Type and Href.
    /// </summary>
    public class EntityLink : EntityReference
    {
        private string _rel;


        internal EntityLink(Schema.EntityLinkType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base populate also calls AfterUpdateFromServer, so that hook runs once at each
            // level of the chain.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // A schema object of any other type makes this cast throw InvalidCastException.
            Schema.EntityLinkType schemaObject = (Schema.EntityLinkType)schemaObjectData;
            this._rel = schemaObject.rel;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public EntityLink()
        {
        }

        /// <summary>
        /// <para type="description">
        ///  The relation of the entity to this object.
        /// </para>
        /// </summary>
        public string Rel
        {
            get { return _rel; }
            set { _rel = value; }
        }



        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.EntityLinkType resultObject = new Schema.EntityLinkType();
            resultObject.id = this.Id;
            resultObject.name = this.Name;
            resultObject.rel = this.Rel;
            resultObject.type = this.Type;
            resultObject.AnyAttr = this.AnyAttr;
            // A null VCloudExtension leaves the schema array null, while an empty one yields an
            // empty array; each element converts itself through its own GetSchemaObject.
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
