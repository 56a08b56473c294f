/*
 * Client view of a server task that can be refreshed, waited on and cancelled.
 * PopulateFromSchemaObject copies a TaskType into the fields, turning each Specified flag into a
 * nullable value and each nested schema object into a view, and GetSchemaObject reverses this
 * mapping. Wait calls UpdateViewData again and again; that method fetches the task through GetHref
 * and repopulates this same instance in place. As a result, Status, Progress and Error change
 * under the caller during the wait. Failures in UpdateViewData and Cancel pass through
 * ExceptionUtil.ConvertException together with the client.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;


namespace EvteTo.VimAutomation.Cloud.Views {
  
   /// <summary>
   /// Client view of a server task. Wait polls the server until the status leaves "queued",
   /// "preRunning" or "running", and Cancel posts a cancel action for this task.
   /// </summary>
   public class Task : Entity {  
      
      /// <summary>
      /// Wait compares this value with ordinal, case-sensitive equality against "queued",
      /// "preRunning", "running" and "error".
      /// </summary>
      private  string _status;
      
      private  string _operation;
      
      private  string _operationName;
      /// <summary>
      /// The start, end and expiry times stay null until the server reports them.
      /// </summary>
      private  DateTime? _startTime;
      private  DateTime? _endTime;
      private  DateTime? _expiryTime;
      
      private  Reference _owner;
      
      private  Error _error;
      
      private  Reference _user;
      
      private  Reference _organization;
      /// <summary>
      /// Null when the server left progress out; Wait reports progress only when this has a value.
      /// </summary>
      private  int? _progress;
      
      /// <summary>
      /// Assigned by reference from the schema object in both directions, with no conversion.
      /// </summary>
      private  object _params;

      /// <summary>
      /// Blocks the calling thread, refreshing from the server about every 100 ms. A task whose
      /// status is already anything other than "queued", "preRunning" or "running" returns at once without a
      /// request. A null or other unknown status also returns at once.
      /// </summary>
      public void Wait(TaskProgressCallback progressCallback) {
         while (this.Status == "queued" || this.Status == "preRunning" || this.Status == "running") {
            try {
               // Each pass refreshes first and sleeps afterwards, and the status is rechecked only
               // after the sleep. A task found finished on the third request therefore still
               // sleeps three times, about 300 ms in all.
               this.UpdateViewData();
               if (progressCallback != null) {
                  // The callback receives the raw Progress value, with no bound applied here.
                  if (this.Progress.HasValue) {
                     progressCallback(this.Progress.Value);
                  }
               }
               System.Threading.Thread.Sleep(100);
            } catch (Exception ex) {
               throw ExceptionUtil.ConvertException(ex, this.Client);
            }
         }
         // Only "error" throws; any other final status returns normally.
         if (this.Status == "error") {
            throw new EvteTo.VimAutomation.Cloud.Views.Exceptions.CloudException(this.Error);
         }
      }

      /// <summary>
      /// Waits without progress reporting.
      /// </summary>
      public void Wait() {
         this.Wait(null);
      }

      internal Task(EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.TaskType)schemaObjectData;
         this._status = schemaObject.status;
         this._operation = schemaObject.operation;
         this._operationName = schemaObject.operationName;
         // When a time is not specified, the field keeps its previous value, so a refresh never
         // clears a time already seen.
         if (schemaObject.startTimeSpecified) {
            this._startTime = schemaObject.startTime;
         }
         if (schemaObject.endTimeSpecified) {
            this._endTime = schemaObject.endTime;
         }
         if (schemaObject.expiryTimeSpecified) {
            this._expiryTime = schemaObject.expiryTime;
         }
         // The nested references and the error are replaced on every population, each one
         // converted through SchemaConvertable.
         this._owner = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Owner, client);
         this._error = SchemaConvertable.ConvertFromSchemaObject<Error>(schemaObject.Error, client);
         this._user = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.User, client);
         this._organization = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Organization, client);
         // Like the times, progress keeps its previous value when ProgressSpecified is false.
         if (schemaObject.ProgressSpecified) {
            this._progress = schemaObject.Progress;
         }
         this._params = schemaObject.Params;
         AfterUpdateFromServer();
      }


      /// <summary>
      /// Leaves this class's own task fields null until UpdateViewData loads them.
      /// </summary>
      public Task(string href, CloudClient client) : base(href, client) {
      }
      public Task() {
      }

      public string Status {
         get { return this._status;  }
         set { this._status = value; }
      }
      
      public string Operation {
         get { return this._operation;  }
         set { this._operation = value; }
      }
      
      public string OperationName {
         get { return this._operationName;  }
         set { this._operationName = value; }
      }
      
      public DateTime? StartTime {
         get { return this._startTime;  }
         set { this._startTime = value; }
      }
      
      public DateTime? EndTime {
         get { return this._endTime;  }
         set { this._endTime = value; }
      }
      
      public DateTime? ExpiryTime {
         get { return this._expiryTime;  }
         set { this._expiryTime = value; }
      }
      
      public Reference Owner {
         get { return this._owner;  }
         set { this._owner = value; }
      }
      
      public Error Error {
         get { return this._error;  }
         set { this._error = value; }
      }
      
      public Reference User {
         get { return this._user;  }
         set { this._user = value; }
      }
      
      public Reference Organization {
         get { return this._organization;  }
         set { this._organization = value; }
      }
      
      public int? Progress {
         get { return this._progress;  }
         set { this._progress = value; }
      }
      
      public object Params {
         get { return this._params;  }
         set { this._params = value; }
      }

      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.TaskType();
         // Each nullable value maps to a value plus its Specified flag; a null value sets the flag
         // to false, so XmlSerializer omits the element.
         if (this.ExpiryTime != null) {
            schemaObject.expiryTime = this.ExpiryTime.Value;
            schemaObject.expiryTimeSpecified = true;
         } else {
            schemaObject.expiryTimeSpecified = false;
         }
         if (this.StartTime != null) {
            schemaObject.startTime = this.StartTime.Value;
            schemaObject.startTimeSpecified = true;
         } else {
            schemaObject.startTimeSpecified = false;
         }
         schemaObject.id = this.Id;
         schemaObject.operation = this.Operation;
         schemaObject.operationName = this.OperationName;
         // Status is written back as is, so a status changed through the setter is serialized too.
         schemaObject.status = this.Status;
         schemaObject.name = this.Name;
         if (this.EndTime != null) {
            schemaObject.endTime = this.EndTime.Value;
            schemaObject.endTimeSpecified = true;
         } else {
            schemaObject.endTimeSpecified = false;
         }
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null) {
             schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
             for (int vCloudExtensionCount = 0; vCloudExtensionCount < this.VCloudExtension.Length; vCloudExtensionCount++) {
                schemaObject.VCloudExtension[vCloudExtensionCount] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[vCloudExtensionCount].GetSchemaObject();
             }
         }
         // Link, Description and Tasks come from the Entity base; links are converted one element
         // at a time, like the extensions.
         if (this.Link != null) {
             schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
             for (int linkCount = 0; linkCount < this.Link.Length; linkCount++) {
                schemaObject.Link[linkCount] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[linkCount].GetSchemaObject();
             }
         }
         schemaObject.Description = this.Description;
         if (this.Tasks != null) {
            // Tasks is converted as a whole through its own GetSchemaObject and cast to
            // TasksInProgressType.
            schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
         }
         if (this.Owner != null) {
            schemaObject.Owner = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.Owner.GetSchemaObject();
         }
         if (this.Error != null) {
            schemaObject.Error = (EvteTo.VimAutomation.Cloud.Schema.ErrorType)this.Error.GetSchemaObject();
         }
         if (this.User != null) {
            schemaObject.User = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.User.GetSchemaObject();
         }
         if (this.Organization != null) {
            schemaObject.Organization = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.Organization.GetSchemaObject();
         }
         if (this.Progress != null) {
            schemaObject.Progress = this.Progress.Value;
            schemaObject.ProgressSpecified = true;
         } else {
            schemaObject.ProgressSpecified = false;
         }
         schemaObject.Params = this.Params;
         return schemaObject;
      }

      /// <summary>
      /// Replaces the whole state of this instance with the server's current copy. A failed request
      /// leaves the existing fields untouched because population runs only after the fetch
      /// succeeds.
      /// </summary>
      public override void UpdateViewData() {
         EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject;
         try {
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.GetHref());
         } catch (Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         this.PopulateFromSchemaObject(schemaObject, this.Client);
      }
      
      public virtual void Cancel() {
         Object taskData = null;
         // The cancel URL is built from the client's base address, this task's Href and the
         // template. Href is used here rather than GetHref, so OriginalHref is not consulted.
         string cancelOperationHref = Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/task/{id}/action/cancel");
         try {
            // Posts a null body and discards the returned message.
            Client.RestClient.PostForMessage(cancelOperationHref, taskData);
         } catch (Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
      }
   }
}
