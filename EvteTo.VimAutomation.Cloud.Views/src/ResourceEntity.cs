using System;

using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Views.Resources;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Shared base for resources that carry an optional status and a file list, such as network
    /// pools.
    /// </summary>
    public class ResourceEntity : Entity
    {
        /// <summary>
        /// Holds the Status of this Resource Entity.
        /// </summary>
        private Nullable<int> _status;

        /// <summary>
        /// Holds the list of files of this resource.
        /// </summary>
        private FilesList _files;

        internal ResourceEntity(ResourceEntityType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // The base has already populated entity fields; this adds status and files, and
            // AfterUpdateFromServer runs again at this level.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <see cref="EvteTo.VimAutomation.Cloud.Views.Entity.PopulateFromSchemaObject"/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            ResourceEntityType schemaObject = ((ResourceEntityType)(schemaObjectData));
            // An absent status leaves the previous value in place rather than clearing it.
            if (schemaObject.statusSpecified)
            {
                _status = new Nullable<int>(schemaObject.status);
            }
            // Files is always reassigned, so an absent file list in the reply replaces the held
            // list with whatever the converter returns for null.
            _files = SchemaConvertable.ConvertFromSchemaObject<FilesList>(schemaObject.Files, client);

            // Always call AfterUpdateFromServer() when providing an implementation for PopulateFromSchemaObject.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a Extends Resource Entity object that will represent a server-side object.
        /// When using this constructor only the HREF of the object is initialized,
        /// all other properties are null.
        /// </summary>
        /// <param name="href">The HREF of the object, represented by this object.</param>
        /// <param name="client">The client used to download and set all object properties.</param>
        /// <exception cref="CloudException">Unexpected error.</exception>
        public ResourceEntity(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Creates an ResourceEntity object that will be converted to schema object and posted to the server.
        /// </summary>
        public ResourceEntity()
        {
        }

        /// <summary>
        /// Gets or sets the Status of the Resource Entity.
        /// </summary>
        public Nullable<int> Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Gets or sets the list of files.
        /// </summary>
        public FilesList Files
        {
            get { return _files; }
            set { _files = value; }
        }


        /// <summary>
        /// Converts the CI-View <c>ResourceEntity</c> to schema
        /// object that will be posted to the server. If changing an existing object this method
        /// should use the HREF and Type of this instance of <c>ResourceEntity</c>.
        /// </summary>
        /// <returns>Schema object representing this <c>ResourceEntity</c>.
        /// It can be cast to <c>ResourceEntityType</c>.</returns>
        internal override object GetSchemaObject()
        {
            ResourceEntityType resultObj = new ResourceEntityType();

            resultObj.id = this.Id;
            // The statusSpecified flag mirrors HasValue so that an unset status is left out of the
            // serialized schema object.
            if (this.Status.HasValue)
            {
                resultObj.status = this.Status.Value;
                resultObj.statusSpecified = true;
            }
            else
            {
                resultObj.statusSpecified = false;
            }
            resultObj.name = this.Name;
            resultObj.type = Type;
            resultObj.href = Href;
            resultObj.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                resultObj.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; ++i)
                {
                    resultObj.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                resultObj.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; ++i)
                {
                    resultObj.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }

            resultObj.Description = this.Description;
            if (Tasks != null)
            {
                resultObj.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }

            // Files are only included when set; otherwise the schema object leaves them unset.
            if (this.Files != null)
            {
                resultObj.Files = (FilesListType)this.Files.GetSchemaObject();
            }

            return resultObj;
        }

        /// <summary>
        /// Provides no implementation, since it is not supported.
        /// </summary>
        public virtual Task Delete_Task()
        {
            // Always throws; subclasses that support deletion must override this.
            throw new NotSupportedException();
        }
    }
}
