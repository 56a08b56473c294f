/*
 * Holds the single on/off setting for notifications as a resource that can be read from and
 * written to the cloud. Population copies EnableNotifications after the base resource population
 * and then calls AfterUpdateFromServer. UpdateViewData GETs the current settings and repopulates
 * this object. UpdateServerData PUTs the current state and returns the server's reply as a new
 * NotificationsSettings object. GetSchemaObject supplies the request body, carrying the inherited
 * type, href, AnyAttr, extensions and links along with the flag.
 */
using System;

using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class NotificationsSettings : Resource
   {
      internal NotificationsSettings(EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType)schemaObjectData;
         #region Convert Properties
         {
            // A plain bool with no Specified flag, so a missing value arrives as false.
            this._enableNotifications = schemaObject.EnableNotifications;
         }
         #endregion

         AfterUpdateFromServer();
      }

      public NotificationsSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      public NotificationsSettings()
      {
      }
#region properties
      private bool _enableNotifications;
      public bool EnableNotifications
      {
         get { return _enableNotifications; }
         set
         {
            _enableNotifications = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType();
         
         #region Copy Properties
         {
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;
            // copy extension
            if (this.VCloudExtension != null)
            {
               schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
               }
            }
            // copy link
            if (this.Link != null)
            {
               schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
               for (int i = 0; i < this.Link.Length; i++)
               {
                  schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
               }
            }
            schemaObject.EnableNotifications = this.EnableNotifications;
         }
         #endregion

         return schemaObject;
      }
#region Object Mapping Functions
      /// <summary>
      /// The settings are fetched from GetHref, and a REST failure is converted and rethrown before
      /// any field changes.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType schemaObject = null;
         try
         {
            //call cloud client rest method 
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType>(GetHref());
         }
         catch (Exception ex)
         {
            //convert web exception to CIS exceptions
            throw ExceptionUtil.ConvertException(ex, Client);
         }
         //call the internal populate function only when the service is successful
         PopulateFromSchemaObject(schemaObject, this.Client);
      }
      /// <summary>
      /// Example: set EnableNotifications = true and call this method; the returned object holds
      /// what the server reports, while this instance's fields stay as they were before the call.
      /// </summary>
      public NotificationsSettings UpdateServerData()
      {
         EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType)this.GetSchemaObject();

         //call the child object's BeforeUpdateServerData function
         BeforeUpdateServerData(schemaObject);
         // The request callback serializes schemaObject with the client's message converters; the
         // response extractor reads the reply back as NotificationsSettingsType.
         IRequestCallback requestCallback = new HttpEntityRequestCallback((Object) schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType), Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType>(Client.RestClient.MessageConverters);

         EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType resultObject;
         try
         {
            // The PUT goes to Href as it stands, without the fallback to an original href that
            // GetHref provides in UpdateViewData.
            resultObject = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType>(
               Href, //relative (or absolute) URL
               Spring.Http.HttpMethod.PUT, //HTTP method
               requestCallback, //our request callback
               responseExtractor //our response extractor
            );
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }

         // The internal constructor populates the new view from the response and ties it to the
         // same client.
         NotificationsSettings result = new NotificationsSettings(resultObject, Client);
         return result;
      }
#endregion
   }
}
