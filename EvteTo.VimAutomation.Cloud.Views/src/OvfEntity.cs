using System.Xml;
using System.Xml.Serialization;

using Spring.Http.Converters;
using Spring.Http.Converters.Xml;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// Represents the Entity_Type element. Specifies optional named sub-entity. The named entity is described as a collection
   ///             of properties. These properties are specified in section elements. Any number of entities may occur. A named
   ///             entity may also contain other named sub-entities. For instance, this allows a transport-medium like ISO to
   ///             be structured as a hierarchy of named entities with names being file names, where each section describes file system
   ///             node specific information. This would typically include at least information about the file size. It could also
   ///             include information about access modes and a checksum. A named entity should be thought of as a single unit in
   ///             the same way as a file.
   /// </summary>
   public class OvfEntity : SchemaConvertable {
      
      /// <summary>
      /// Written back unchanged by GetSchemaObject, even when null.
      /// </summary>
      private string _id;
        /// <summary>
        /// is the unique identifier of the entity (like a file name).
        /// </summary>
        public  string  Id {
            get { return _id;}
            set { _id = value;}
        }

        private System.Xml.XmlAttribute[] _anyAttr;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlAttribute[]  AnyAttr {
            get { return _anyAttr;}
            set { _anyAttr = value;}
        }

        /// <summary>
        /// Each element's runtime view type is decided by ConvertFromSchemaObject.
        /// </summary>
        private OvfEnvironmentSection[] _section;
        /// <summary>
        /// is a collection of sections that describe properties of the entity.
        /// </summary>
        public  OvfEnvironmentSection[]  Section {
            get { return _section;}
            set { _section = value;}
        }

        private System.Xml.XmlElement[] _any;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlElement[]  Any {
            get { return _any;}
            set { _any = value;}
        }

        internal OvfEntity(global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type schemaObject, CloudClient client)
                : base( schemaObject, client) {
            // Nested entities are converted through ConvertFromSchemaObject; this constructor only
            // handles this level.
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException unless the object is an Entity_Type.
            global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type) schemaObjectData;


            // Id
         _id = schemaObj.id;


            // AnyAttr
            _anyAttr = (System.Xml.XmlAttribute[]) schemaObj.AnyAttr;

            // When Items is null, _section is not reset.
            if ( schemaObj.Items != null )
         {
                _section = new OvfEnvironmentSection[ schemaObj.Items.Length ];
            	for (int i = 0; i < schemaObj.Items.Length; i++)
                {
                    // The array index matches the schema Items index.
                    _section[i] = (OvfEnvironmentSection) SchemaConvertable.ConvertFromSchemaObject<OvfEnvironmentSection>(schemaObj.Items[i], client);
                }
            }


            // Any
         _any = schemaObj.Any;

         // Called after the id, attributes, sections and extra elements are set.
         AfterUpdateFromServer();
      }

      
        // Invoked by deserializer only.
        public OvfEntity() {
        }

        
        /// <summary>
        /// Sections must convert to Section_Type1; an element whose schema object is not that type
        /// throws InvalidCastException.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type();


            schemaObj.id = this.Id;

            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            if ( this.Section != null )
            {
               // A new array of the same length is built on every call.
               schemaObj.Items = new global::EvteTo.VimAutomation.Cloud.Schema.Section_Type1[ this.Section.Length ];
               for (int i = 0; i < this.Section.Length; i++)
               {
                  schemaObj.Items[i] = (global::EvteTo.VimAutomation.Cloud.Schema.Section_Type1) this.Section[i].GetSchemaObject();
               }
            }


            // Shared by reference; it is not copied.
            schemaObj.Any = (System.Xml.XmlElement[]) this.Any;

            return schemaObj;
        }
        

        
    }

}
