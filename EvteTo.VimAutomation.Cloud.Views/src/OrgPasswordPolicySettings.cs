/*
 * Keeps an org's password lockout policy, which holds one flag and two integers. It is read from
 * and written to OrgPasswordPolicySettingsType and kept in step with the server.
 * PopulateFromSchemaObject copies the three values directly after the base Resource fields.
 * GetSchemaObject copies them back together with type, href, extensions and links. UpdateViewData
 * GETs the href and repopulates in place. UpdateServerData PUTs the current values and returns a
 * new object built from the reply.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using System;
   using System.Xml.Serialization;
   using System.Xml.Schema;
   using Spring.Rest.Client.Support;
   
   public class OrgPasswordPolicySettings : Resource
   {

      /// <summary>
      /// These are non-nullable, so no Specified flags exist. Every PUT sends all three values,
      /// including their defaults of false and 0 when they were never set.
      /// </summary>
      private bool _accountLockoutEnabled;
      private int _invalidLoginsBeforeLockout;
      private int _accountLockoutIntervalMinutes;

      internal OrgPasswordPolicySettings(EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType schemaObject, CloudClient client) : 
         base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType)schemaObjectData;
         				// Copies the three values directly with no presence check, so each refresh
         				// overwrites all of them.
         				this._accountLockoutEnabled = schemaObject.AccountLockoutEnabled; 					this._invalidLoginsBeforeLockout = schemaObject.InvalidLoginsBeforeLockout; 					this._accountLockoutIntervalMinutes = schemaObject.AccountLockoutIntervalMinutes;
AfterUpdateFromServer();
      }
      
      /// <summary>
      /// Stores only the href. The three values stay false and 0 until UpdateViewData fills them.
      /// </summary>
      public OrgPasswordPolicySettings(string href, CloudClient client) :
         base(href, client)
      {
      }

      public OrgPasswordPolicySettings()
      {
      }

      public bool AccountLockoutEnabled
      {
            get { return this._accountLockoutEnabled; }
         set { this._accountLockoutEnabled = value; }
      }
      
      public int InvalidLoginsBeforeLockout
      {
            get { return this._invalidLoginsBeforeLockout; }
         set { this._invalidLoginsBeforeLockout = value; }
      }
      
      public int AccountLockoutIntervalMinutes
      {
            get { return this._accountLockoutIntervalMinutes; }
         set { this._accountLockoutIntervalMinutes = value; }
      }

      /// <summary>
      /// The values are written as they stand. For example, a new object with only
      /// AccountLockoutEnabled = true sends InvalidLoginsBeforeLockout 0 and
      /// AccountLockoutIntervalMinutes 0.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType();
         ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).type = this.Type; ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).href = this.Href; ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr; if (this.VCloudExtension != null) { 						((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length]; for (int i = 0; (i  < this.VCloudExtension.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject());  						} 					} 					if (this.Link != null) { 						((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length]; for (int i = 0; (i  < this.Link.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());  						} 					} 					schemaObject.AccountLockoutEnabled = this.AccountLockoutEnabled; 					schemaObject.InvalidLoginsBeforeLockout = this.InvalidLoginsBeforeLockout; 					schemaObject.AccountLockoutIntervalMinutes = this.AccountLockoutIntervalMinutes;
return schemaObject;

      }
      
      public override void UpdateViewData()
      {
         // new Uri(string) throws on a relative href before any request is made.
         System.Uri uri = new System.Uri(this.GetHref());
         EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType loaded;
         try
         {
            // GETs the policy and deserializes it with the client's message converters.
            loaded = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType>(uri);
         }
         catch (Exception e)
         {
            // Failures are rethrown in the form ExceptionUtil produces, and the current values are
            // left untouched.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         // Overwrites all three values and the base fields on this same instance.
         this.PopulateFromSchemaObject(loaded, Client);
      }

      
      /// <summary>
      /// Sends the current values with a PUT and returns a separate object holding what the server
      /// replied with. This instance is not updated.
      /// </summary>
      public OrgPasswordPolicySettings UpdateServerData()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType)this.GetSchemaObject();
         // The hook may alter schemaObject before it is wrapped, and those changes are sent.
         this.BeforeUpdateServerData(schemaObject);
         Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType), Client.RestClient.MessageConverters);
         Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType>(Client.RestClient.MessageConverters);
         EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType response;
         try
         {
            // The body and the reply are both handled as OrgPasswordPolicySettingsType, using the
            // client's converters.
            response = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.OrgPasswordPolicySettingsType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         //The response of handing a Put request is the OrgPasswordPolicySetting with the updated data.
         OrgPasswordPolicySettings itemReturned = new OrgPasswordPolicySettings(response, Client);

         // The caller gets the server's version of the policy in a new object.
         return itemReturned;
      }
   }
}
