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
   /// Represents the Environment_Type element. Defines the environment content of an OVF package. An OVF package can be a
   ///             physical content or a virtual content. In either case, the information for the OVF transport media like ISO may
   ///             be specified as an environment.
   /// </summary>
   public class OvfEnvironment : SchemaConvertable {
      
      /// <summary>
      /// Shares the attribute array with the schema object.
      /// </summary>
      private System.Xml.XmlAttribute[] _anyAttr;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlAttribute[]  AnyAttr {
            get { return _anyAttr;}
            set { _anyAttr = value;}
        }

        private OvfEnvironmentSection[] _section;
        /// <summary>
        /// is a collection of sections that describe properties of the entity identified by the parent environment. For instance,
        ///             for an ISO environment, this could be information about the protocol or location.
        /// </summary>
        public  OvfEnvironmentSection[]  Section {
            get { return _section;}
            set { _section = value;}
        }

        /// <summary>
        /// Each entity converts its own sections, so the result is a tree of new views.
        /// </summary>
        private OvfEntity[] _entity;
        /// <summary>
        /// is an optional collection of sub-entities that are named by the parent entity. Such entities are typically files in
        ///             the medium but they could also be applied to other hierarchical transport medias.
        /// </summary>
        public  OvfEntity[]  Entity {
            get { return _entity;}
            set { _entity = value;}
        }

        private System.Xml.XmlElement[] _any;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlElement[]  Any {
            get { return _any;}
            set { _any = value;}
        }

      /// <summary>
      /// Starts as "" only for instances made by the parameterless constructor.
      /// PopulateFromSchemaObject overwrites it with the schema id, which may be null.
      /// </summary>
      private string _id = "";
        /// <summary>
        /// To specify an entity identifier. By default, this is the name of an ISO installation medium.For instance, this could
        ///             be described in environment sections.
        /// </summary>
        public  string  Id {
            get { return _id;}
            set { _id = value;}
        }

        internal OvfEnvironment(global::EvteTo.VimAutomation.Cloud.Schema.Environment_Type schemaObject, CloudClient client)
                : base( schemaObject, client) {
            // The base constructor runs first, then sections and entities are converted.
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            global::EvteTo.VimAutomation.Cloud.Schema.Environment_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.Environment_Type) schemaObjectData;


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
                    _section[i] = (OvfEnvironmentSection) SchemaConvertable.ConvertFromSchemaObject<OvfEnvironmentSection>(schemaObj.Items[i], client);
                }
            }

            // Entities are converted separately from sections; a null Entity leaves _entity as it
            // was.
            if ( schemaObj.Entity != null )
         {
                _entity = new OvfEntity[ schemaObj.Entity.Length ];
            	for (int i = 0; i < schemaObj.Entity.Length; i++)
                {
                    _entity[i] = (OvfEntity) SchemaConvertable.ConvertFromSchemaObject<OvfEntity>(schemaObj.Entity[i], client);
                }
            }


            // Any
         _any = schemaObj.Any;

         // Called only after both arrays and the extra elements are assigned.
         AfterUpdateFromServer();
      }

      
        // Invoked by deserializer only.
        public OvfEnvironment() {
        }

        
        /// <summary>
        /// Rebuilds sections and entities as new schema objects; AnyAttr and Any are passed by
        /// reference.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.Environment_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.Environment_Type();


            // Written even when empty or null; no check is made here.
            schemaObj.id = this.Id;

            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            if ( this.Section != null )
            {
               // Sections must convert to Section_Type1, or the cast inside the loop throws
               // InvalidCastException.
               schemaObj.Items = new global::EvteTo.VimAutomation.Cloud.Schema.Section_Type1[ this.Section.Length ];
               for (int i = 0; i < this.Section.Length; i++)
               {
                  schemaObj.Items[i] = (global::EvteTo.VimAutomation.Cloud.Schema.Section_Type1) this.Section[i].GetSchemaObject();
               }
            }

            // A null Entity is left unset; a null element inside the array throws
            // NullReferenceException.
            if ( this.Entity != null )
            {
               schemaObj.Entity = new global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type[ this.Entity.Length ];
               for (int i = 0; i < this.Entity.Length; i++)
               {
                  schemaObj.Entity[i] = (global::EvteTo.VimAutomation.Cloud.Schema.Entity_Type) this.Entity[i].GetSchemaObject();
               }
            }


            schemaObj.Any = (System.Xml.XmlElement[]) this.Any;

            return schemaObj;
        }
        

        
    }

}
