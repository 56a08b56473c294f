/*
 * Holds the fields shared by task requests: creation time, timeout date and action, and references
 * to the organization, user and task owner. These fields are copied to and from the task request
 * base schema type. Derived views such as BlockingTask override PopulateFromSchemaObject and
 * GetSchemaObject to add their own fields. Because the internal constructor calls the virtual
 * PopulateFromSchemaObject, a derived override runs during base construction.
 */
using System;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
    using CIS = EvteTo.VimAutomation.Cloud.Schema;

    
    public class TaskRequestBase : Entity
    {

        /// <summary>
        /// Non-nullable, so it stays DateTime.MinValue when never set and is written back as that
        /// value.
        /// </summary>
        private System.DateTime _createdTime;

        private System.DateTime _timeoutDate;

        private string _timeoutAction;

        private Reference _organization;

        private Reference _user;

        private Reference _taskOwner;

        internal TaskRequestBase(CIS.TaskRequestBaseType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Dispatches to the most-derived override, so a derived PopulateFromSchemaObject runs
            // here before the derived constructor body.
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            CIS.TaskRequestBaseType typedObject = (CIS.TaskRequestBaseType)schemaObjectData;
            _createdTime = typedObject.createdTime;
            _timeoutDate = typedObject.timeoutDate;
            _timeoutAction = typedObject.timeoutAction;
            // Each reference is converted with the given client, so the resulting Reference views
            // can use it for later calls.
            _organization = SchemaConvertable.ConvertFromSchemaObject<Reference>(typedObject.Organization, client);
            _user = SchemaConvertable.ConvertFromSchemaObject<Reference>(typedObject.User, client);
            _taskOwner = SchemaConvertable.ConvertFromSchemaObject<Reference>(typedObject.TaskOwner, client);
            AfterUpdateFromServer();
        }

        public TaskRequestBase(string href, CloudClient client)
            : base(href, client)
        {
        }

        public TaskRequestBase()
            : base()
        {
        }

        public System.DateTime CreatedTime
        {
            get
            {
                return this._createdTime;
            }
            set
            {
                this._createdTime = value;
            }
        }

        public System.DateTime TimeoutDate
        {
            get
            {
                return this._timeoutDate;
            }
            set
            {
                this._timeoutDate = value;
            }
        }

        public string TimeoutAction
        {
            get
            {
                return this._timeoutAction;
            }
            set
            {
                this._timeoutAction = value;
            }
        }

        public Reference Organization
        {
            get
            {
                return this._organization;
            }
            set
            {
                this._organization = value;
            }
        }

        public Reference User
        {
            get
            {
                return this._user;
            }
            set
            {
                this._user = value;
            }
        }

        public Reference TaskOwner
        {
            get
            {
                return this._taskOwner;
            }
            set
            {
                this._taskOwner = value;
            }
        }

        /// <summary>
        /// Produces only the base schema type. Derived views build their own schema object and do
        /// not call this method.
        /// </summary>
        internal override object GetSchemaObject()
        {
            CIS.TaskRequestBaseType typedObject = new CIS.TaskRequestBaseType();
            typedObject.id = this.Id;
            typedObject.timeoutDate = this.TimeoutDate;
            typedObject.createdTime = this.CreatedTime;
            typedObject.name = this.Name;
            typedObject.type = this.Type;
            typedObject.href = this.Href;
            typedObject.timeoutAction = this.TimeoutAction;
            typedObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                typedObject.VCloudExtension = new CIS.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    typedObject.VCloudExtension[i] = (CIS.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                typedObject.Link = new CIS.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    typedObject.Link[i] = (CIS.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            typedObject.Description = this.Description;
            if (this.Tasks != null)
            {
                typedObject.Tasks = (CIS.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            // Null references are left unset on the schema object rather than written as empty
            // references.
            if (this.Organization != null)
            {
                typedObject.Organization = (CIS.ReferenceType)this.Organization.GetSchemaObject();
            }
            if (this.User != null)
            {
                typedObject.User = (CIS.ReferenceType)this.User.GetSchemaObject();
            }
            if (this.TaskOwner != null)
            {
                typedObject.TaskOwner = (CIS.ReferenceType)this.TaskOwner.GetSchemaObject();
            }
            return typedObject;
        }
    }
}
