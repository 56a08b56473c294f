/*
 * Represents a resource listing references to hosts, mirrored on VELLATROHostReferencesType.
 * Loading runs through PopulateFromSchemaObject, which fills the base resource data and then turns
 * each schema reference into a Reference view. GetSchemaObject reverses that conversion, and
 * UpdateViewData fetches by href and feeds the result back into PopulateFromSchemaObject.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of references to the hosts.
   /// </summary>
   public class VELLATROHostReferences : Resource
   {
      /// <summary>
      /// One Reference per host entry in the last loaded or assigned data; null when there were
      /// none.
      /// </summary>
      private Reference[] _hostReference;

      /// <summary>
      /// Converts the given schema object immediately, so the host references are ready on return.
      /// </summary>
      internal VELLATROHostReferences(EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType)schemaObjectData;
         // Reset first so a refresh whose response has no HostReference array drops earlier
         // references instead of keeping them: five references before and none in the response
         // leave the property null.
         _hostReference = null;
         if (schemaObject.HostReference != null)
         {
            _hostReference = new Reference[schemaObject.HostReference.Length];
            for (int i = 0; i < schemaObject.HostReference.Length; i++)
            {
               // Converted at the same index with this view's client, so the server's order is
               // kept.
               _hostReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.HostReference[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Does not call PopulateFromSchemaObject; HostReference stays null until UpdateViewData
      /// loads it.
      /// </summary>
      public VELLATROHostReferences(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VELLATROHostReferences()
      {
      }

      /// <summary>
      /// The setter takes the array as given. GetSchemaObject reads it at call time and skips it
      /// when it is null.
      /// </summary>
      public Reference[] HostReference
      {
         get { return _hostReference; }
         set { _hostReference = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType();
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
         // Each element's GetSchemaObject must yield a ReferenceType for the cast to succeed. An
         // empty array gives an empty ReferenceType array rather than an unset field.
         if (this.HostReference != null)
         {
            schemaObject.HostReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.HostReference.Length];
            for (int i = 0; i < this.HostReference.Length; i++)
            {
               schemaObject.HostReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.HostReference[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType schemaObject;
         try
         {
            // Any exception from the fetch is replaced by the one ExceptionUtil.ConvertException
            // returns, and the current data is left as it was.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
