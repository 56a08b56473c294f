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
   /// Represents the DiskSection_Type element. Defines the virtual disks in this package.
   /// </summary>
   public class OvfDiskSection : OvfEnvelopeSection {
      
      /// <summary>
      /// Order matches the schema Disk array index for index.
      /// </summary>
      private OvfVirtualDiskDesc[] _disk;
        /// <summary>
        /// Specifies a virtual disk.
        /// </summary>
        public  OvfVirtualDiskDesc[]  Disk {
            get { return _disk;}
            set { _disk = value;}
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
        /// The base constructor sets the common section members first.
        /// </summary>
        internal OvfDiskSection(global::EvteTo.VimAutomation.Cloud.Schema.DiskSection_Type schemaObject, CloudClient client)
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
            global::EvteTo.VimAutomation.Cloud.Schema.DiskSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.DiskSection_Type) schemaObjectData;

            // When Disk is null, the existing _disk array is left as it was.
            if ( schemaObj.Disk != null )
         {
                _disk = new OvfVirtualDiskDesc[ schemaObj.Disk.Length ];
            	for (int i = 0; i < schemaObj.Disk.Length; i++)
                {
                    // Each disk is converted on its own, so the result is a new array of new
                    // views.
                    _disk[i] = (OvfVirtualDiskDesc) SchemaConvertable.ConvertFromSchemaObject<OvfVirtualDiskDesc>(schemaObj.Disk[i], client);
                }
            }


            // Any
         _any = schemaObj.Any;

         // Called once all members are set.
         AfterUpdateFromServer();
      }

      
      /// <summary>
      /// Initializes a new instance of this class.
      /// </summary>
      /// <param name="href">Resource href.</param>
      /// <param name="client">Client object.</param>
        public OvfDiskSection(string href, CloudClient client)
                : base(href, client) {
        }

        
        // Invoked by deserializer only.
        public OvfDiskSection() {
        }

        
        /// <summary>
        /// The schema object is rebuilt from the current property values on each call.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.DiskSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.DiskSection_Type();


            schemaObj.required = this.Required;

            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            if ( this.Info != null )
            {
               schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
            }

            // A null Disk is left unset; a null element inside the array throws
            // NullReferenceException.
            if ( this.Disk != null )
            {
               schemaObj.Disk = new global::EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type[ this.Disk.Length ];
               for (int i = 0; i < this.Disk.Length; i++)
               {
                  schemaObj.Disk[i] = (global::EvteTo.VimAutomation.Cloud.Schema.VirtualDiskDesc_Type) this.Disk[i].GetSchemaObject();
               }
            }


            // Passed by reference, like AnyAttr.
            schemaObj.Any = (System.Xml.XmlElement[]) this.Any;

            return schemaObj;
        }
        

        
    }

}
