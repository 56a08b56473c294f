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
   /// Represents the AnnotationSection_Type element. To specify an optional untyped annotation of the package.
   /// </summary>
   public class OvfAnnotationSection : OvfEnvelopeSection {
      
      /// <summary>
      /// Null when the schema object has no Annotation; GetSchemaObject then omits it.
      /// </summary>
      private OvfMsg _annotation;
        /// <summary>
        /// To specify an optional untyped annotation of the package.
        /// </summary>
        public  OvfMsg  Annotation {
            get { return _annotation;}
            set { _annotation = value;}
        }

        /// <summary>
        /// Holds the schema object's array by reference, so changes to its elements show in both.
        /// </summary>
        private System.Xml.XmlElement[] _any;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlElement[]  Any {
            get { return _any;}
            set { _any = value;}
        }

        internal OvfAnnotationSection(global::EvteTo.VimAutomation.Cloud.Schema.AnnotationSection_Type schemaObject, CloudClient client)
                : base( schemaObject, client) {
            // Base members such as Info and Required are populated before the annotation.
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // The base call fills the shared section members, Info and Required.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            global::EvteTo.VimAutomation.Cloud.Schema.AnnotationSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.AnnotationSection_Type) schemaObjectData;


            // Annotation
            _annotation = (OvfMsg) SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Annotation, client);


            // Any
         _any = schemaObj.Any;

         // Called after the annotation and extra elements are set.
         AfterUpdateFromServer();
      }

      
      /// <summary>
      /// Initializes a new instance of this class.
      /// </summary>
      /// <param name="href">Resource href.</param>
      /// <param name="client">Client object.</param>
        public OvfAnnotationSection(string href, CloudClient client)
                : base(href, client) {
        }

        
        // Invoked by deserializer only.
        public OvfAnnotationSection() {
        }

        
        /// <summary>
        /// Writes required and Info from the base section and the annotation from this class; other
        /// members are not written.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.AnnotationSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.AnnotationSection_Type();


            schemaObj.required = this.Required;

            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            if ( this.Info != null )
            {
               schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
            }


            if ( this.Annotation != null )
            {
               // Converted to a new Msg_Type on each call.
               schemaObj.Annotation = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Annotation.GetSchemaObject();
            }


            // The same XmlElement array is passed through, not copied.
            schemaObj.Any = (System.Xml.XmlElement[]) this.Any;

            return schemaObj;
        }
        

        
    }

}
