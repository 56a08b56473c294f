/*
 * Wraps an organization's settings resource as a view object holding six child settings views.
 * Building the view from a server schema object converts each child through
 * SchemaConvertable.ConvertFromSchemaObject. GetSchemaObject goes the other way and rebuilds a
 * schema object from the inherited members and the six children. UpdateViewData refreshes this
 * instance with a GET, while UpdateServerData sends the current state with a PUT and returns a new
 * view built from the reply. The Get* service methods fetch a single child settings view from a
 * sub-URL under Href. Every network call routes its exceptions through
 * ExceptionUtil.ConvertException.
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
   /// Represents the orgSettings element, which contains the organization settings.
   /// </summary>
   public class OrgSettings : Resource {
        /// <summary>
        /// PopulateFromSchemaObject fills each of the six child fields, and GetSchemaObject reads
        /// them back; a child left null is left out of the outgoing schema object.
        /// </summary>
        private OrgGeneralSettings _orgGeneralSettings;
         /// <summary>
         /// Gets or sets the OrgGeneralSettings property.
         /// </summary>
        public  OrgGeneralSettings  OrgGeneralSettings {
            get { return _orgGeneralSettings;}
            set { _orgGeneralSettings = value;}
        }

        private OrgLeaseSettings _vAppLeaseSettings;
         /// <summary>
         /// Gets or sets the VAppLeaseSettings property.
         /// </summary>
        public  OrgLeaseSettings  VAppLeaseSettings {
            get { return _vAppLeaseSettings;}
            set { _vAppLeaseSettings = value;}
        }

        private OrgVAppTemplateLeaseSettings _vAppTemplateLeaseSettings;
         /// <summary>
         /// Gets or sets the VAppTemplateLeaseSettings property.
         /// </summary>
        public  OrgVAppTemplateLeaseSettings  VAppTemplateLeaseSettings {
            get { return _vAppTemplateLeaseSettings;}
            set { _vAppTemplateLeaseSettings = value;}
        }

        private OrgLdapSettings _orgLdapSettings;
         /// <summary>
         /// Gets or sets the OrgLdapSettings property.
         /// </summary>
        public  OrgLdapSettings  OrgLdapSettings {
            get { return _orgLdapSettings;}
            set { _orgLdapSettings = value;}
        }

        private OrgEmailSettings _orgEmailSettings;
         /// <summary>
         /// Gets or sets the OrgEmailSettings property.
         /// </summary>
        public  OrgEmailSettings  OrgEmailSettings {
            get { return _orgEmailSettings;}
            set { _orgEmailSettings = value;}
        }

        private OrgPasswordPolicySettings _orgPasswordPolicySettings;
         /// <summary>
         /// Gets or sets the OrgPasswordPolicySettings property.
         /// </summary>
        public  OrgPasswordPolicySettings  OrgPasswordPolicySettings {
            get { return _orgPasswordPolicySettings;}
            set { _orgPasswordPolicySettings = value;}
        }

        /// <summary>
        /// The base constructor runs first, then the child settings are copied, so the view is
        /// complete when the constructor returns.
        /// </summary>
        internal OrgSettings(global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType schemaObject, CloudClient client)
                : base( schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

      /// <summary>
      /// Performs a deep copy from the schema object representation into the view's local members.
      /// </summary>
      /// <param name="schemaObjectData">The schema object used to populate this object.</param>
      /// <param name="client">Client object.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // Lets the base class copy its own members before this class's fields are filled.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException if any other schema type is passed in.
            global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType) schemaObjectData;


            // OrgGeneralSettings
         _orgGeneralSettings = (OrgGeneralSettings) SchemaConvertable.ConvertFromSchemaObject<OrgGeneralSettings>(schemaObj.OrgGeneralSettings, client);


            // VAppLeaseSettings
            _vAppLeaseSettings = (OrgLeaseSettings) SchemaConvertable.ConvertFromSchemaObject<OrgLeaseSettings>(schemaObj.VAppLeaseSettings, client);


            // VAppTemplateLeaseSettings
            _vAppTemplateLeaseSettings = (OrgVAppTemplateLeaseSettings) SchemaConvertable.ConvertFromSchemaObject<OrgVAppTemplateLeaseSettings>(schemaObj.VAppTemplateLeaseSettings, client);


            // OrgLdapSettings
         _orgLdapSettings = (OrgLdapSettings) SchemaConvertable.ConvertFromSchemaObject<OrgLdapSettings>(schemaObj.OrgLdapSettings, client);


            // OrgEmailSettings
         _orgEmailSettings = (OrgEmailSettings) SchemaConvertable.ConvertFromSchemaObject<OrgEmailSettings>(schemaObj.OrgEmailSettings, client);


            // OrgPasswordPolicySettings
         _orgPasswordPolicySettings = (OrgPasswordPolicySettings) SchemaConvertable.ConvertFromSchemaObject<OrgPasswordPolicySettings>(schemaObj.OrgPasswordPolicySettings, client);

         // Runs only after all six child fields have been reassigned, so the hook sees a fully
         // populated view.
         AfterUpdateFromServer();
      }

      
      /// <summary>
      /// Initializes a new instance of this class.
      /// </summary>
      /// <param name="href">Resource href.</param>
      /// <param name="client">Client object.</param>
        public OrgSettings(string href, CloudClient client)
                : base(href, client) {
        }

        
        // Invoked by deserializer only.
        public OrgSettings() {
        }

        
        /// <summary>
        /// Builds a fresh schema object on each call; the view itself is not changed.
        /// </summary>
        internal override object GetSchemaObject()
        {
            global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType();


            schemaObj.type = this.Type;


            schemaObj.href = this.Href;



            // The AnyAttr array is assigned as is, so the schema object and the view share the
            // same array instance.
            schemaObj.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

            // A null array stays null rather than becoming empty; a view with 3 extensions yields
            // a schema array of length 3, each element converted by its own GetSchemaObject.
            if ( this.VCloudExtension != null )
            {
               schemaObj.VCloudExtension = new global::EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[ this.VCloudExtension.Length ];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObj.VCloudExtension[i] = (global::EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
               }
            }


            // Links follow the same rule: null stays null, otherwise the array is converted
            // element by element at the same length.
            if ( this.Link != null )
            {
               schemaObj.Link = new global::EvteTo.VimAutomation.Cloud.Schema.LinkType[ this.Link.Length ];
               for (int i = 0; i < this.Link.Length; i++)
               {
                  schemaObj.Link[i] = (global::EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
               }
            }

            // Null children are skipped, so the matching schema property keeps whatever the newly
            // created schema object holds.
            if ( this.OrgGeneralSettings != null )
            {
               schemaObj.OrgGeneralSettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgGeneralSettingsType) this.OrgGeneralSettings.GetSchemaObject();
            }

            if ( this.VAppLeaseSettings != null )
            {
               schemaObj.VAppLeaseSettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType) this.VAppLeaseSettings.GetSchemaObject();
            }

            if ( this.VAppTemplateLeaseSettings != null )
            {
               schemaObj.VAppTemplateLeaseSettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgVAppTemplateLeaseSettingsType) this.VAppTemplateLeaseSettings.GetSchemaObject();
            }

            if ( this.OrgLdapSettings != null )
            {
               schemaObj.OrgLdapSettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgLdapSettingsType) this.OrgLdapSettings.GetSchemaObject();
            }

            if ( this.OrgEmailSettings != null )
            {
               schemaObj.OrgEmailSettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgEmailSettingsType) this.OrgEmailSettings.GetSchemaObject();
            }

            if ( this.OrgPasswordPolicySettings != null )
            {
               schemaObj.OrgPasswordPolicySettings = (global::EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType) this.OrgPasswordPolicySettings.GetSchemaObject();
            }

            return schemaObj;
        }

        /// <summary>
        /// Refreshes this instance in place: a GET at GetHref() replaces every child settings field
        /// with the server's copy.
        /// </summary>
        public override void UpdateViewData() {
         global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType schemaObject = null;
            try {
                schemaObject =
                    Client.RestClient.GetForObject<global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType>(
                        GetHref());
            } catch (Exception ex) {
                // The converted exception is thrown instead of the original, and
                // PopulateFromSchemaObject is not reached.
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // Reached only after a successful GET.
            this.PopulateFromSchemaObject(schemaObject, Client);
        }

      /// <summary>
      /// Updates the resource on the server.
      /// </summary>
        public OrgSettings UpdateServerData()
        {
            // Serializes the current view state, including any child settings the caller has
            // changed.
            global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType) this.GetSchemaObject();

            // Called before the request callback captures schemaObj, so any change it makes to the
            // object is part of the PUT body.
            BeforeUpdateServerData(schemaObj);

            // The request callback writes schemaObj as OrgSettingsType through the REST client's
            // message converters.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObj, typeof(global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType), Client.RestClient.MessageConverters);
            // Reads the PUT reply body back as OrgSettingsType with the same converters.
            MessageConverterResponseExtractor<global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType> responseExtractor = new MessageConverterResponseExtractor<global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType>(Client.RestClient.MessageConverters);

            global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType response;
            try {
                // The PUT targets Href, whereas UpdateViewData reads from GetHref().
                response = Client.RestClient.Execute<global::EvteTo.VimAutomation.Cloud.Schema.OrgSettingsType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            // This instance is not refreshed; callers must use the returned view to see the
            // server's state after the update.
            OrgSettings responseView = new OrgSettings(response, Client);
            
            return responseView;
        }

        // Service methods

        /// <summary>
        /// Invokes GET {Href}/email
        /// </summary>
        public virtual OrgEmailSettings GetEmail() {
            // CommonUtils.BuildUrl joins Href with the "/email" suffix.
            string href = CommonUtils.BuildUrl(this.Href, "/email");

            try {
                // The cast is inside the try block, so a view of the wrong type also ends up
                // passing through ConvertException.
                return (OrgEmailSettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        
        /// <summary>
        /// Invokes GET {Href}/general
        /// </summary>
        public virtual OrgGeneralSettings GetGeneral() {
            // Uses the same pattern as GetEmail with the "/general" suffix.
            string href = CommonUtils.BuildUrl(this.Href, "/general");

            try {
                return (OrgGeneralSettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        
        /// <summary>
        /// Invokes GET {Href}/ldap
        /// </summary>
        public virtual OrgLdapSettings GetLdap() {
            // Uses the same pattern as GetEmail with the "/ldap" suffix.
            string href = CommonUtils.BuildUrl(this.Href, "/ldap");

            try {
                return (OrgLdapSettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        
        /// <summary>
        /// Invokes GET {Href}/passwordPolicy
        /// </summary>
        public virtual OrgPasswordPolicySettings GetPasswordPolicy() {
            // Uses the same pattern as GetEmail with the "/passwordPolicy" suffix.
            string href = CommonUtils.BuildUrl(this.Href, "/passwordPolicy");

            try {
                return (OrgPasswordPolicySettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        
        /// <summary>
        /// Invokes GET {Href}/vAppLeaseSettings
        /// </summary>
        public virtual OrgLeaseSettings GetVAppLeaseSettings() {
            // Uses the same pattern as GetEmail with the "/vAppLeaseSettings" suffix; the result
            // is a fresh view, separate from the VAppLeaseSettings property.
            string href = CommonUtils.BuildUrl(this.Href, "/vAppLeaseSettings");

            try {
                return (OrgLeaseSettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        
        /// <summary>
        /// Invokes GET {Href}/vAppTemplateLeaseSettings
        /// </summary>
        public virtual OrgVAppTemplateLeaseSettings GetVAppTemplateLeaseSettings() {
            // Uses the same pattern as GetEmail with the "/vAppTemplateLeaseSettings" suffix; the
            // property on this object is not updated.
            string href = CommonUtils.BuildUrl(this.Href, "/vAppTemplateLeaseSettings");

            try {
                return (OrgVAppTemplateLeaseSettings) Client.GetView(href);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        

        
    }

}
