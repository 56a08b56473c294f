/*
 * Holds the list of network pool references as a cloud view and converts it in both directions.
 * PopulateFromSchemaObject turns a received VELLATRONetworkPoolReferencesType into Reference
 * views. GetSchemaObject builds a new schema object from the current state. The internal
 * constructor and UpdateViewData both end in PopulateFromSchemaObject: the first with an object
 * already at hand, the second with a fresh GET of the href through the client's RestClient. The
 * base class reads the common Resource fields, and GetSchemaObject writes them back itself next to
 * the list.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of references to the network pools.
   /// </summary>
   public class VELLATRONetworkPoolReferences : Resource
   {
      /// <summary>
      /// Null when the schema object had no list; otherwise one Reference per schema element, in
      /// the same order.
      /// </summary>
      private Reference[] _networkPoolReference;

      /// <summary>
      /// The base constructor runs first, then this class's fields are filled from the same schema
      /// object.
      /// </summary>
      internal VELLATRONetworkPoolReferences(EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Base fields are read before this class's fields, and AfterUpdateFromServer runs last, once
      /// every field holds the new data.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType)schemaObjectData;
         // Reset first, so a response without NetworkPoolReference leaves null rather than the
         // array from an earlier fill.
         _networkPoolReference = null;
         if (schemaObject.NetworkPoolReference != null)
         {
            _networkPoolReference = new Reference[schemaObject.NetworkPoolReference.Length];
            for (int i = 0; i < schemaObject.NetworkPoolReference.Length; i++)
            {
               _networkPoolReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.NetworkPoolReference[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Takes only an href and client; no field of this class is set here.
      /// </summary>
      public VELLATRONetworkPoolReferences(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Leaves every field unset, for a view built in code and then turned into a schema object by
      /// GetSchemaObject.
      /// </summary>
      public VELLATRONetworkPoolReferences()
      {
      }

      public Reference[] NetworkPoolReference
      {
         get { return _networkPoolReference; }
         set { _networkPoolReference = value; }
      }

      /// <summary>
      /// Creates a new schema object on every call; each nested view goes through its own
      /// GetSchemaObject, and a null array stays null rather than becoming empty.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType();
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
         if (this.NetworkPoolReference != null)
         {
            schemaObject.NetworkPoolReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.NetworkPoolReference.Length];
            for (int i = 0; i < this.NetworkPoolReference.Length; i++)
            {
               schemaObject.NetworkPoolReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.NetworkPoolReference[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType schemaObject;
         try
         {
            // The address comes from GetHref, and the response is read as this view's schema type.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolReferencesType>(GetHref());
         }
         catch (Exception e)
         {
            // Any failure of the request is converted with ExceptionUtil.ConvertException and
            // rethrown, so PopulateFromSchemaObject is not reached and the view keeps its current
            // data.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
