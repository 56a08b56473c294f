using System.Collections.Generic;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// List of transferred files. Each containing file MUST have a name attribute, a size attribute, and a checksum attribute. 
    /// Size should equal the total size of the file. Checksum should be an MD5 checksum of the transferred file.
    /// </summary>
    public class FilesList : VCloudExtensible
    {
        private File[] _file;

        internal FilesList(Schema.FilesListType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.FilesListType schemaObject = (Schema.FilesListType)schemaObjectData;
            // A missing file list stays null and is not turned into an empty array.
            if (schemaObject.File != null)
            {
                this._file = new File[schemaObject.File.Length];
                for (int i = 0; i < schemaObject.File.Length; i++)
                {
                    // Each entry is converted one by one, so the order of the files matches the
                    // server's list.
                    this._file[i] = SchemaConvertable.ConvertFromSchemaObject< File>(schemaObject.File[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public FilesList()
        {
        }

        /// <summary>
        /// <para type="description">
        /// An object for each file being uploaded containing this file's name, last transferred size, and known checksum.
        /// </para>
        /// </summary>
        public File[] File
        {
            get { return _file; }
            set { _file = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.FilesListType resultObject = new Schema.FilesListType();
            resultObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            // A null entry in the array throws NullReferenceException here, because only the array
            // itself is checked for null.
            if (this.File != null)
            {
                resultObject.File = new Schema.FileType[this.File.Length];
                for (int i = 0; i < this.File.Length; i++)
                {
                    // Each File writes its own Specified flags, so sizes that were never set are
                    // left out of the list.
                    resultObject.File[i] = (Schema.FileType)this.File[i].GetSchemaObject();
                }
            }
            return resultObject;

        }
    }
}
