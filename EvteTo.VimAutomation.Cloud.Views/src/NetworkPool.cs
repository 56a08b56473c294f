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
    /// Representation of a vCloud CI-View NetworkPool object.
    /// </summary>
    public class NetworkPool : ResourceEntity
    {
        internal NetworkPool(NetworkPoolType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // All fields come from ResourceEntity; this call only adds another
            // AfterUpdateFromServer pass for this level.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <see cref="EvteTo.VimAutomation.Cloud.Views.Entity.PopulateFromSchemaObject"/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast checks that a NetworkPoolType was supplied; no pool-specific fields are
            // read from it.
            NetworkPoolType schemaObject = ((NetworkPoolType)(schemaObjectData));

            // Always call AfterUpdateFromServer() when providing an implementation for PopulateFromSchemaObject.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a NetworkPool object that will represent a server-side object.
        /// When using this constructor only the HREF of the object is initialized,
        /// all other properties are null.
        /// </summary>
        /// <param name="href">The HREF of the object, represented by this object.</param>
        /// <param name="client">The client used to download and set all object properties.</param>
        /// <exception cref="CloudException">Unexpected error.</exception>
        public NetworkPool(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Creates an NetworkPool object that will be converted to schema object and posted to the server.
        /// </summary>
        public NetworkPool()
        {
        }

        /// <summary>
        /// Converts the CI-View <c>NetworkPool</c> to schema
        /// object that will be posted to the server. If changing an existing object this method
        /// should use the HREF and Type of this instance of <c>NetworkPool</c>.
        /// </summary>
        /// <returns>Schema object representing this <c>NetworkPool</c>.
        /// It can be cast to <c>NetworkPoolType</c>.</returns>
        internal override object GetSchemaObject()
        {
            // The base conversion is repeated rather than called because it would build a
            // ResourceEntityType, and the server expects a NetworkPoolType here.
            NetworkPoolType resultObj = new NetworkPoolType();

            resultObj.id = this.Id;
            // Status is sent only when known, matching the Specified-flag rule used by
            // ResourceEntity.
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

            // Files are included only when present, as in ResourceEntity.
            if (this.Files != null)
            {
                resultObj.Files = (FilesListType)this.Files.GetSchemaObject();
            }

            return resultObj;
        }
    }
}
