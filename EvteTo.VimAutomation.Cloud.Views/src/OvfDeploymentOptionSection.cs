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
   /// Represents the DeploymentOptionSection_Type element. Specifies a discrete set of intended resource requirements.
   /// </summary>
   public class OvfDeploymentOptionSection : OvfEnvelopeSection {
      
      /// <summary>
      /// Null when the server sent no Configuration; GetSchemaObject then sends none.
      /// </summary>
      private DeploymentOptionSection_TypeConfiguration[] _configuration;
        /// <summary>
        /// Specifies one deployment option.
        /// </summary>
        public  DeploymentOptionSection_TypeConfiguration[]  Configuration {
            get { return _configuration;}
            set { _configuration = value;}
        }

        /// <summary>
        /// Shared with the schema object; it is not copied.
        /// </summary>
        private System.Xml.XmlElement[] _any;
        /// <summary>
        /// This is omitted since there is validation provided by v1.0 schema.
        /// </summary>
        public  System.Xml.XmlElement[]  Any {
            get { return _any;}
            set { _any = value;}
        }

        internal OvfDeploymentOptionSection(global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_Type schemaObject, CloudClient client)
                : base( schemaObject, client) {
            // The base constructor fills Info and Required before the configurations are
            // converted.
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_Type) schemaObjectData;

            // A null Configuration leaves _configuration as it was rather than clearing it.
            if ( schemaObj.Configuration != null )
         {
                // Index i in the view array is the same configuration as index i in the schema
                // array.
                _configuration = new DeploymentOptionSection_TypeConfiguration[ schemaObj.Configuration.Length ];
            	for (int i = 0; i < schemaObj.Configuration.Length; i++)
                {
                    _configuration[i] = (DeploymentOptionSection_TypeConfiguration) SchemaConvertable.ConvertFromSchemaObject<DeploymentOptionSection_TypeConfiguration>(schemaObj.Configuration[i], client);
                }
            }


            // Any
         _any = schemaObj.Any;

         // Called after the configurations and extra elements are assigned.
         AfterUpdateFromServer();
      }

      
      /// <summary>
      /// Initializes a new instance of this class.
      /// </summary>
      /// <param name="href">Resource href.</param>
      /// <param name="client">Client object.</param>
        public OvfDeploymentOptionSection(string href, CloudClient client)
                : base(href, client) {
        }

        
        // Invoked by deserializer only.
        public OvfDeploymentOptionSection() {
        }

        
        /// <summary>
        /// Writes required, AnyAttr, Info, Configuration and Any.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_Type();


            schemaObj.required = this.Required;

            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            if ( this.Info != null )
            {
               schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
            }

            // A null array stays null; an empty array is sent as empty.
            if ( this.Configuration != null )
            {
               schemaObj.Configuration = new global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration[ this.Configuration.Length ];
               for (int i = 0; i < this.Configuration.Length; i++)
               {
                  // Throws NullReferenceException if any element of Configuration is null.
                  schemaObj.Configuration[i] = (global::EvteTo.VimAutomation.Cloud.Schema.DeploymentOptionSection_TypeConfiguration) this.Configuration[i].GetSchemaObject();
               }
            }


            schemaObj.Any = (System.Xml.XmlElement[]) this.Any;

            return schemaObj;
        }
        

        
    }

}
