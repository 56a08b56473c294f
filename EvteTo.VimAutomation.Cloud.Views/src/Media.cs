/*
 * Wraps a media resource of a cloud REST API as an editable view. Server data arrives as a
 * MediaType schema object, PopulateFromSchemaObject copies it into fields, and GetSchemaObject
 * turns the fields back into a fresh MediaType for PUT requests. UpdateViewData re-reads the
 * resource by GET. The operation methods post, delete or put through Client.RestClient and return
 * the server's TaskType wrapped in a Task, and each blocking twin calls its _Task method and then
 * Wait on the result. REST failures are rethrown through ExceptionUtil.ConvertException.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class Media : ResourceEntity
    {
        #region Public Properties

        private string _imageType;
        public string ImageType
        {
            get { return _imageType; }
            set { _imageType = value; }
        }

        private long _size;
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private Owner _owner;
        public Owner Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }
        #endregion Public Properties

        #region Schema Handling Methods
        /// <summary>
        /// Gives the owner reference a link when the server sent none, deriving it from this
        /// media's Href with the segment owner. It does nothing if Owner is null, already has an
        /// Href, or this view has no Href to derive from.
        /// </summary>
        internal void AfterUpdateFromServer()
        {
            #region owner
            if (Owner != null && string.IsNullOrEmpty(Owner.Href) && !string.IsNullOrEmpty(this.Href))
            {
                Owner.Href = CommonUtils.BuildUrl(Href, "owner");
            }
            #endregion
        }
        #endregion

        #region Generated Code

        #region Constructors
        /// <summary>
        /// Builds the view straight from a server response: the base constructor receives the same
        /// schema object, and PopulateFromSchemaObject then fills the media-specific fields.
        /// </summary>
        internal Media(MediaType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Base fields are filled first and the cast comes after, so an object that is not a
        /// MediaType raises InvalidCastException once the base part is already written. Owner is
        /// replaced on every call, and AfterUpdateFromServer runs last because it reads the newly
        /// set Owner and Href.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            MediaType schemaObject = (MediaType)schemaObjectData;
            this._imageType = schemaObject.imageType;
            this._size = schemaObject.size;
            this._owner = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Owner>(schemaObject.Owner, client);
            AfterUpdateFromServer();
        }

        public Media(string href, CloudClient client)
            : base(href, client)
        {
        }

        public Media() : base()
        {
        }
        #endregion


        #region Schema Handling Methods
        /// <summary>
        /// Builds a new MediaType from the current property values, so edits made to this view are
        /// what a later PUT sends; nested views convert themselves through their own
        /// GetSchemaObject.
        /// </summary>
        internal override object GetSchemaObject()
        {
            MediaType schemaObjectData = new MediaType();
            schemaObjectData.id = this.Id;
            schemaObjectData.imageType = this.ImageType;
            // The statusSpecified flag marks whether status carries a value, so a null Status
            // clears it rather than sending a default.
            if (this.Status != null)
            {
                schemaObjectData.status = this.Status.Value;
                schemaObjectData.statusSpecified = true;
            }
            else
            {
                schemaObjectData.statusSpecified = false;
            }
            schemaObjectData.name = this.Name;
            schemaObjectData.type = this.Type;
            schemaObjectData.href = this.Href;
            schemaObjectData.AnyAttr = this.AnyAttr;
            // Size is a long and is always written; a size never set goes out as 0.
            schemaObjectData.size = this.Size;
            if (this.VCloudExtension != null)
            {
                // Arrays are rebuilt element by element, so each entry of VCloudExtension and Link
                // must be non-null, while a null array leaves the schema array unset.
                schemaObjectData.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0;i < this.VCloudExtension.Length;i++) {
                    schemaObjectData.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                schemaObjectData.Link = new LinkType[this.Link.Length];
                for (int i = 0;i < this.Link.Length;i++) {
                    schemaObjectData.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObjectData.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObjectData.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Files != null)
            {
                schemaObjectData.Files = (FilesListType)this.Files.GetSchemaObject();
            }
            if (this.Owner != null)
            {
                schemaObjectData.Owner = (OwnerType)this.Owner.GetSchemaObject();
            }

            return schemaObjectData;
        }
        #endregion

        #region Updating Server Data
        /// <summary>
        /// A failed GET is converted and leaves the fields untouched, since
        /// PopulateFromSchemaObject runs only after a successful response.
        /// </summary>
        public override void UpdateViewData()
        {
            MediaType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<MediaType>(GetHref());
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }
        #endregion

        #region Operations

        /// <summary>
        /// Posts to the address composed from the REST client's base URI, this Href and the
        /// /media/{id}/metadata template, and returns the server's task without waiting for it.
        /// </summary>
        public virtual Task CreateMetadata_Task(Metadata metadata)
        {
            MetadataType metadataSchema = CommonUtils.ConvertSingleObjectToSchemaObject<MetadataType>(metadata);
            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/media/{id}/metadata");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, metadataSchema);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            Task task = new Task(result, this.Client);
            return task;
        }

        public void CreateMetadata(Metadata metadata)
        {
			Task task = CreateMetadata_Task(metadata);
			task.Wait();
		}

        /// <summary>
        /// Delete an existing media
        /// </summary>
        public Task Delete_Task()
        {
            // DELETE carries no body, so only an Accept header callback for TaskType is set up,
            // and the extractor reads the reply into a TaskType with the same converters.
            Spring.Rest.Client.Support.AcceptHeaderRequestCallback requestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(typeof(TaskType), this.Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(this.Client.RestClient.MessageConverters);
            TaskType result;
            try
            {
                result = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.DELETE, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            Task task = new Task(result, this.Client);
            return task;
        }

        public void Delete()
        {
            Task task = Delete_Task();
			task.Wait();
		}

        /// <summary>
        /// Sends the whole current state as a MediaType by PUT to Href. BeforeUpdateServerData gets
        /// the schema object before the request callback is built around it, so changes it makes
        /// are part of the body. The reply is a TaskType, and this view is not repopulated from it.
        /// </summary>
        public Task UpdateServerData_Task()
        {
            MediaType schemaObject = (MediaType)GetSchemaObject();
            BeforeUpdateServerData(schemaObject);
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(MediaType), Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType schemaObjectAfresh;
            try
            {
                schemaObjectAfresh = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task result = new Task(schemaObjectAfresh, Client);
            return result;
        }
        public void UpdateServerData()
        {
            Task task = UpdateServerData_Task();
            task.Wait();
        }

        #endregion

        #region View related methods
        /// <summary>
        /// The cast sits inside the try, so a view of another type also surfaces through
        /// ExceptionUtil.ConvertException.
        /// </summary>
        public virtual Metadata GetMetadata()
        {
            string href = CommonUtils.BuildUrl(Href, "/metadata");
            try
            {
                return (Metadata)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Reads the owner from the server, unlike the Owner property, which holds whatever the
        /// last populate stored.
        /// </summary>
        public virtual Owner GetOwner()
        {
            string href = CommonUtils.BuildUrl(Href, "/owner");
            try
            {
                return (Owner)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        #endregion

        #endregion
    }
}
