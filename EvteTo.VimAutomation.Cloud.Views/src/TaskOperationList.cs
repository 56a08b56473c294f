/*
 * Represents a resource holding a list of operation names as plain strings, mirrored on
 * TaskOperationListType. PopulateFromSchemaObject takes the Operation array after the base
 * resource data. GetSchemaObject puts the array back alongside type, href, AnyAttr, extensions and
 * links. UpdateViewData refreshes it from the href through the same populate path.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// List of the task operations (operation names) that are blocking.
   /// </summary>
   public class TaskOperationList : Resource
   {
      /// <summary>
      /// Holds the operation names exactly as received; the strings need no conversion.
      /// </summary>
      private string[] _operation;

      internal TaskOperationList(EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType)schemaObjectData;
         // The array reference is taken as it is, not copied, so this view and the schema object
         // share one array. A null Operation from the server leaves the property null.
         _operation = schemaObject.Operation;
         AfterUpdateFromServer();
      }

      public TaskOperationList(string href, CloudClient client)
         : base(href, client)
      {
      }

      public TaskOperationList()
      {
      }

      /// <summary>
      /// The setter stores the caller's array without copying it, so later changes to its elements
      /// also show up in GetSchemaObject output.
      /// </summary>
      public string[] Operation
      {
         get { return _operation; }
         set { _operation = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType();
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
         // Passes the same array reference into the schema object, whereas Link and
         // VCloudExtension are rebuilt element by element.
         schemaObject.Operation = this.Operation;
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType schemaObject;
         try
         {
            // Fetches from GetHref() and rethrows any failure through
            // ExceptionUtil.ConvertException before the data is touched.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.TaskOperationListType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
