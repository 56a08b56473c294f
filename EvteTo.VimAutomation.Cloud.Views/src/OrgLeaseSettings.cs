/*
 * Keeps an org's lease settings as three nullable values and moves them between this view, its
 * schema type and the server. The values are read from an OrgLeaseSettingsType in
 * PopulateFromSchemaObject. They are written back into a new OrgLeaseSettingsType in
 * GetSchemaObject, where the XML Specified flags say whether each one is present. UpdateViewData
 * fetches the resource at its href with a GET and repopulates this object in place.
 * UpdateServerData PUTs the current values and returns a new object built from the reply, leaving
 * this one as it was.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using System;
   using System.Xml.Serialization;
   using System.Xml.Schema;
   using Spring.Rest.Client.Support;
   
   /// <summary>
   /// The href constructor creates an empty shell, and UpdateViewData must be called before the
   /// values mean anything.
   /// </summary>
   public class OrgLeaseSettings : Resource
   {

      /// <summary>
      /// A null value means no value is known. GetSchemaObject turns null into Specified = false,
      /// so the element is left out of the request.
      /// </summary>
      private Nullable<bool> _deleteOnStorageLeaseExpiration;
      private Nullable<int> _deploymentLeaseSeconds;
      private Nullable<int> _storageLeaseSeconds;

      internal OrgLeaseSettings(EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType schemaObject, CloudClient client) : 
         base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType)schemaObjectData;
         				// A value is copied only when its Specified flag is set, so an unspecified
         				// value keeps whatever the field held before. For example, a refresh whose
         				// reply lacks StorageLeaseSeconds leaves an earlier 3600 in place.
         				if (schemaObject.DeleteOnStorageLeaseExpirationSpecified) {  					this._deleteOnStorageLeaseExpiration = schemaObject.DeleteOnStorageLeaseExpiration; } 					if (schemaObject.DeploymentLeaseSecondsSpecified) {  					this._deploymentLeaseSeconds = schemaObject.DeploymentLeaseSeconds; } 					if (schemaObject.StorageLeaseSecondsSpecified) {  					this._storageLeaseSeconds = schemaObject.StorageLeaseSeconds; }
// Called after the conditional copies, so it sees both fresh and retained values.
AfterUpdateFromServer();
      }
      
      /// <summary>
      /// Stores only the href and client. No request is made until UpdateViewData runs.
      /// </summary>
      public OrgLeaseSettings(string href, CloudClient client) :
         base(href, client)
      {
      }

      public OrgLeaseSettings()
      {
      }

      public Nullable<bool> DeleteOnStorageLeaseExpiration
      {
            get { return this._deleteOnStorageLeaseExpiration; }
         set { this._deleteOnStorageLeaseExpiration = value; }
      }
      
      public Nullable<int> DeploymentLeaseSeconds
      {
            get { return this._deploymentLeaseSeconds; }
         set { this._deploymentLeaseSeconds = value; }
      }
      
      public Nullable<int> StorageLeaseSeconds
      {
            get { return this._storageLeaseSeconds; }
         set { this._storageLeaseSeconds = value; }
      }

      /// <summary>
      /// Copies type, href, extensions and links from the base, then writes each nullable as a
      /// value plus a flag. For example, DeploymentLeaseSeconds = 86400 sets that value and
      /// DeploymentLeaseSecondsSpecified = true. A null value sets the flag false and leaves the
      /// schema value at its default.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType();
         ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).type = this.Type; ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).href = this.Href; ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr; if (this.VCloudExtension != null) { 						((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length]; for (int i = 0; (i  < this.VCloudExtension.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject());  						} 					} 					if (this.Link != null) { 						((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length]; for (int i = 0; (i  < this.Link.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());  						} 					} 					if (this.DeleteOnStorageLeaseExpiration != null) { 						schemaObject.DeleteOnStorageLeaseExpiration = this.DeleteOnStorageLeaseExpiration.Value; schemaObject.DeleteOnStorageLeaseExpirationSpecified = true; } else { 						schemaObject.DeleteOnStorageLeaseExpirationSpecified = false; } 					if (this.DeploymentLeaseSeconds != null) { 						schemaObject.DeploymentLeaseSeconds = this.DeploymentLeaseSeconds.Value; schemaObject.DeploymentLeaseSecondsSpecified = true; } else { 						schemaObject.DeploymentLeaseSecondsSpecified = false; } 					if (this.StorageLeaseSeconds != null) { 						schemaObject.StorageLeaseSeconds = this.StorageLeaseSeconds.Value; schemaObject.StorageLeaseSecondsSpecified = true; } else { 						schemaObject.StorageLeaseSecondsSpecified = false; } 				return schemaObject;
      }
      
      /// <summary>
      /// new Uri(string) accepts only an absolute address, so a relative GetHref result throws
      /// UriFormatException before any request is made.
      /// </summary>
      public override void UpdateViewData()
      {
         System.Uri uri = new System.Uri(this.GetHref());
         EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType loaded;
         try
         {
            // GETs the resource and deserializes it with the client's message converters into the
            // schema type.
            loaded = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType>(uri);
         }
         catch (Exception e)
         {
            // Any failure, from the network or from deserializing, is rethrown in the form
            // ExceptionUtil produces for this client, and the object is left unchanged.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         // Repopulates this same instance, so references other code holds see the refreshed
         // values.
         this.PopulateFromSchemaObject(loaded, Client);
      }

      
      /// <summary>
      /// Serializes the current state, PUTs it to Href and returns a new OrgLeaseSettings built
      /// from the server's reply. This instance is not refreshed, so callers should use the
      /// returned object.
      /// </summary>
      public OrgLeaseSettings UpdateServerData()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType)this.GetSchemaObject();
         // Runs after the schema object is built but before it is wrapped in the request, so any
         // change the hook makes goes into the PUT body.
         this.BeforeUpdateServerData(schemaObject);
         // The callback writes schemaObject as the request body, using the client's converters for
         // the declared schema type.
         Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType), Client.RestClient.MessageConverters);
         Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType>(Client.RestClient.MessageConverters);
         EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType response;
         try
         {
            // Errors thrown here go through ExceptionUtil, so no partial result is returned.
            response = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.OrgLeaseSettingsType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         //The response of handing a Put request is the OrgLeaseSetting with the updated data.
         OrgLeaseSettings itemReturned = new OrgLeaseSettings(response, Client);

         // The returned object is a separate instance populated from the PUT reply.
         return itemReturned;
      }
   }
}
