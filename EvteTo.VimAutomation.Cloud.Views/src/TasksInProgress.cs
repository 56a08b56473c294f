/*
 * Holds the tasks running on an entity as converted Task views and derives from VCloudExtensible
 * rather than Resource. It has no href constructor and no UpdateViewData, so it is filled only
 * from a schema object. It is written back through GetSchemaObject, which converts each Task
 * element.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// The tasks that are running on an entity.
   /// </summary>
   public class TasksInProgress : VCloudExtensible
   {
      /// <summary>
      /// Null until a schema object with tasks is loaded or the setter assigns an array.
      /// </summary>
      private Task[] _task;

      internal TasksInProgress(EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)schemaObjectData;
         // When the incoming Task array is null, the field is not reset and a previous value
         // stays. Otherwise a new array of the same length is built and each element is converted
         // at the same index.
         if (schemaObject.Task != null)
         {
            _task = new Task[schemaObject.Task.Length];
            for (int i = 0; i < schemaObject.Task.Length; i++)
            {
               _task[i] = SchemaConvertable.ConvertFromSchemaObject<Task>(schemaObject.Task[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      public TasksInProgress()
      {
      }

      public Task[] Task
      {
         get { return _task; }
         set { _task = value; }
      }

      /// <summary>
      /// Writes only AnyAttr, the extensions and the tasks, because this type has no type or href
      /// to copy. Three tasks become a TaskType array of length 3 in the same order.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType();
         schemaObject.AnyAttr = this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Task != null)
         {
            schemaObject.Task = new EvteTo.VimAutomation.Cloud.Schema.TaskType[this.Task.Length];
            for (int i = 0; i < this.Task.Length; i++)
            {
               schemaObject.Task[i] = (EvteTo.VimAutomation.Cloud.Schema.TaskType)this.Task[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}
