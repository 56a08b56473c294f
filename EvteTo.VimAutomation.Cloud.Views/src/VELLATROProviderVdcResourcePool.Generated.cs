/*
 * View of a provider VDC resource pool. It maps a primary flag, a vSphere object reference, a
 * cloud reference and an enabled flag between the view and VELLATROProviderVdcResourcePoolType.
 * The populate and GetSchemaObject steps mirror each other, with the primary flag carried as
 * nullable so an absent value is kept apart from false.
 */
using System;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROProviderVdcResourcePool : Resource
   {
      /// <summary>
      /// Null means no primary value has been read or set. A repopulate whose schema object has
      /// primarySpecified false leaves the previous value in place, because only a specified value
      /// is copied.
      /// </summary>
      private bool? _primary;
      private VimObjectRef _resourcePoolVimObjectRef;
      private Reference _resourcePoolRef;
      private bool _enabled;

      internal VELLATROProviderVdcResourcePool(VELLATROProviderVdcResourcePoolType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         VELLATROProviderVdcResourcePoolType schemaObject = (VELLATROProviderVdcResourcePoolType)schemaObjectData;

         if (schemaObject.primarySpecified)
         {
            _primary = schemaObject.primary;
         }
         _resourcePoolVimObjectRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.ResourcePoolVimObjectRef, client);
         _resourcePoolRef = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.ResourcePoolRef, client);
         // Enabled is a plain bool and is always copied, so a missing value reads as the schema
         // type's default.
         _enabled = schemaObject.Enabled;

         AfterUpdateFromServer();
      }

      public VELLATROProviderVdcResourcePool(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VELLATROProviderVdcResourcePool()
      {
      }

      public bool? Primary
      {
         get { return _primary; }
         set { _primary = value; }
      }

      public VimObjectRef ResourcePoolVimObjectRef
      {
         get { return _resourcePoolVimObjectRef; }
         set { _resourcePoolVimObjectRef = value; }
      }

      public Reference ResourcePoolRef
      {
         get { return _resourcePoolRef; }
         set { _resourcePoolRef = value; }
      }

      public bool Enabled
      {
         get { return _enabled; }
         set { _enabled = value; }
      }

      /// <summary>
      /// Builds the schema form sent to the server. Both references are converted only when set,
      /// and Enabled is always written.
      /// </summary>
      internal override object GetSchemaObject()
      {
         VELLATROProviderVdcResourcePoolType schemaObject = new VELLATROProviderVdcResourcePoolType();

         // Primary null sets primarySpecified to false, so the value is left out. Any non-null
         // value is sent: for example, Primary = false gives primary false with primarySpecified
         // true, so an explicit false still reaches the server.
         if (this.Primary != null)
         {
            schemaObject.primary = (bool)this.Primary;
            schemaObject.primarySpecified = true;
         }
         else
         {
            schemaObject.primarySpecified = false;
         }
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];

            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];

            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         if (ResourcePoolVimObjectRef != null)
         {
            schemaObject.ResourcePoolVimObjectRef = (VimObjectRefType)this.ResourcePoolVimObjectRef.GetSchemaObject();
         }
         if (ResourcePoolRef != null)
         {
            schemaObject.ResourcePoolRef = (ReferenceType)this.ResourcePoolRef.GetSchemaObject();
         }
         schemaObject.Enabled = this.Enabled;
         return schemaObject;
      }
   }
}
