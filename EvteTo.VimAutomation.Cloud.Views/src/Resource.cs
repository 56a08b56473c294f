#region

using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Resources;

#endregion

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Base class for all vCloud REST API resources.
    /// </summary>
    public class Resource : VCloudExtensible, IOriginalHref
    {
        private String _href;
        private String _type;
        private LinkCollection _link;

        /// <summary>
        /// A reference to the Cloud Director server.
        /// </summary>
        protected CloudClient _client;

        /// <summary>
        /// The href value used to retrieve the data on creation.
        /// </summary>
        protected internal String _originalHref;

        #region Init

        /// <summary>
        /// This overload and the next only keep the client; no schema data is copied.
        /// </summary>
        internal Resource(Section_Type schemaObject, CloudClient client)
        {
            _client = client;
        }

        internal Resource(Section_Type1 schemaObject, CloudClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Construct the instance for a given URI type object.
        /// </summary>
        /// <param name="href">The URI of the instance to create.</param>
        /// <param name="client">A reference to the Cloud Director Server.</param>
        public Resource(String href, CloudClient client)
        {
            _client = client;
            _href = href;
        }

        #endregion

        #region Methods

        public CloudClient Client
        {
            get { return _client; }
        }

        public virtual void UpdateViewData()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the Resource from its data serialization object.
        /// </summary>
        /// <param name="schemaObject">The data serialization object.</param>
        /// <param name="client">A reference to the Cloud Director Server.</param>
        internal Resource(ResourceType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // The base constructor has already run this virtual populate once, so the data is
            // copied twice.
            PopulateFromSchemaObject(schemaObject, client);

            this._client = client;
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            _client = client;

            var resource = (ResourceType) schemaObjectData;

            this.Href = resource.href;
            this.Type = resource.type;

            if (resource.Link != null)
            {
                // Throws at run time unless LinkCollection defines an explicit conversion from
                // Link[].
                this.Link = (LinkCollection) new Link[resource.Link.Length];
                for (Int32 i = 0; i < resource.Link.Length; i++)
                {
                    this.Link[i] = ConvertFromSchemaObject<Link>(resource.Link[i], client);
                }
            }

            AfterUpdateFromServer();
        }

        public Resource()
        {
        }

        #endregion

        #region Properties

		/// <summary>
		/// Gets or sets the releative path of the object.
		/// </summary>
        public String Href
        {
            get { return _href; }
            set { _href = value; }
        }

		/// <summary>
		/// Gets or sets the MIME type of the object.
		/// </summary>
        public String Type
        {
            get { return _type; }
            set { _type = value; }
        }

		/// <summary>
		/// Gets or sets the a collection of Links related to this object.
		/// </summary>
        public LinkCollection Link
        {
            get { return _link; }
            set { _link = value; }
        }

		/// <summary>
		/// Gets or sets the the value from which the object's current state was retrieved.
		/// </summary>
        String IOriginalHref.OriginalHref
        {
            get { return _originalHref; }
            set { _originalHref = value; }
        }

        internal override Object GetSchemaObject()
        {
            var resource = new ResourceType();

            resource.type = this.Type;
            resource.href = this.Href;

            ((VCloudExtensibleType) resource).AnyAttr =
                this.AnyAttr == null ? null : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<System.Xml.XmlAttribute>(this.AnyAttr));

            if (this.VCloudExtension != null)
            {
                ((VCloudExtensibleType) resource).VCloudExtension =
                    new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (Int32 i = 0; i < this.VCloudExtension.Length; i++)
                {
                    ((VCloudExtensibleType) resource).VCloudExtension[i] =
                        (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                resource.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (Int32 i = 0; i < this.Link.Length; i++)
                {
                    // Links are written back in the same order they were read.
                    resource.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType) this.Link[i].GetSchemaObject();
                }
            }

            return resource;
        }

        protected internal String GetHref()
        {
            // Prefers the server-given href and falls back to the address the view was fetched
            // from; null when both are missing.
            return this.Href ?? ((IOriginalHref) this).OriginalHref;
        }

        #endregion
    }
}
