/*
 * Maps vApp template lease settings between a view with two nullable values and a schema object
 * that pairs each value with a "Specified" flag. PopulateFromSchemaObject copies a value only when
 * its flag is set. GetSchemaObject sets each flag from whether the nullable value is null.
 * UpdateViewData refreshes this instance with a GET, and UpdateServerData PUTs the current state
 * and returns a new view built from the reply.
 */
using System;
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
   /// Represents the OrgVAppTemplateLeaseSettings element, which specifies the lease settings for VApp Templates in an organization.
   /// </summary>
   public class OrgVAppTemplateLeaseSettings : Resource {
        /// <summary>
        /// Null means the value was never received or set; when the view is serialized, a null
        /// value is sent with its Specified flag cleared.
        /// </summary>
        private Nullable<Boolean> _deleteOnStorageLeaseExpiration;
         /// <summary>
         /// Gets or sets the DeleteOnStorageLeaseExpiration property.
         /// </summary>
        public  Nullable<Boolean>  DeleteOnStorageLeaseExpiration {
            get { return _deleteOnStorageLeaseExpiration;}
            set { _deleteOnStorageLeaseExpiration = value;}
        }

      
        /// <summary>
        /// Holds a whole number of seconds in Int32 range, or null when unset.
        /// </summary>
        private Nullable<Int32> _storageLeaseSeconds;
         /// <summary>
         /// Gets or sets the StorageLeaseSeconds property.
         /// </summary>
        public  Nullable<Int32>  StorageLeaseSeconds {
            get { return _storageLeaseSeconds;}
            set { _storageLeaseSeconds = value;}
        }

        /// <summary>
        /// The base constructor runs first, then the two lease values are copied from the schema
        /// object.
        /// </summary>
        internal OrgVAppTemplateLeaseSettings(global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType schemaObject, CloudClient client)
                : base( schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // Lets the base class copy its own members before the two lease values are read.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException if any other schema type is passed in.
            global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType) schemaObjectData;


            // DeleteOnStorageLeaseExpiration
            if (schemaObj.DeleteOnStorageLeaseExpirationSpecified)
         {
            // A field is assigned only when its flag is set, so an omitted value keeps its old
            // contents: if StorageLeaseSeconds was 3600 and a refresh omits it, it stays 3600.
            _deleteOnStorageLeaseExpiration = schemaObj.DeleteOnStorageLeaseExpiration;
         }


            // StorageLeaseSeconds
            if (schemaObj.StorageLeaseSecondsSpecified)
         {
            _storageLeaseSeconds = schemaObj.StorageLeaseSeconds;
         }

         // Runs after both lease values have been handled.
         AfterUpdateFromServer();
      }

      
      /// <summary>
      /// Initializes a new instance of this class.
      /// </summary>
      /// <param name="href">Resource href.</param>
      /// <param name="client">Client object.</param>
        public OrgVAppTemplateLeaseSettings(string href, CloudClient client)
                : base(href, client) {
        }

        
        // Invoked by deserializer only.
        public OrgVAppTemplateLeaseSettings() {
        }

        
        /// <summary>
        /// Builds a fresh schema object from the view without changing the view.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType();


            schemaObj.type = this.Type;


            schemaObj.href = this.Href;



            // The AnyAttr array is assigned as is, so the schema object shares the same instance.
            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            // A null extension array stays null; otherwise each element is converted at the same
            // index.
            if ( this.VCloudExtension != null ) {
               schemaObj.VCloudExtension = new global::EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[ this.VCloudExtension.Length ];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObj.VCloudExtension[i] = (global::EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
               }
            }


            // Links follow the same null-or-convert rule as extensions.
            if ( this.Link != null ) {
               schemaObj.Link = new global::EvteTo.VimAutomation.Cloud.Schema.LinkType[ this.Link.Length ];
               for (int i = 0; i < this.Link.Length; i++)
               {
                  schemaObj.Link[i] = (global::EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
               }
            }


            // A set value is copied and flagged; for example, true gives
            // DeleteOnStorageLeaseExpiration=true with Specified=true.
            if ( this.DeleteOnStorageLeaseExpiration != null )
            {
               schemaObj.DeleteOnStorageLeaseExpiration = (Boolean) this.DeleteOnStorageLeaseExpiration;
               schemaObj.DeleteOnStorageLeaseExpirationSpecified = true;
            } else {
               // The flag is cleared explicitly, so the serializer omits the element instead of
               // sending a default false.
               schemaObj.DeleteOnStorageLeaseExpirationSpecified = false;
            }


            if ( this.StorageLeaseSeconds != null )
            {
               // For example, 7200 is sent as StorageLeaseSeconds=7200 with
               // StorageLeaseSecondsSpecified=true.
               schemaObj.StorageLeaseSeconds = (Int32) this.StorageLeaseSeconds;
               schemaObj.StorageLeaseSecondsSpecified = true;
            } else {
               // A null value clears the flag, so the element is left out of the request.
               schemaObj.StorageLeaseSecondsSpecified = false;
            }

            return schemaObj;
        }

        /// <summary>
        /// Refreshes this instance in place with a GET at GetHref(); values the server omits keep
        /// their previous contents.
        /// </summary>
        public override void UpdateViewData() {
         global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType schemaObject = null;
            try {
                schemaObject =
                    Client.RestClient.GetForObject<global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType>(
                        GetHref());
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // Reached only after a successful GET.
            this.PopulateFromSchemaObject(schemaObject, Client);
        }

      /// <summary>
      /// Updates the resource on the server.
      /// </summary>
        public OrgVAppTemplateLeaseSettings UpdateServerData()
        {
            // Serializes the current nullable values together with their Specified flags.
            global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType) this.GetSchemaObject();

            // Called before the request callback captures schemaObj, so any change it makes is
            // part of the PUT body.
            BeforeUpdateServerData(schemaObj);

            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObj, typeof(global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType), Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType> responseExtractor = new MessageConverterResponseExtractor<global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType>(Client.RestClient.MessageConverters);

            global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType response;
            try {
                // The PUT targets Href, and any failure is rethrown as the converted exception.
                response = Client.RestClient.Execute<global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            // This instance is not refreshed; callers must use the returned view to see the
            // server's values.
            OrgVAppTemplateLeaseSettings responseView = new OrgVAppTemplateLeaseSettings(response, Client);
            
            return responseView;
        }

    }

}
