/*
 * Wraps the system password policy resource as a view that can be built from a schema object or an
 * href, refreshed with a GET, and turned back into a schema object. PopulateFromSchemaObject loads
 * the base resource data and then calls AfterUpdateFromServer. UpdateViewData ends in that same
 * call after fetching, so both ways of loading leave the view in the same state.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// System-wide password policy settings.
   /// </summary>
   public class SystemPasswordPolicySettings : Resource
   {

      /// <summary>
      /// Used when the deserialized schema object is already at hand; the data is loaded at once
      /// through PopulateFromSchemaObject.
      /// </summary>
      internal SystemPasswordPolicySettings(EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType)schemaObjectData;
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Unlike the schema-object constructor, this one does not call PopulateFromSchemaObject;
      /// UpdateViewData fills the data from the href.
      /// </summary>
      public SystemPasswordPolicySettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      public SystemPasswordPolicySettings()
      {
      }

      /// <summary>
      /// Builds a fresh schema object from the current values. A null VCloudExtension or Link array
      /// leaves the matching schema field unset. Otherwise each element is converted by its own
      /// GetSchemaObject in order, so two links give a LinkType array of length 2.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType();
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType schemaObject;
         try
         {
            // Any failure of the GET is caught and rethrown as the exception
            // ExceptionUtil.ConvertException returns for this client, so PopulateFromSchemaObject
            // runs only after a successful fetch.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
