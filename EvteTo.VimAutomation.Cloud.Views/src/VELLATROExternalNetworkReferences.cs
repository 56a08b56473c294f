/*
 * Represents a resource listing references to external networks, mirrored on
 * VELLATROExternalNetworkReferencesType. PopulateFromSchemaObject loads the base resource data and
 * converts each schema reference into a Reference view. GetSchemaObject converts them back, and
 * UpdateViewData refetches by href and repopulates. The reference array is the only state the
 * class adds on top of Resource.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of references to the external networks.
   /// </summary>
   public class VELLATROExternalNetworkReferences : Resource
   {
      /// <summary>
      /// Null when the server sent no references or the setter assigned null; otherwise one
      /// Reference per schema entry, in the same order.
      /// </summary>
      private Reference[] _externalNetworkReference;

      /// <summary>
      /// Used when the deserialized schema object is already at hand; the references are converted
      /// before the constructor returns.
      /// </summary>
      internal VELLATROExternalNetworkReferences(EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType)schemaObjectData;
         // Cleared before the conversion so that a response without references leaves the property
         // null rather than keeping old ones. For example, a view holding three references that is
         // refreshed from a response with none ends up null.
         _externalNetworkReference = null;
         if (schemaObject.ExternalNetworkReference != null)
         {
            _externalNetworkReference = new Reference[schemaObject.ExternalNetworkReference.Length];
            for (int i = 0; i < schemaObject.ExternalNetworkReference.Length; i++)
            {
               // Each element is converted with this view's client and stored at the same index as
               // in the schema array.
               _externalNetworkReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.ExternalNetworkReference[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Does not call PopulateFromSchemaObject; the references are loaded only when UpdateViewData
      /// fetches the href.
      /// </summary>
      public VELLATROExternalNetworkReferences(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VELLATROExternalNetworkReferences()
      {
      }

      /// <summary>
      /// The setter stores the array as given. GetSchemaObject converts whatever it holds at that
      /// moment, and a null value leaves the schema field unset.
      /// </summary>
      public Reference[] ExternalNetworkReference
      {
         get { return _externalNetworkReference; }
         set { _externalNetworkReference = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType();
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
         // Each Reference's GetSchemaObject must return a ReferenceType, or the cast throws
         // InvalidCastException. Two references give a ReferenceType array of length 2.
         if (this.ExternalNetworkReference != null)
         {
            schemaObject.ExternalNetworkReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.ExternalNetworkReference.Length];
            for (int i = 0; i < this.ExternalNetworkReference.Length; i++)
            {
               schemaObject.ExternalNetworkReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.ExternalNetworkReference[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType schemaObject;
         try
         {
            // The GET targets GetHref(), and any exception is rethrown as the result of
            // ExceptionUtil.ConvertException, so the reference list changes only on success.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROExternalNetworkReferencesType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
