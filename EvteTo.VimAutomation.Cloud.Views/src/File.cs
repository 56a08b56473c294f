using System;
using System.Linq;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Object that represents a file.
    /// </summary>
    public class File : Entity
    {
        private long? _size;
        private long? _bytesTransferred;
        private string _checksum;

        internal File(Schema.FileType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.FileType schemaObject = (Schema.FileType)schemaObjectData;
            // Size and transfer count stay null when the server leaves them out, so "unknown" is
            // not confused with 0 bytes.
            if (schemaObject.sizeSpecified)
            {
                this._size = schemaObject.size;
            }
            if (schemaObject.bytesTransferredSpecified)
            {
                this._bytesTransferred = schemaObject.bytesTransferred;
            }
            this._checksum = schemaObject.checksum;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Constructor that takes the href.
        /// </summary>
        /// <param name="href">Href of the resource.</param>
        /// <param name="client">A valid CloudClient object. </param>
        /// <exception cref="System.ArgumentException">
        /// Thrown when the href is not a valid Href. <br/>
        /// Thrown when the client is null.
        /// </exception>
        public File(string href, CloudClient client) 
            : base(href, client)
        {
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public File()
        {
        }


        /// <summary>
        /// <para type="description">
        /// The size of the file being uploaded.
        /// This should either be set to the size of the entire file or may optionally be set to the size of the given file portion to better utilize returned upload links.
        /// </para>
        /// </summary>
        public long? Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Reports the total number of bytes successfully uploaded or downloaded to/from the seedInfo FQHN. If this value is less than the total file size the file transfer should be resumed by providing a new Range in the http request header.
        /// </para>
        /// </summary>
        public long? BytesTransferred
        {
            get { return _bytesTransferred; }
            set { _bytesTransferred = value; }
        }

        /// <summary>
        /// <para type="description">
        ///  MD5 checksum of the transferred file for integrity check.
        /// </para>
        /// </summary>
        public string Checksum
        {
            get { return _checksum; }
            set { _checksum = value; }
        }



        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.FileType resultObject = new Schema.FileType();
            resultObject.id = this.Id;
            // Each Specified flag is set from HasValue, so a null value leaves the attribute out
            // of the request.
            if (this.BytesTransferred.HasValue)
            {
                resultObject.bytesTransferred = (long)this.BytesTransferred;
                resultObject.bytesTransferredSpecified = true;
            }
            else
            {
                resultObject.bytesTransferredSpecified = false;
            }
            resultObject.name = this.Name;
            // The checksum is passed as stored and is not checked or computed here.
            resultObject.checksum = this.Checksum;
            resultObject.type = this.Type;
            resultObject.href = this.Href;
            resultObject.AnyAttr = this.AnyAttr;
            // Per the property doc, the size may be the size of a file portion instead of the
            // whole file.
            if (this.Size.HasValue)
            {
                resultObject.size = (long)this.Size;
                resultObject.sizeSpecified = true;
            }
            else
            {
                resultObject.sizeSpecified = false;
            }
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                resultObject.Link = new Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    resultObject.Link[i] = (Schema.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            resultObject.Description = this.Description;
            // Only the tasks are added after the description; Configuration and ProviderInfo
            // belong to networks, not files.
            if (this.Tasks != null)
            {
                resultObject.Tasks = (Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            return resultObject;

        }
    }
}
