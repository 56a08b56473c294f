/*
 * Holds the list of virtual machine references of a managed server as a cloud view over
 * VmObjectRefsListType. Incoming data from the internal constructor or from UpdateViewData's GET
 * of the href passes through PopulateFromSchemaObject. That method reads the base fields, builds
 * one VmObjectRef per schema element and finally calls AfterUpdateFromServer. GetSchemaObject
 * builds a new schema object from the current fields for the opposite direction.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of references to the virtual machines of a managed server.
   /// </summary>
   public class VmObjectRefsList : Resource
   {
      /// <summary>
      /// Null until a schema object with a list is read; afterwards one view per schema element, in
      /// the same order.
      /// </summary>
      private VmObjectRef[] _vmObjectRef;

      internal VmObjectRefsList(EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType)schemaObjectData;
         // Replaced only when the schema object has a list; without one, the array held before
         // stays.
         if (schemaObject.VmObjectRef != null)
         {
            _vmObjectRef = new VmObjectRef[schemaObject.VmObjectRef.Length];
            for (int i = 0; i < schemaObject.VmObjectRef.Length; i++)
            {
               // Each element is built with the VmObjectRef constructor directly, not through
               // SchemaConvertable.ConvertFromSchemaObject.
               _vmObjectRef[i] = new VmObjectRef(schemaObject.VmObjectRef[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      public VmObjectRefsList(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VmObjectRefsList()
      {
      }

      public VmObjectRef[] VmObjectRef
      {
         get { return _vmObjectRef; }
         set { _vmObjectRef = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType();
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
         if (this.VmObjectRef != null)
         {
            // The schema array's element type is VimObjectRefType, so each VmObjectRef's schema
            // object is cast to it; two views give a two-element schema array.
            schemaObject.VmObjectRef = new EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[this.VmObjectRef.Length];
            for (int i = 0; i < this.VmObjectRef.Length; i++)
            {
               schemaObject.VmObjectRef[i] = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType)this.VmObjectRef[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType schemaObject;
         try
         {
            // The response is read as VmObjectRefsListType from the address GetHref returns.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VmObjectRefsListType>(GetHref());
         }
         catch (Exception e)
         {
            // Request failures come out converted by ExceptionUtil.ConvertException, and the
            // fields are not touched.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
