/*
 * Holds lease lengths in seconds and lease expiry times for an OVF envelope section and moves them
 * between this view and LeaseSettingsSectionType. This class keeps its own href, type and link
 * fields. GetHref falls back to an original address set through IOriginalHref when Href is null.
 * UpdateViewData reads the section with a GET, and UpdateServerData_Task writes it with a PUT and
 * returns the server's Task. UpdateServerData waits on that Task.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class LeaseSettingsSection : OvfEnvelopeSection, IOriginalHref
   {
      // Serialized fields
      private string _href;
      private string _type;
      private LinkCollection _link;
      /// <summary>
      /// The lease lengths and expiry times are nullable so values absent from the schema object
      /// stay null; each maps to a value plus Specified flag.
      /// </summary>
      private int? _deploymentLeaseInSeconds;
      private int? _storageLeaseInSeconds;
      private DateTime? _deploymentLeaseExpiration;
      private DateTime? _storageLeaseExpiration;
      private System.Xml.XmlElement[] _any;

      /// <summary>
      /// Set only by the schema-object constructor, after population; the href and parameterless
      /// constructors leave it null.
      /// </summary>
      protected CloudClient _client;
      /// <summary>
      /// Read and written only through the explicit IOriginalHref.OriginalHref property, and
      /// returned by GetHref when Href is null.
      /// </summary>
      protected internal string _originalHref;

      # region Public Constructors

      internal LeaseSettingsSection(LeaseSettingsSectionType schemaObject, CloudClient client) 
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
         _client = client;
      }

      #endregion

      /// <summary>
      /// Requires a LeaseSettingsSectionType. Base section data is filled first, then href, type,
      /// links, the four optional lease values and the extra XML elements. AfterUpdateFromServer is
      /// called last.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // Cast to schema type for this object so we can extract field values
         LeaseSettingsSectionType schemaObject = (LeaseSettingsSectionType)schemaObjectData;

         _href = schemaObject.href;
         _type = schemaObject.type;
         // When the schema has no links, _link keeps its earlier value. Otherwise a new array of
         // the same length is built, and each LinkType is converted to a Link view with the same
         // client.
         if (schemaObject.Link != null)
         {
            _link = (LinkCollection)new EvteTo.VimAutomation.Cloud.Views.Link[schemaObject.Link.Length];
            for (int i = 0; i < schemaObject.Link.Length; i++)
            {
               _link[i] = SchemaConvertable.ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
            }
         }
         // Each lease value is copied only when its Specified flag is set.
         // DeploymentLeaseInSecondsSpecified true with 3600 sets the field to 3600; false leaves
         // the field as it was.
         if (schemaObject.DeploymentLeaseInSecondsSpecified) _deploymentLeaseInSeconds = schemaObject.DeploymentLeaseInSeconds;
         if (schemaObject.StorageLeaseInSecondsSpecified) _storageLeaseInSeconds = schemaObject.StorageLeaseInSeconds;
         if (schemaObject.DeploymentLeaseExpirationSpecified) _deploymentLeaseExpiration = schemaObject.DeploymentLeaseExpiration;
         if (schemaObject.StorageLeaseExpirationSpecified) _storageLeaseExpiration = schemaObject.StorageLeaseExpiration;
         // The array reference is shared with the schema object, not copied element by element.
         _any = schemaObject.Any;


         AfterUpdateFromServer();
      }
      #region Constructors

      public LeaseSettingsSection(string href, CloudClient client)
         : base(href, client)
      {
      }

      public LeaseSettingsSection() : base() { }

      #endregion


      #region Serialized Properties

       public string Href { get { return _href; } set { _href = value; } }
       public string Type { get { return _type; } set { _type = value; } }
       public LinkCollection Link { get { return _link; } set { _link = value; } }
       public int? DeploymentLeaseInSeconds { get { return _deploymentLeaseInSeconds; } set { _deploymentLeaseInSeconds = value; } }
       public int? StorageLeaseInSeconds { get { return _storageLeaseInSeconds; } set { _storageLeaseInSeconds = value; } }
       public DateTime? DeploymentLeaseExpiration { get { return _deploymentLeaseExpiration; } set { _deploymentLeaseExpiration = value; } }
       public DateTime? StorageLeaseExpiration { get { return _storageLeaseExpiration; } set { _storageLeaseExpiration = value; } }
       public System.Xml.XmlElement[] Any { get { return _any; } set { _any = value; } }

      #endregion

      /// <summary>
      /// Explicit implementation, so the original address is reached only through an IOriginalHref
      /// reference, as GetHref does.
      /// </summary>
      string IOriginalHref.OriginalHref
      {
        get { return _originalHref; }
        set { _originalHref = value; }
      }

      #region Internal/Private Methods

      /// <summary>
      /// Type and href come from this class's own properties, while required, extra attributes and
      /// Info come from the base section. Info is converted only when it is not null.
      /// </summary>
      internal override Object GetSchemaObject()
      {
         LeaseSettingsSectionType schemaObject = new LeaseSettingsSectionType();

         // Set the ivars
         schemaObject.type = this.Type;
         schemaObject.required = base.Required;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])base.AnyAttr;
         if (base.Info != null)
         {
            schemaObject.Info = (Msg_Type)base.Info.GetSchemaObject();
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }

         // Nullable values become a value plus Specified flag. For example, a null
         // DeploymentLeaseInSeconds gives DeploymentLeaseInSecondsSpecified false and leaves the
         // number unassigned.
         if (this.DeploymentLeaseInSeconds.HasValue)
         {
            schemaObject.DeploymentLeaseInSeconds = this.DeploymentLeaseInSeconds.Value;
            schemaObject.DeploymentLeaseInSecondsSpecified = true;
         }
         else
         {
            schemaObject.DeploymentLeaseInSecondsSpecified = false;
         }

         if (this.StorageLeaseInSeconds.HasValue)
         {
            schemaObject.StorageLeaseInSeconds = this.StorageLeaseInSeconds.Value;
            schemaObject.StorageLeaseInSecondsSpecified = true;
         }
         else
         {
            schemaObject.StorageLeaseInSecondsSpecified = false;
         }

         if (this.DeploymentLeaseExpiration.HasValue)
         {
            schemaObject.DeploymentLeaseExpiration = this.DeploymentLeaseExpiration.Value;
            schemaObject.DeploymentLeaseExpirationSpecified = true;
         }
         else
         {
            schemaObject.DeploymentLeaseExpirationSpecified = false;
         }

         if (this.StorageLeaseExpiration.HasValue)
         {
            schemaObject.StorageLeaseExpiration = this.StorageLeaseExpiration.Value;
            schemaObject.StorageLeaseExpirationSpecified = true;
         }
         else
         {
            schemaObject.StorageLeaseExpirationSpecified = false;
         }
         schemaObject.Any = this.Any;

         return schemaObject;
      }

      #endregion

      #region Helper/Update Methods


      public override void UpdateViewData()
      {
         LeaseSettingsSectionType xmlRepresentation;
         try
         {
            xmlRepresentation = this.Client.RestClient.GetForObject<LeaseSettingsSectionType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }
         PopulateFromSchemaObject(xmlRepresentation, Client);
      }

      /// <summary>
      /// Returns Href unless it is null, and only then the original address. An empty Href string
      /// is not null, so it is still returned.
      /// </summary>
      protected internal string GetHref()
      {
         return this.Href ?? ((IOriginalHref)this).OriginalHref;
      }

      /// <summary>
      /// Serializes the current state, PUTs it and wraps the TaskType from the reply in a Task. The
      /// section's own fields are not refreshed from the reply.
      /// </summary>
      public Task UpdateServerData_Task()
      {

         LeaseSettingsSectionType schemaObject = (LeaseSettingsSectionType)GetSchemaObject();

         BeforeUpdateServerData(schemaObject);

         HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(LeaseSettingsSectionType), this.Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<TaskType> responseExtractor = new MessageConverterResponseExtractor<TaskType>(this.Client.RestClient.MessageConverters);

         TaskType responseObject;
         try
         {
            // Like reads, the PUT uses GetHref, so the original-address fallback also applies to
            // saving.
            responseObject = this.Client.RestClient.Execute<TaskType>(this.GetHref(), Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);

         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         Task task = new Task(responseObject, this.Client);
         return task;
      }
      /// <summary>
      /// Blocking form of UpdateServerData_Task; it returns only after Wait on the returned Task
      /// returns.
      /// </summary>
      public void UpdateServerData()
      {
         Task task = UpdateServerData_Task();
         task.Wait();
      }
      #endregion
   }
}
