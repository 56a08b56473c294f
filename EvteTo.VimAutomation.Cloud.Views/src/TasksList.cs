/*
 * Represents a list of tasks as an Entity, so it carries id, name, description and a nested Tasks
 * value on top of the resource data. PopulateFromSchemaObject fills the base entity data and then
 * converts each TaskType into a Task view. GetSchemaObject rebuilds the schema object field by
 * field. UpdateViewData refetches from the href and goes through the same populate path.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A list of tasks.
   /// </summary>
   public class TasksList : Entity
   {
      /// <summary>
      /// The converted Task views; null until a schema object with tasks is loaded or the setter
      /// assigns an array.
      /// </summary>
      private Task[] _task;

      internal TasksList(EvteTo.VimAutomation.Cloud.Schema.TasksListType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.TasksListType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.TasksListType)schemaObjectData;
         // A null Task array from the server leaves the field untouched, so any earlier tasks
         // remain. A non-null array replaces the field with a new array of equal length.
         if (schemaObject.Task != null)
         {
            _task = new Task[schemaObject.Task.Length];
            for (int i = 0; i < schemaObject.Task.Length; i++)
            {
               // Index i of the schema array becomes index i of the view array, so the task order
               // is kept.
               _task[i] = SchemaConvertable.ConvertFromSchemaObject<Task>(schemaObject.Task[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Does not call PopulateFromSchemaObject; UpdateViewData loads the list from the href.
      /// </summary>
      public TasksList(string href, CloudClient client)
         : base(href, client)
      {
      }

      public TasksList()
      {
      }

      public Task[] Task
      {
         get { return _task; }
         set { _task = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.TasksListType();
         // Entity fields are copied first, then resource fields, then the tasks. Each assignment
         // sets a separate field of a new object, so the order does not change the result.
         schemaObject.id = this.Id;
         schemaObject.name = this.Name;
         schemaObject.Description = this.Description;
         // Tasks is converted only when set, and its GetSchemaObject must return
         // TasksInProgressType or the cast throws InvalidCastException.
         if (this.Tasks != null)
         {
            schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
         }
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
         // A null Task array leaves the schema field unset. An empty array gives an empty TaskType
         // array.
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

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.TasksListType schemaObject;
         try
         {
            // Failures of the GET are rethrown through ExceptionUtil.ConvertException, so a failed
            // refresh leaves the current tasks in place.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.TasksListType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
