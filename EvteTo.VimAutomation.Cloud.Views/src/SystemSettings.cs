/*
 * Gathers nine system setting sections into one resource that mirrors SystemSettingsType: general,
 * notifications, LDAP, AMQP, e-mail, license, branding, blocking task and password policy.
 * PopulateFromSchemaObject converts each schema section into its view class through
 * SchemaConvertable and stores it in a private field. The public properties read and write those
 * fields directly, and GetSchemaObject walks them back into a new schema object. UpdateViewData
 * fetches the whole document by href and runs it through PopulateFromSchemaObject, so a refresh
 * replaces every section at once.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// The system settings: general, notifications, LDAP, AMQP, e-mail, license, branding,
   /// blocking task and password policy settings.
   /// </summary>
   public class SystemSettings : Resource
   {
      /// <summary>
      /// Each section field is written by PopulateFromSchemaObject and by its property setter, and
      /// read by GetSchemaObject; the class keeps no other per-section state.
      /// </summary>
      private GeneralSettings _generalSettings;
      private NotificationsSettings _notificationsSettings;
      private LdapSettings _ldapSettings;
      private AmqpSettings _amqpSettings;
      private EmailSettings _emailSettings;
      private License _license;
      private BrandingSettings _brandingSettings;
      private BlockingTaskSettings _blockingTaskSettings;
      private SystemPasswordPolicySettings _passwordPolicySettings;

      /// <summary>
      /// Used when the deserialized SystemSettingsType is already at hand; all nine sections are
      /// converted before the constructor returns.
      /// </summary>
      internal SystemSettings(EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// All nine fields are overwritten on every call, so values assigned through the setters are
      /// replaced by the server's data on refresh. AfterUpdateFromServer runs only after every
      /// section has been converted.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType)schemaObjectData;
         // Each section is converted on its own and each nested view is given the same client as
         // this one.
         _generalSettings = SchemaConvertable.ConvertFromSchemaObject<GeneralSettings>(schemaObject.GeneralSettings, client);
         _notificationsSettings = SchemaConvertable.ConvertFromSchemaObject<NotificationsSettings>(schemaObject.NotificationsSettings, client);
         _ldapSettings = SchemaConvertable.ConvertFromSchemaObject<LdapSettings>(schemaObject.LdapSettings, client);
         _amqpSettings = SchemaConvertable.ConvertFromSchemaObject<AmqpSettings>(schemaObject.AmqpSettings, client);
         _emailSettings = SchemaConvertable.ConvertFromSchemaObject<EmailSettings>(schemaObject.EmailSettings, client);
         _license = SchemaConvertable.ConvertFromSchemaObject<License>(schemaObject.License, client);
         _brandingSettings = SchemaConvertable.ConvertFromSchemaObject<BrandingSettings>(schemaObject.BrandingSettings, client);
         _blockingTaskSettings = SchemaConvertable.ConvertFromSchemaObject<BlockingTaskSettings>(schemaObject.BlockingTaskSettings, client);
         // The schema field is PasswordPolicySettings, while the view class is
         // SystemPasswordPolicySettings; the property below keeps the shorter name.
         _passwordPolicySettings = SchemaConvertable.ConvertFromSchemaObject<SystemPasswordPolicySettings>(schemaObject.PasswordPolicySettings, client);
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Does not call PopulateFromSchemaObject, so the sections stay null here until
      /// UpdateViewData loads them from the href.
      /// </summary>
      public SystemSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Leaves every section null; GetSchemaObject then writes only the common resource fields.
      /// </summary>
      public SystemSettings()
      {
      }

      /// <summary>
      /// These are plain field accessors with no checks. Assigning null to any section makes
      /// GetSchemaObject leave that schema section unset.
      /// </summary>
      public GeneralSettings GeneralSettings
      {
         get { return _generalSettings; }
         set { _generalSettings = value; }
      }

      public NotificationsSettings NotificationsSettings
      {
         get { return _notificationsSettings; }
         set { _notificationsSettings = value; }
      }

      public LdapSettings LdapSettings
      {
         get { return _ldapSettings; }
         set { _ldapSettings = value; }
      }

      public AmqpSettings AmqpSettings
      {
         get { return _amqpSettings; }
         set { _amqpSettings = value; }
      }

      public EmailSettings EmailSettings
      {
         get { return _emailSettings; }
         set { _emailSettings = value; }
      }

      public License License
      {
         get { return _license; }
         set { _license = value; }
      }

      public BrandingSettings BrandingSettings
      {
         get { return _brandingSettings; }
         set { _brandingSettings = value; }
      }

      public BlockingTaskSettings BlockingTaskSettings
      {
         get { return _blockingTaskSettings; }
         set { _blockingTaskSettings = value; }
      }

      public SystemPasswordPolicySettings PasswordPolicySettings
      {
         get { return _passwordPolicySettings; }
         set { _passwordPolicySettings = value; }
      }

      /// <summary>
      /// Copies the common resource data first and then each section that is not null. A null
      /// section is not written: for example, with License set to null the returned object keeps
      /// its License at the schema type's default.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType();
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
         // Each cast relies on the section's GetSchemaObject returning the matching schema type;
         // any other type makes the cast throw InvalidCastException.
         if (this.GeneralSettings != null)
         {
            schemaObject.GeneralSettings = (EvteTo.VimAutomation.Cloud.Schema.GeneralSettingsType)this.GeneralSettings.GetSchemaObject();
         }
         if (this.NotificationsSettings != null)
         {
            schemaObject.NotificationsSettings = (EvteTo.VimAutomation.Cloud.Schema.NotificationsSettingsType)this.NotificationsSettings.GetSchemaObject();
         }
         if (this.LdapSettings != null)
         {
            schemaObject.LdapSettings = (EvteTo.VimAutomation.Cloud.Schema.LdapSettingsType)this.LdapSettings.GetSchemaObject();
         }
         if (this.AmqpSettings != null)
         {
            schemaObject.AmqpSettings = (EvteTo.VimAutomation.Cloud.Schema.AmqpSettingsType)this.AmqpSettings.GetSchemaObject();
         }
         if (this.EmailSettings != null)
         {
            schemaObject.EmailSettings = (EvteTo.VimAutomation.Cloud.Schema.EmailSettingsType)this.EmailSettings.GetSchemaObject();
         }
         if (this.License != null)
         {
            schemaObject.License = (EvteTo.VimAutomation.Cloud.Schema.LicenseType)this.License.GetSchemaObject();
         }
         if (this.BrandingSettings != null)
         {
            schemaObject.BrandingSettings = (EvteTo.VimAutomation.Cloud.Schema.BrandingSettingsType)this.BrandingSettings.GetSchemaObject();
         }
         if (this.BlockingTaskSettings != null)
         {
            schemaObject.BlockingTaskSettings = (EvteTo.VimAutomation.Cloud.Schema.BlockingTaskSettingsType)this.BlockingTaskSettings.GetSchemaObject();
         }
         // The password policy view converts only its resource data (type, href, AnyAttr,
         // extensions, links), so that is all this section carries back.
         if (this.PasswordPolicySettings != null)
         {
            schemaObject.PasswordPolicySettings = (EvteTo.VimAutomation.Cloud.Schema.SystemPasswordPolicySettingsType)this.PasswordPolicySettings.GetSchemaObject();
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType schemaObject;
         try
         {
            // The GET goes to GetHref(), and failures are rethrown through
            // ExceptionUtil.ConvertException. The sections are replaced only when the fetch
            // succeeds.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.SystemSettingsType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
