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
   /// Represents the abstract base type. It can be specialized to physical content_Type which refers to a set of files that can be
   ///             packaged in this release or virtual content_Type which refers to a virtual system with one or multiple sections to describe
   ///             some stuff for such system.
   /// </summary>
   public abstract class OvfContent : SchemaConvertable {
      
      /// <summary>
      /// Copied straight from the schema id; it may be null.
      /// </summary>
      private string _id;
        /// <summary>
        /// To specify a unique identifier in this package for subsequent reference.
        /// </summary>
        public  string  Id {
            get { return _id;}
            set { _id = value;}
        }

        /// <summary>
        /// Shares the schema object's attribute array.
        /// </summary>
        private System.Xml.XmlAttribute[] _anyAttr;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlAttribute[]  AnyAttr {
            get { return _anyAttr;}
            set { _anyAttr = value;}
        }

        private OvfMsg _info;
        /// <summary>
        /// To specify a user-defined, human readable and localizable description.
        /// </summary>
        public  OvfMsg  Info {
            get { return _info;}
            set { _info = value;}
        }

        private OvfMsg _name;
        /// <summary>
        /// To specify a user-defined, human readable and localizable name of the content.
        /// </summary>
        public  OvfMsg  Name {
            get { return _name;}
            set { _name = value;}
        }

        /// <summary>
        /// Each element's runtime view type comes from ConvertFromSchemaObject; the declared type
        /// is only the common base.
        /// </summary>
        private OvfEnvelopeSection[] _section;
        /// <summary>
        /// To specify an optional collection of meta-data sections that can be replicated in instances of the content for a particular
        ///             domain.
        /// </summary>
        public  OvfEnvelopeSection[]  Section {
            get { return _section;}
            set { _section = value;}
        }

        /// <summary>
        /// Only derived types can create an instance; the constructor fills these members from the
        /// schema object.
        /// </summary>
        internal OvfContent(global::EvteTo.VimAutomation.Cloud.Schema.Content_Type schemaObject, CloudClient client)
                : base( schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException unless the object is a Content_Type or a subtype of it.
            global::EvteTo.VimAutomation.Cloud.Schema.Content_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.Content_Type) schemaObjectData;


            // Id
         _id = schemaObj.id;


            // AnyAttr
            _anyAttr = (System.Xml.XmlAttribute[]) schemaObj.AnyAttr;


            // Info
         _info = (OvfMsg) SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Info, client);


            // Name
            _name = (OvfMsg) SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Name, client);

            // When Items is null, _section is not touched, so an earlier value survives a repeated
            // call.
            if ( schemaObj.Items != null )
         {
                // The new array has the same length as Items and indexes map 1:1. For example, 3
                // items give _section[0..2].
                _section = new OvfEnvelopeSection[ schemaObj.Items.Length ];
            	for (int i = 0; i < schemaObj.Items.Length; i++)
                {
                    _section[i] = (OvfEnvelopeSection) SchemaConvertable.ConvertFromSchemaObject<OvfEnvelopeSection>(schemaObj.Items[i], client);
                }
            }

         // Called after all members are set. This class defines no GetSchemaObject.
         AfterUpdateFromServer();
      }

      
        // Invoked by deserializer only.
        public OvfContent() {
        }

    }

}
