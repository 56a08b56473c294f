/*
 * Holds the managed-server information of a cloud virtual machine, which is a single VimObjectRef.
 * PopulateFromSchemaObject reads the base fields from a VmVimInfoType, converts VmVimObjectRef and
 * calls AfterUpdateFromServer. GetSchemaObject builds a new schema object with AnyAttr, the
 * converted extensions and the reference.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Information about the managed server object behind a cloud virtual machine.
   /// </summary>
   public class VmVimInfo : VCloudExtensible
   {
      private VimObjectRef _vmVimObjectRef;

      internal VmVimInfo(EvteTo.VimAutomation.Cloud.Schema.VmVimInfoType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VmVimInfoType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VmVimInfoType)schemaObjectData;
         // Always overwritten with the converted value, so each read replaces the previous
         // reference.
         _vmVimObjectRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VmVimObjectRef, client);
         AfterUpdateFromServer();
      }

      public VmVimInfo()
      {
      }

      /// <summary>
      /// Reference to the virtual machine on its managed server; null when not given.
      /// </summary>
      public VimObjectRef VmVimObjectRef
      {
         get { return _vmVimObjectRef; }
         set { _vmVimObjectRef = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VmVimInfoType();
         schemaObject.AnyAttr = this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         // With a null reference, the schema object's VmVimObjectRef field is left unset;
         // otherwise the reference's own schema object is cast to VimObjectRefType.
         if (this.VmVimObjectRef != null)
         {
            schemaObject.VmVimObjectRef = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType)this.VmVimObjectRef.GetSchemaObject();
         }
         return schemaObject;
      }
   }
}
