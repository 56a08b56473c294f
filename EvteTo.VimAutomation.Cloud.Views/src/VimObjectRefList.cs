/*
 * Holds a list of VimObjectRef views and converts it to and from VimObjectRefListType. Schema data
 * comes in either through the internal constructor or through UpdateViewData's GET of the href.
 * Both paths end in PopulateFromSchemaObject, which reads the base fields, then the list, then
 * calls AfterUpdateFromServer. GetSchemaObject goes the other way: it copies type, href, AnyAttr,
 * extensions, links and the list into a new schema object, converting each element with its own
 * GetSchemaObject.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of references to objects of a managed server (for example its networks).
   /// </summary>
   public class VimObjectRefList : Resource
   {
      /// <summary>
      /// One view per schema element, in server order; null until a schema object with a list has
      /// been read.
      /// </summary>
      private VimObjectRef[] _vimObjectRef;

      internal VimObjectRefList(EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType)schemaObjectData;
         // The array is replaced only when the schema object carries a list; a schema object
         // without VimObjectRef leaves the array already held.
         if (schemaObject.VimObjectRef != null)
         {
            _vimObjectRef = new VimObjectRef[schemaObject.VimObjectRef.Length];
            for (int i = 0; i < schemaObject.VimObjectRef.Length; i++)
            {
               // Each element is converted separately, so a list of three schema refs yields a new
               // three-element array of VimObjectRef views.
               _vimObjectRef[i] = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VimObjectRef[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      public VimObjectRefList(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VimObjectRefList()
      {
      }

      public VimObjectRef[] VimObjectRef
      {
         get { return _vimObjectRef; }
         set { _vimObjectRef = value; }
      }

      /// <summary>
      /// Null arrays stay null in the output, and an empty array gives an empty schema array.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType();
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
         if (this.VimObjectRef != null)
         {
            // Each element's GetSchemaObject result is cast to VimObjectRefType; the element type
            // must return that schema type.
            schemaObject.VimObjectRef = new EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[this.VimObjectRef.Length];
            for (int i = 0; i < this.VimObjectRef.Length; i++)
            {
               schemaObject.VimObjectRef[i] = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType)this.VimObjectRef[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType schemaObject;
         try
         {
            // Only the GET is inside the try, so only request failures are converted.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VimObjectRefListType>(GetHref());
         }
         catch (Exception e)
         {
            // The converted exception is thrown in place of the original, and the view is left
            // unchanged.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
