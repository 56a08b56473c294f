/*
 * Represents an organization as a view that can be refreshed from the schema OrgType and
 * serialized back to it, with REST helpers for catalog access control and metadata. Each remote
 * helper composes an operation URI from the client's base address, the org's href and a path
 * template that holds a literal {id} placeholder. It then sends the request through the client's
 * RestClient and rethrows any failure after passing it to ExceptionUtil.ConvertException.
 * Responses are wrapped in new view objects bound to the same client, and only UpdateViewData
 * changes this instance.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Types.V1;
using Originals = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class Org : Entity
    {
        private string _fullName;
        private Nullable<bool> _isEnabled;

        public ControlAccessParams GetCatalogControlAccess(String catalogId)
        {
            // The doubled braces survive String.Format as a literal {id} for ComposeOperationHref
            // to fill; with catalogId "c1" after TrimUriUrnPrefix, the template becomes
            // org/{id}/catalog/c1/controlAccess.
            String uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, String.Format("org/{{id}}/catalog/{0}/controlAccess",CommonUtils.TrimUriUrnPrefix(catalogId)));
            Originals.ControlAccessParamsType response = null;
            try
            {
                response = this.Client.RestClient.GetForObject<Originals.ControlAccessParamsType>(uriPath);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            return new ControlAccessParams(response, this.Client);
        }

        /// <summary>
        /// Builds a request from the three given settings only, leaving every other
        /// ControlAccessParams field at its default, and posts it to the catalog's
        /// action/controlAccess URI; the method returns the server's reply, not the request.
        /// </summary>
        public virtual ControlAccessParams ControlCatalogAccess(String catalogId, bool isSharedToEveryone, String everyoneAccessLevel, AccessSettings accessSettings)
        {
            Originals.ControlAccessParamsType controlAccessParams = new Originals.ControlAccessParamsType();
            controlAccessParams.IsSharedToEveryone = isSharedToEveryone;
            controlAccessParams.EveryoneAccessLevel = everyoneAccessLevel;
            controlAccessParams.AccessSettings = CommonUtils.ConvertSingleObjectToSchemaObject<Originals.AccessSettingsType>(accessSettings);
            Originals.ControlAccessParamsType response = null;
            String uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, String.Format("org/{{id}}/catalog/{0}/action/controlAccess",CommonUtils.TrimUriUrnPrefix(catalogId)));
            try
            {
                response = this.Client.RestClient.PostForObject<Originals.ControlAccessParamsType>(uriPath, controlAccessParams);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            var output = new ControlAccessParams(response, this.Client);
            return output;
        }

        /// <summary>
        /// Uses the same endpoint as the other overload, but the caller supplies a complete
        /// ControlAccessParams view, which is converted to its schema form before posting.
        /// </summary>
        public virtual ControlAccessParams ControlCatalogAccess(String catalogId, ControlAccessParams controlAccessParams)
        {
            Originals.ControlAccessParamsType controlAccessParamsSchema = CommonUtils.ConvertSingleObjectToSchemaObject<Originals.ControlAccessParamsType>(controlAccessParams);
            Originals.ControlAccessParamsType response = null;
            String uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, String.Format("org/{{id}}/catalog/{0}/action/controlAccess",CommonUtils.TrimUriUrnPrefix(catalogId)));
            try
            {
                response = this.Client.RestClient.PostForObject<Originals.ControlAccessParamsType>(uriPath, controlAccessParamsSchema);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            var output = new ControlAccessParams(response, this.Client);
            return output;
        }

        internal Org(Originals.OrgType schemaObject, CloudClient client)
            : base((Originals.EntityType)schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Originals.OrgType schemaObject = (Originals.OrgType)schemaObjectData;
            this._fullName = schemaObject.FullName;
            // IsEnabled is updated only when the payload marks it specified; otherwise the
            // previous value, possibly null, is kept.
            if (schemaObject.IsEnabledSpecified)
            {
                this._isEnabled = schemaObject.IsEnabled;
            }
            this.AfterUpdateFromServer();
        }

        public Org(string href, CloudClient client)
            : base(href, client)
        { }

        public Org()
        { }

        public String FullName
        {
            get
            {
                return this._fullName;
            }
            set
            {
                this._fullName = value;
            }
        }

        public Nullable<bool> IsEnabled
        {
            get
            {
                return this._isEnabled;
            }
            set
            {
                this._isEnabled = value;
            }
        }

        /// <summary>
        /// Unlike the network pool views, the org schema object gets no status or file list, only
        /// the shared entity fields plus FullName and the optional IsEnabled flag.
        /// </summary>
        internal override object GetSchemaObject()
        {
            Originals.OrgType schemaObject = new Originals.OrgType();
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;

            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new Originals.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (Originals.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                schemaObject.Link = new Originals.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (Originals.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (Originals.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            schemaObject.FullName = this.FullName;
            if (this.IsEnabled != null)
            {
                schemaObject.IsEnabled = this.IsEnabled.Value;
                schemaObject.IsEnabledSpecified = true;
            }
            else
            {
                schemaObject.IsEnabledSpecified = false;
            }
            return schemaObject;
        }

        /// <summary>
        /// Refreshes this instance in place: a GET on GetHref() returns an OrgType, which is fed
        /// back through PopulateFromSchemaObject.
        /// </summary>
        public override void UpdateViewData()
        {
            Originals.OrgType response = null;
            try
            {
                response = this.Client.RestClient.GetForObject<Originals.OrgType>(this.GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            this.PopulateFromSchemaObject(response, this.Client);
        }

        /// <summary>
        /// Supplies the retrieval path template that GetMetadata extends with /metadata, so a
        /// subclass that overrides it changes the template used to compose the metadata URI.
        /// </summary>
        protected internal virtual String GetRetrievalMetaUri()
        {
            return "/org/{id}";
        }

        /// <summary>Retrieve the metadata.</summary>
        /// <returns>The metadata.</returns>
        public virtual Metadata GetMetadata()
        {
            // The URI is built in three steps: first the href plus /metadata, then
            // ComposeOperationHref with the template from GetRetrievalMetaUri plus /metadata and
            // the fixed /org/{id}/metadata, then the client's base address in front.
            string metaUriStr = CommonUtils.BuildUrl(this.Href, "/metadata");
            metaUriStr = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, metaUriStr, CommonUtils.BuildUrl(this.GetRetrievalMetaUri(), "/metadata"), "/org/{id}/metadata");
            metaUriStr = CommonUtils.BuildUrl(this.Client.RestClient.BaseAddress.AbsoluteUri, metaUriStr);
            try
            {
                // The cast sits inside the try, so a returned view of another type raises
                // InvalidCastException, and that exception also goes through ConvertException.
                return (Metadata)this.Client.GetView(metaUriStr);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
        }
    }
}
